/*
 * Appends each message as one timed line to a per-day text file in the folder that the LOG_FOLDER
 * setting maps to, one write at a time.
 */
using System;
using System.Configuration;
using System.IO;
using System.Web.Hosting;

namespace FT
{
    public static class LogWriter
    {
        private static readonly object fileLock = new object();

        // Appends a timed line to the day's log file in the folder that Web.config names.
        public static void WriteLog(string page, string method, string message)
        {
            string folder = HostingEnvironment.MapPath(ConfigurationManager.AppSettings["LOG_FOLDER"]);
            // The shared lock keeps concurrent requests in this process from appending to the same
            // file at once.
            lock (fileLock)
            {
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, "Log_" + DateTime.Now.ToString("yyyyMMdd") + ".txt"),
                    DateTime.Now.ToString("HH:mm:ss") + " | " + page + " | " + method + " | " + message + Environment.NewLine);
            }
        }
    }
}
