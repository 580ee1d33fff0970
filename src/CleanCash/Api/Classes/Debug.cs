/*
 * Appends timestamped, tab-separated log lines to one fixed file in the temp folder and can delete
 * that file. Both file operations swallow every exception, so logging never throws to callers.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Windows.Forms;

namespace CleanCash.Api.Classes
{ 
    public class Debug
    { 
        /// <summary>
        /// Every instance builds the same temp-folder path, so all instances share one log file
        /// unless the public field is reassigned.
        /// </summary>
        public string path = Path.GetTempPath() + "logfileAPI.txt"; 
        public bool KillFile()
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path); 
                    return true;
                }
            }
            catch (Exception)
            {
            }
           
            // False covers both a missing file and a delete that threw.
            return false;
        }

        public void WriteDebug(eDebugState State, string Message)
        {
            try
            {
                // Each entry is local time with milliseconds, the state label, then the message,
                // separated by tabs; AppendAllText creates the file if it is absent.
                File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "\t" + GetStateText(State) + "\t" + Message + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }

        private string GetStateText(eDebugState State)
        {
            switch (State)
            {
                case eDebugState.Info:
                    return "INFO";
                case eDebugState.Debug:
                    return "DEBUG";
                case eDebugState.Warning:
                    return "WARN";
                case eDebugState.Error:
                    return "ERROR";
                // Any value outside the four named states is logged as UNKN.
                default:
                    return "UNKN";
            }

        }
      
       
    }
}
