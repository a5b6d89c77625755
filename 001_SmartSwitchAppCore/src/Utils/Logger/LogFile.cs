/*
 * Keeps one XML log document in memory, loaded from or created as a per-day file, and saves the
 * whole document after every write. SetNewInstance builds the single shared instance, and
 * WriteMessage and WriteLog each insert one element as the first child of the root, so the newest
 * entry is on top. WriteLog collects the version, the files in the external-references folder, the
 * exception details and the calling stack frames with argument values. ConvertObjectValueToString
 * and ConvertEnumerableValueToString turn those argument values into text by reflection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace SmartSwitchApp.Core.Utils.Logger;

internal class LogFile
{
    /// <summary>
    /// Guards only the creation of _instance; writes to the document take no lock.
    /// </summary>
    private static readonly object _lock = new();

    private readonly XmlDocument _xmlLogFile;
    private readonly string _version;
    private readonly string _path;
    private readonly string _directoryExternalReferences;

    /// <summary>
    /// Set once by SetNewInstance. Later calls return this same object and ignore any new
    /// arguments.
    /// </summary>
    private static LogFile _instance;

    /// <summary>
    /// LogFile을 생성하여 반환한다.
    /// </summary>
    /// <param name="version"> LogFile에 기록할 버전 정보이다.</param>
    /// <param name="applicationLogFolderPath">LogFile이 생성되는 경로이다. (currentUser/AppData/Company/SmartSwitch/SmartSwitchApp/log 여야한다.)</param>
    /// <param name="applicationInstalledFolder">LogFile에 외부 참조 dll 리스트를 기록하기 위한 경로이다. (..base//SmartSwitchApp/ApplicationFolder 여야한다.)</param>
    /// <returns></returns>
    public static LogFile SetNewInstance(string version, string applicationLogFolderPath, string applicationInstalledFolder)
    {
        // The check is made twice, before and inside the lock. Only the first caller constructs
        // the instance, and once it is set the lock is skipped.
        if (_instance == null)
        {
            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = new LogFile(version, applicationLogFolderPath, applicationInstalledFolder);
                }
            }
        }

        return _instance;
    }

    private LogFile(string version, string applicationLogFolderPath, string applicationInstalledFolder)
    {
        _version = version;
        // The date is read once, here. An instance that lives past midnight keeps writing to the
        // file named for the day it was built.
        _path = $"{applicationLogFolderPath}\\LogFile_{DateTime.Now:yyMMdd}.xml";
        // WriteLog lists every file in this folder, so the folder must exist. Otherwise GetFiles
        // throws before anything is saved.
        _directoryExternalReferences = applicationInstalledFolder + "/SmartSwitchApp/ExternalReferences/";
        _xmlLogFile = new XmlDocument();

        // An existing file for the same day is loaded so that new entries are added to it instead
        // of replacing it.
        if (File.Exists(_path))
        {
            _xmlLogFile.Load(_path);
        }
        else
        {
            // A new document starts with an empty log root element for entries to be inserted
            // into.
            _xmlLogFile.LoadXml("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><log xml:base=\"http://example.org/today/\" xmlns:xlink=\"http://www.w3.org/1999/xlink\"></log>");
        }
    }

    /// <summary>
    /// Logfile에 메시지를 기록한다. (memberName을 포함하는 이유는 원인을 파악하기 쉽게 할 뿐만 아니라, 사용자가 발생하는 실행 인자를 피할 수 있기 때문이다.)
    /// </summary>
    /// <param name="eventString"></param>
    /// <param name="memberName"></param>
    public void WriteMessage(string eventString, string memberName)
    {
        // A document without a root element makes this method do nothing.
        var log = _xmlLogFile.DocumentElement;
        if (log == null)
        {
            return;
        }

        var logMemo = _xmlLogFile.CreateElement("message");
        logMemo.InnerText = eventString + " [" + memberName + "]";
        // Inserting before the first child keeps entries newest-first.
        log.InsertBefore(logMemo, log.FirstChild);
        // The full document is rewritten on each call, so each write costs time in proportion to
        // the size of the file.
        _xmlLogFile.Save(_path);
    }

    /// <summary>
    /// Builds one error element from objException, which may be null, leaving empty text for its
    /// fields. A non-null message replaces the exception's own message. Each args key is matched to
    /// a parameter name in any captured stack frame.
    /// </summary>
    public void WriteLog(Exception objException, string? message = null, Dictionary<string, object>? args = null)
    {
        XmlNode log = _xmlLogFile.DocumentElement;
        var    logErr = _xmlLogFile.CreateElement("error");

        var version = _xmlLogFile.CreateElement("version");
        version.InnerText = _version;

        var externalReferences = _xmlLogFile.CreateElement("externalReferences");
        DirectoryInfo dirInfo = new DirectoryInfo(_directoryExternalReferences);
        foreach (FileInfo fnReferences in dirInfo.GetFiles())
        {
            XmlElement references = _xmlLogFile.CreateElement("dll");
            references.SetAttribute("Name", fnReferences.Name);
            references.SetAttribute("CreationTime", fnReferences.CreationTimeUtc.ToString());
            // Inserting after FirstChild places the first file at the start and every later file
            // right after it. Files A, B, C end up in the order A, C, B.
            externalReferences.InsertAfter(references, externalReferences.FirstChild);
        }

        var logSource = _xmlLogFile.CreateElement("source");
        logSource.InnerText = objException?.Source?.ToString().Trim();

        var logDate = _xmlLogFile.CreateElement("date");
        // Both date and time use the current culture's short-date and long-time formats.
        logDate.InnerText = DateTime.Now.ToString("d");

        var logTime = _xmlLogFile.CreateElement("time");
        logTime.InnerText = DateTime.Now.ToString("T");

        var logComputer = _xmlLogFile.CreateElement("computer");
        logComputer.InnerText = Environment.OSVersion.VersionString + " " + (Environment.Is64BitOperatingSystem ? "x64" : "x84");

        var logMessage = _xmlLogFile.CreateElement("message");
        logMessage.InnerText = message ?? objException?.Message?.ToString().Trim();

        var logStackTrace = _xmlLogFile.CreateElement("stackTrace");
        logStackTrace.InnerText = objException?.StackTrace?.ToString().Trim();

        //Innerexception error
        var innerException = _xmlLogFile.CreateElement("innerException");
        var innerMessage = _xmlLogFile.CreateElement("message");
        innerMessage.InnerText = objException?.InnerException?.Message;
        // The message goes in first, into an empty element, and the stack trace follows it, so the
        // order is message, then stackTrace.
        innerException.InsertAfter(innerMessage, innerException.FirstChild);

        var innerStackTrace = _xmlLogFile.CreateElement("stackTrace");
        innerStackTrace.InnerText = objException?.InnerException?.StackTrace;
        innerException.InsertAfter(innerStackTrace, innerException.FirstChild);

        var logRoute = _xmlLogFile.CreateElement("route");

        // Frames run from the innermost call outward.
        var st = new StackTrace();
        foreach (var sf in st.GetFrames())
        {
            var mb = sf.GetMethod();
            // Frames whose declaring type is named LogFile or Logger are left out of the route.
            if (mb.DeclaringType.Name == "LogFile" ||
                mb.DeclaringType.Name == "Logger")
                continue;

            var logClass = _xmlLogFile.CreateElement("class");
            logClass.SetAttribute("name", mb.ReflectedType.Name);

            var logMethod = _xmlLogFile.CreateElement("method");
            logMethod.SetAttribute("name", mb.Name);

            var pis = mb.GetParameters();
            foreach (var pi in pis)
            {
                XmlElement logParameter = _xmlLogFile.CreateElement("arg");
                logParameter.SetAttribute("type", pi.ParameterType.ToString());

                object? value = null;
                // A parameter with no matching key, or a null value, is written as an empty
                // attribute named after the parameter.
                args?.TryGetValue(pi.Name, out value);
                if (value != null)
                {
                    logParameter.SetAttribute(pi.Name, ConvertObjectValueToString(value));
                }
                else
                {
                    logParameter.SetAttribute(pi.Name, "");
                }

                logMethod.InsertAfter(logParameter, logMethod.FirstChild);
            }

            logClass.InsertAfter(logMethod, logClass.FirstChild);
            // The same insert-after-first pattern as the dll list. Route frames F1, F2, F3 appear
            // as F1, F3, F2, and method arguments are reordered the same way.
            logRoute.InsertAfter(logClass, logRoute.FirstChild);
        }

        // Each element is appended after the current last child. The first one, with no child yet,
        // lands at the start, so the final order is exactly the order of these lines.
        logErr.InsertAfter(logDate, logErr.LastChild);
        logErr.InsertAfter(version, logErr.LastChild);
        logErr.InsertAfter(externalReferences, logErr.LastChild);
        logErr.InsertAfter(logSource, logErr.LastChild);
        logErr.InsertAfter(logTime, logErr.LastChild);
        logErr.InsertAfter(logComputer, logErr.LastChild);
        logErr.InsertAfter(logMessage, logErr.LastChild);
        logErr.InsertAfter(logStackTrace, logErr.LastChild);
        logErr.InsertAfter(innerException, logErr.LastChild);
        logErr.InsertAfter(logRoute, logErr.LastChild);
        // The finished error element goes to the top of the log, matching WriteMessage.
        log.InsertBefore(logErr, log.FirstChild);
        _xmlLogFile.Save(_path);
    }

    /// <summary>
    /// LogFile의 대상이 되는 Value를 string 값으로 변환한다.
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private string ConvertObjectValueToString(object? value)
    {
        // A null property or item is written as empty, like a null argument.
        if (value == null)
        {
            return "";
        }

        var properties = value.GetType().GetProperties();
        // A type with an indexer, such as a list or a string, is printed through its indexer
        // before any other property is looked at.
        var parameterDependentProperties = properties.Where(p => p.GetIndexParameters().Length > 0);
        if (parameterDependentProperties.Any())
        {
            return ConvertEnumerableValueToString(parameterDependentProperties, value);
        }

        // A property of the value's own type stops the recursion through it. The value's ToString
        // is used instead.
        if (properties.Any(p => p.PropertyType == value.GetType()))
        {
            return value.ToString();
        }

        if (properties.Any())
        {
            var propertiesString = "";
            foreach (var property in properties)
            {
                var propertyValue = property.GetValue(value);
                // Builds Name:value pairs, recursing into each property value. A comma is added
                // except after the last property, so an object with X=1 and Y=2 gives {X:1,Y:2}.
                propertiesString += $"{property.Name}:{ConvertObjectValueToString(propertyValue)}" + (properties.LastOrDefault().Equals(property) ? "" : ",");
            }

            return "{" + propertiesString + "}";
        }

        // A type with no public properties, such as int, falls back to ToString.
        return value.ToString();
    }

    /// <summary>
    /// LogFile의 대상이 되는 Value를 Enumerable 내에 값을 포함한 string 값으로 변환한다.
    /// </summary>
    /// <param name="list"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    private string ConvertEnumerableValueToString(IEnumerable<PropertyInfo> list, object value)
    {
        var propertiesString = "";
        foreach (var parameterDependentProperty in list)
        {
            // Indexers whose first parameter is not int, such as a dictionary keyed by string,
            // contribute nothing.
            if (parameterDependentProperty.GetIndexParameters()[0].ParameterType != typeof(int))
            {
                continue;
            }

            var countValue = value.GetType().GetProperty("Count")?.GetValue(value) as int?;
            var lengthValue = value.GetType().GetProperty("Length")?.GetValue(value) as int?;
            // The count comes from Count, or from Length if Count is missing. When neither exists
            // the comparison with null is false and the loop does not run.
            for (var i = 0; i < (countValue ?? lengthValue); i++)
            {
                // accumulated value a {1,2,3,4,5,6}
                propertiesString += $"{ConvertObjectValueToString(parameterDependentProperty.GetValue(value, new object[] { i }))}" + (i + 1 < countValue ? "," : "");
            }

            propertiesString = countValue != null ? "{" + propertiesString + "}" : propertiesString;
        }

        return propertiesString;
    }
}
