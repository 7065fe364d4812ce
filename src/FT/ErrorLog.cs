using System;

namespace FT
{
    public static class ErrorLog
    {
        public static void WriteLog(string page, string method, string message)
        {
            LogWriter.WriteLog(page, method, message);
        }

        // With the stack-trace status on, the exception's whole text, else its message.
        public static void WriteLog(string page, string method, bool stackTraceStatus, Exception exception)
        {
            LogWriter.WriteLog(page, method, stackTraceStatus ? exception.ToString() : exception.Message);
        }
    }
}
