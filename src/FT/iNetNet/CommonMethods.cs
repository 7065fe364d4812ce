/*
 * Gives the profile database's connection string to a new user object, and fetches a stored
 * back-office session id by calling a stored procedure on the web-admin database.
 */
using System;
using System.Configuration;
using System.Data;
using FT.GenericBL;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace FT.iNetNet
{
    public static class CommonMethods
    {
        public static OdinsysAppUser SetUserInfo(string userId)
        {
            OdinsysAppUser user = new OdinsysAppUser();
            user.OCProfileDBConString = ConfigurationManager.ConnectionStrings["OCProfileDB"].ConnectionString;
            return user;
        }

        // The back-office session id stored for the user and group when it is the given key, else "".
        public static string GetOCBackOfficeSessionId(string userId, string groupId, string key)
        {
            // The WEBADMIN_CONN_STRING setting names the connection-string entry the factory
            // opens; the procedure gets the user id, group id and key in that order.
            DataSet ds = DatabaseFactory.CreateDatabase(GenericConfigManager.WEBADMIN_CONN_STRING)
                .ExecuteDataSet("stp_GetOCBackOfficeSessionId", userId, groupId, key);
            // Only the first row's SessionId is read; an empty result gives "", and a database
            // null also comes back as "".
            return ds.Tables[0].Rows.Count > 0 ? Convert.ToString(ds.Tables[0].Rows[0]["SessionId"]) : "";
        }
    }
}
