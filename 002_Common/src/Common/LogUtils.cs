/*
 * Static logging facade. Host code installs one handler per level through RegisterLogger. Each log
 * call forwards the raw format string and arguments to its handler. With no handler, it prints the
 * string.Format result to the console with a level prefix. The Error fallback appends the current
 * stack trace, and the Exception fallback appends the exception text.
 */
using System.Diagnostics;

namespace Common
{
    public class LogUtils
    {
        public static OnMessageDel OnDebug;
        public static OnMessageDel OnInfo;
        public static OnMessageDel OnWarn;
        public static OnMessageDel OnError;
        public static OnExceptionDel OnException;

        /// <summary>
        /// Replaces all five handlers together. Passing null for a level sends that level back to
        /// the console fallback.
        /// </summary>
        public static void RegisterLogger(OnMessageDel debugDel, OnMessageDel infoDel, OnMessageDel warnDel,
            OnMessageDel errorDel, OnExceptionDel excepDel)
        {
            OnDebug = debugDel;
            OnInfo = infoDel;
            OnWarn = warnDel;
            OnError = errorDel;
            OnException = excepDel;
        }

        /// <summary>
        /// The Conditional attribute removes calls, including evaluation of their arguments, from
        /// builds that do not define DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
        public static void Debug(string message, params object[] args)
        {
            if (OnDebug != null)
            {
                OnDebug(message, args);
            }
            else
            {
                System.Console.WriteLine("debug " + string.Format(message, args));
            }
        }

        public static void Info(string message, params object[] args)
        {
            if (OnInfo != null)
            {
                OnInfo(message, args);
            }
            else
            {
                System.Console.WriteLine("info " + string.Format(message, args));
            }
        }

        public static void Warn(object obj)
        {
            // Passes the object's text as the argument to "{0}", so braces inside it are not
            // parsed as format items. obj must be non-null because ToString is called on it.
            Warn("{0}", obj.ToString());
        }

        public static void Warn(string message, params object[] args)
        {
            if (OnWarn != null)
            {
                OnWarn(message, args);
            }
            else
            {
                System.Console.WriteLine("warn " + string.Format(message, args));
            }
        }

        public static void Error(object obj)
        {
            Error("{0}", obj.ToString());
        }

        public static void Error(string message, params object[] args)
        {
            if (OnError != null)
            {
                OnError(message, args);
            }
            else
            {
                System.Console.WriteLine("error " + string.Format(message, args) + "\r\n" + System.Environment.StackTrace);
            }
        }

        public static void Exception(System.Exception e, string message, params object[] args)
        {
            if (OnException != null)
            {
                OnException(e, message, args);
            }
            else
            {
                System.Console.WriteLine("error " + string.Format(message, args) + "\r\n" + e);
            }
        }

        /// <summary>
        /// Handlers receive the unformatted message and arguments and are responsible for
        /// formatting them.
        /// </summary>
        public delegate void OnMessageDel(string message, params object[] args);

        public delegate void OnExceptionDel(System.Exception e, string message, params object[] args);
    }
}
