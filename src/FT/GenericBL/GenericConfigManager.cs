/*
 * Reads two web.config app settings on each access: the name of the web-admin connection string
 * and the stack-trace switch that ErrorLog callers pass on.
 */
using System.Configuration;

namespace FT.GenericBL
{
    public static class GenericConfigManager
    {
        // The name of the web-admin connection string.
        public static string WEBADMIN_CONN_STRING
        {
            get { return ConfigurationManager.AppSettings["WEBADMIN_CONN_STRING"]; }
        }

        public static bool EXCEPTION_STACKTRACE_STATUS
        {
            // Only the exact lowercase text "true" turns it on; "True", any other value or a
            // missing key gives false.
            get { return ConfigurationManager.AppSettings["EXCEPTION_STACKTRACE_STATUS"] == "true"; }
        }
    }
}
