/*
 * Formats log text with the caller's file name (without extension), member name and line number,
 * and passes it, along with a numeric level, to the IEtcService given to InitializeConfiguration.
 * No file is written here. Until InitializeConfiguration is called, every logging call does
 * nothing. The caller information is filled in at the call site unless it is passed explicitly.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Core.Utils;

namespace SmartSwitchApp.Core.Utils.Logger;

public class Logger
{
    private static IEtcService?   _etcService;
    private static Logger?  _instance;

    /// <summary>
    /// Caches the shared Singleton&lt;Logger&gt; instance on first access. Later reads return the
    /// cached field.
    /// </summary>
    public static Logger Instance => _instance ??= Singleton<Logger>.Instance;

    /// <summary>
    /// These integer values, 0 to 4, are what SendLogMessage receives as the level.
    /// </summary>
    private enum LogLevel
    {
        Debug = 0,
        Infomation = 1,
        Warning = 2,
        Error = 3,
        Fatal = 4
    }

    public void InitializeConfiguration(IEtcService service)
    {
        _etcService = service;
    }

    /// <summary>
    /// Unlike the other methods, Debug takes file before name. A caller passing these arguments by
    /// position must follow this order.
    /// </summary>
    public void Debug(string message, [CallerFilePath] string file = "",
        [CallerMemberName] string name = "", [CallerLineNumber] int line = 0)
    {
        _etcService?.SendLogMessage((int)LogLevel.Debug, $"[{Path.GetFileNameWithoutExtension(file)} - {name} - ({line})] {message} ");
    }

    public void Information(string message, [CallerMemberName] string name = "",
        [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
    {
        _etcService?.SendLogMessage((int)LogLevel.Infomation, $"[{Path.GetFileNameWithoutExtension(file)} - {name} - ({line})] {message} ");
    }

    public void Error(string message, [CallerMemberName] string name = "",
        [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
    {
        _etcService?.SendLogMessage((int)LogLevel.Error, $"[{Path.GetFileNameWithoutExtension(file)} - {name} - ({line})] {message} ");
    }

    /// <summary>
    /// The exception overloads append a colon and the exception's full ToString text, including its
    /// stack trace, after message.
    /// </summary>
    public void Error(Exception exception, string message = "",
        [CallerMemberName] string name = "", [CallerFilePath] string file = "",
        [CallerLineNumber] int line = 0)
    {
        _etcService?.SendLogMessage((int)LogLevel.Error,
            $"[{Path.GetFileNameWithoutExtension(file)} - {name} - ({line})] {message}: {exception.ToString()}");
    }

    public void Fatal(string message, [CallerMemberName] string name = "",
        [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
    {
        _etcService?.SendLogMessage((int)LogLevel.Fatal, $"[{Path.GetFileNameWithoutExtension(file)} - {name} - ({line})] {message} ");
    }

    public void Fatal(Exception exception, string message = "",
        [CallerMemberName] string name = "", [CallerFilePath] string file = "",
        [CallerLineNumber] int line = 0)
    {
        _etcService?.SendLogMessage((int)LogLevel.Fatal,
            $"[{Path.GetFileNameWithoutExtension(file)} - {name} - ({line})] {message}: {exception.ToString()}");
    }

    public void Warning(string message, [CallerMemberName] string name = "",
        [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
    {
        _etcService?.SendLogMessage((int)LogLevel.Warning, $"[{Path.GetFileNameWithoutExtension(file)} - {name} - ({line})] {message} ");
    }

    public void Warning(Exception exception, string message = "",
        [CallerMemberName] string name = "", [CallerFilePath] string file = "",
        [CallerLineNumber] int line = 0)
    {
        _etcService?.SendLogMessage((int)LogLevel.Warning,
            $"[{Path.GetFileNameWithoutExtension(file)} - {name} - ({line})] {message}: {exception.ToString()}");
    }

    public void LogMessage(string eventString, [CallerFilePath] string path = "",
        [CallerMemberName] string memberName = "", [CallerLineNumber] int lineNumber = 0)
    {
        _etcService?.SendLogMessage((int)LogLevel.Infomation, $"[{Path.GetFileNameWithoutExtension(path)} - {memberName} - ({lineNumber})] {eventString} ");
    }

    public void WriteErrorLog(Exception objException, string message = "", [CallerFilePath] string path = "",
        [CallerMemberName] string memberName = "", [CallerLineNumber] int lineNumber = 0)
    {
        // The exception text is sent at the Information level, not at the Error level.
        _etcService?.SendLogMessage((int)LogLevel.Infomation, $"[{Path.GetFileNameWithoutExtension(path)} - {memberName} - ({lineNumber})] {message}: {objException.ToString()}");
    }

}
