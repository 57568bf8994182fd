/*
 * Runs a named stored procedure with positional values and returns a table, a data set or one
 * value; Result describes the last call.
 */
using MIROLIX.Flux.Result;
using System.Data;

namespace MIROLIX.Flux
{
    public interface IDatabaseAccess
    {
        FluxResult Result { get; }
        DataTable SelectDataTable(string storedProcedureName, params object[] paramValues);
        DataSet SelectDataSet(string storedProcedureName, params object[] paramValues);
        object ExecuteCommand(string storedProcedureName, params object[] paramValues);
    }
}
