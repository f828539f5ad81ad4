/*
 * Logging sink with four levels taking format strings and arguments, plus an Error overload
 * carrying an exception.
 */
using System;

namespace Config {
    public interface ILog {
        void Debug(string message, params object[] args);
        void Info(string message, params object[] args);
        void Warn(string message, params object[] args);
        void Error(string message, params object[] args);
        void Error(Exception exception, string message, params object[] args);
    }
}
