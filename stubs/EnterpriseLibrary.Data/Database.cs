// Stand-in for Enterprise Library's Data Access block: only the members this project calls,
// handing on to MySqlConnector.
using MySqlConnector;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public class DatabaseProviderFactory
    {
        /// <summary>
        /// A Database for the connection string of that name in the calling program's config file.
        /// </summary>
        public Database Create(string name)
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

        public DbConnection CreateConnection()
        {
            return new MySqlConnection(connectionString);
        }

        /// <summary>
        /// The procedure's parameters are asked from the server and given the values in order.
        /// </summary>
        public DbCommand GetStoredProcCommand(string storedProcedureName, params object[] parameterValues)
        {
            var command = new MySqlCommand(storedProcedureName) { CommandType = CommandType.StoredProcedure };
            using (var conn = (MySqlConnection)CreateConnection())
            {
                conn.Open();
                command.Connection = conn;
                MySqlCommandBuilder.DeriveParameters(command);
                command.Connection = null;
            }
            for (int i = 0; i < parameterValues.Length; i++)
                command.Parameters[i].Value = parameterValues[i];
            return command;
        }

        /// <summary>
        /// Runs on a connection of its own, which closes with the reader.
        /// </summary>
        public IDataReader ExecuteReader(DbCommand command)
        {
            var conn = CreateConnection();
            conn.Open();
            command.Connection = conn;
            return command.ExecuteReader(CommandBehavior.CloseConnection);
        }

        public DataSet ExecuteDataSet(DbCommand command)
        {
            var ds = new DataSet();
            using (var conn = CreateConnection())
            {
                command.Connection = conn;
                new MySqlDataAdapter((MySqlCommand)command).Fill(ds);
            }
            return ds;
        }

        public object ExecuteScalar(DbCommand command)
        {
            using (var conn = CreateConnection())
            {
                conn.Open();
                command.Connection = conn;
                return command.ExecuteScalar();
            }
        }
    }
}
