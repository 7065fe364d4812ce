// Stand-in for Enterprise Library's data block (package EnterpriseLibrary.Data, not served here):
// only the members the site calls, handing the work on to MySqlConnector.
using System;
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public static class DatabaseFactory
    {
        public static Database CreateDatabase(string name)
        {
            return new Database(ConfigurationManager.ConnectionStrings[name].ConnectionString);
        }
    }

    public class Database
    {
        private readonly string connectionString;

        public Database(string connectionString)
        {
            this.connectionString = connectionString;
        }

        // Calls the stored procedure with the values in order and returns what it selects.
        public DataSet ExecuteDataSet(string storedProcedureName, params object[] parameterValues)
        {
            using (MySqlConnection connection = new MySqlConnection(connectionString))
            using (MySqlCommand command = new MySqlCommand())
            {
                command.Connection = connection;
                string[] names = new string[parameterValues.Length];
                for (int i = 0; i < parameterValues.Length; i++)
                {
                    names[i] = "@p" + i;
                    command.Parameters.AddWithValue(names[i], parameterValues[i] ?? DBNull.Value);
                }
                command.CommandText = "CALL " + storedProcedureName + "(" + string.Join(", ", names) + ")";
                DataSet ds = new DataSet();
                new MySqlDataAdapter(command).Fill(ds);
                return ds;
            }
        }
    }
}
