/*
 * Routes Common LogUtils levels to the Unity console, prefixing each message with local minutes,
 * seconds and milliseconds. Debug and Info both use Debug.Log, while Warn, Error and Exception use
 * warning and error output.
 */
using Common;
using System;
using UnityEngine;

public class LogUtilsRegister
{
    public static void Register()
    {
        LogUtils.RegisterLogger
        (
            Debug,
            Info,
            Warn,
            Error,
            Exception
        );
    }

    public static void Debug(string message, params object[] args)
    {
        UnityEngine.Debug.Log(Format(message, args));
    }

    public static void Info(string message, params object[] args)
    {
        UnityEngine.Debug.Log(Format(message, args));
    }

    public static void Warn(string message, params object[] args)
    {
        UnityEngine.Debug.LogWarning(Format(message, args));
    }

    public static void Error(string message, params object[] args)
    {
        UnityEngine.Debug.LogError(Format(message, args));
    }

    static string Format(string message, params object[] args)
    {
        DateTime localTime = DateTime.Now;
        // Formatting runs only when args are given, so a message with literal braces and no args
        // is not passed to string.Format.
        if (args != null && args.Length != 0)
        {
            message = string.Format(message, args);
        }
        // Example: at 10:05:07.042 the prefix is "05:07 42". The hour is dropped and milliseconds
        // are not zero-padded.
        return $"{localTime.ToString("mm:ss")} {localTime.Millisecond} { message}";
    }

    public static void Exception(Exception exception, string message, params object[] args)
    {
        UnityEngine.Debug.LogError(Format(message, args));
        // The formatted message is logged first, then the exception with its stack trace as a
        // separate entry.
        UnityEngine.Debug.LogException(exception);
    }
}
