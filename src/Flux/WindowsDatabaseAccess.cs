/*
 * Implements the access contract over an Enterprise Library Database built from a named connection
 * string. SelectDataTable builds on SelectDataSet, and each method assigns Result only after its
 * database call returns.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using MIROLIX.Flux.Result;
using System.Data;

namespace MIROLIX.Flux.Windows
{
    /// <summary>
    /// Runs stored procedures on the named connection; exceptions pass through to the caller,
    /// and each success sets Result tagged with the method's name.
    /// </summary>
    public class WindowsDatabaseAccess : IDatabaseAccess
    {
        public WindowsDatabaseAccess(string connectionName)
        {
            Database = new DatabaseProviderFactory().Create(connectionName);
        }

        public Database Database { get; }
        /// <summary>
        /// Null until the first call completes; after a throw it still holds the previous call's
        /// outcome.
        /// </summary>
        public FluxResult Result { get; private set; }

        public DataTable SelectDataTable(string storedProcedureName, params object[] paramValues)
        {
            // Takes only the first table; SelectDataSet has already set Result to its own tag, and
            // the next line overwrites it, so callers see SelectDataTable.
            DataTable dt = SelectDataSet(storedProcedureName, paramValues).Tables[0];
            Result = new FluxResult("SelectDataTable");
            return dt;
        }

        public DataSet SelectDataSet(string storedProcedureName, params object[] paramValues)
        {
            DataSet ds = Database.ExecuteDataSet(Database.GetStoredProcCommand(storedProcedureName, paramValues));
            Result = new FluxResult("SelectDataSet");
            return ds;
        }

        public object ExecuteCommand(string storedProcedureName, params object[] paramValues)
        {
            // ExecuteScalar yields the first column of the first row, or null when there are no
            // rows.
            object result = Database.ExecuteScalar(Database.GetStoredProcCommand(storedProcedureName, paramValues));
            Result = new FluxResult("ExecuteCommand");
            return result;
        }
    }
}
