/*
 * Managed result of opening a CSV file: an outcome code from CSVFielInfo, the header field names,
 * and the file path.
 */
using System.Collections.Generic;

namespace SmartSwitchApp.Core.Models.BnR
{
    public struct BnRCSVFileInfo
    {
        public CSVFielInfo csvFileInfo;
        public List<string> csvHeaderFields;
        public string filePath;
        public enum CSVFielInfo
        {
            Success,
            FailByInvalid,   
            FailByAnotherProgram 


        }
    }
}
