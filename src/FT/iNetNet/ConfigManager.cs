/*
 * Reads the payout-report and news settings from appSettings on each access.
 */
using System.Configuration;

namespace FT.iNetNet
{
    public static class ConfigManager
    {
        // A key=value pair added to the payout report's link, "" when unset.
        public static string PAYOUT_REPORT
        {
            get { return ConfigurationManager.AppSettings["PAYOUT_REPORT"] ?? ""; }
        }

        /// <summary>
        /// Null when the key is missing, unlike PAYOUT_REPORT, so callers must handle null
        /// themselves.
        /// </summary>
        public static string NEWS_URL_VALUE
        {
            get { return ConfigurationManager.AppSettings["NEWS_URL_VALUE"]; }
        }

        public static string NEWS_VIEW_STATUS
        {
            get { return ConfigurationManager.AppSettings["NEWS_VIEW_STATUS"]; }
        }

        public static string NEWS_MODE
        {
            get { return ConfigurationManager.AppSettings["NEWS_MODE"]; }
        }
    }
}
