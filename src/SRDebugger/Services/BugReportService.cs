// Disable constructor warnings
#pragma warning disable 0169

using System.Collections.Generic;
using UnityEngine;

namespace SRDebugger.Services
{
    /// <summary>
    /// Plain data for one bug report: the user's email and description, collected system
    /// information, console entries and a screenshot file path.
    /// </summary>
    public class BugReport
    {
        public string Email;
        public string UserDescription;
        
        /// <summary>
        /// A two-level map from an outer key to named values.
        /// </summary>
        public Dictionary<string, Dictionary<string, object>> SystemInformation;
        public List<ConsoleEntry> ConsoleLog;
        public string ScreenshotPath;
    }
    
    public class ConsoleEntry
    {
        public string Message;
        public string StackTrace;
        /// <summary>
        /// Unity's severity for the logged message.
        /// </summary>
        public LogType LogType;
    }
}
