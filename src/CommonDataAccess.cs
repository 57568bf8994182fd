/*
 * Base for the NTF data classes, wrapping a WindowsDatabaseAccess that is built from a connection
 * name or supplied by the caller. Each public method runs one stored procedure. It stores the
 * outcome in Result and returns null on exception instead of throwing. Result is overwritten by
 * the next call, so callers read it right after each call. Derived classes also use the protected
 * wdba directly.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using MIROLIX.Core;
using MIROLIX.Flux.Result;
using MIROLIX.Flux.Windows;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MIROLIX.NTF
{
    public class CommonDataAccess
    {
        /// <summary>
        /// Procedure that GetTableColumns calls to list column names.
        /// </summary>
        private const string spSelectTableColumnsList = "sp_core_tablecolumns_select";
        /// <summary>
        /// Public backing field of Result; writing either one changes both.
        /// </summary>
        public FluxResult _result;
        protected WindowsDatabaseAccess wdba;

        public CommonDataAccess(string connectionName = "NTFConnection")
        {
            wdba = new WindowsDatabaseAccess(connectionName);
        }

        /// <summary>
        /// Only a WindowsDatabaseAccess is accepted. Any other implementation, or null (which fails
        /// the is test), throws here at construction.
        /// </summary>
        public CommonDataAccess(Flux.IDatabaseAccess dba)
        {
            if (dba is WindowsDatabaseAccess)
            {
                wdba = (WindowsDatabaseAccess)dba;
            }
            else throw new Exception("MIROLIX.Core.DataAccess sólo reporta DatabaseAccess de Windows MIROLIX.Flux.Windows.WindowsDatabaseAccess");
        }

        public FluxResult Result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// DBNull.Value is sent as the only parameter, and the values of the "name" column become
        /// the array. If wdba reports an error, Result keeps wdba's error and an empty array comes
        /// back. Null is returned only when an exception is caught.
        /// </summary>
        protected virtual string[] GetTableColumns()
        {
            DataTable dt = null;
            List<string> _columnNameList = new List<string>();
            try
            {
                dt = wdba.SelectDataTable(spSelectTableColumnsList, DBNull.Value);
                _result = wdba.Result;
                if(!wdba.Result.HasError)
                {
                    _columnNameList = dt.GetRowValuesList("name");
                    Result = new FluxResult("CommonDataAccess");
                } 
            }
            catch (Exception ex)
            {
                Result = new FluxResult("CommonDataAccess", ex);
                return null;
            }
            return _columnNameList.ToArray();
        }

        /// <summary>
        /// NoInlining keeps this method as its own stack frame, so frame 1 is the caller. Called
        /// from SelectDataTable, it returns "SelectDataTable", which tags the FluxResult.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetCurrentMethod()
        {
            StackTrace st = new StackTrace();
            StackFrame sf = st.GetFrame(1);

            return sf.GetMethod().Name;
        }

        public DataTable SelectDataTable(string storedProcedureName, params object[] paramValues)
        {
            DataTable dt = null;
            try
            {
                try
                {
                    // Calling with no extra arguments gives an empty array, not null. That case
                    // takes the first branch, and only an explicit null takes the parameterless
                    // overload.
                    if (paramValues != null)
                        dt = wdba.SelectDataTable(storedProcedureName, paramValues);
                    else
                        dt = wdba.SelectDataTable(storedProcedureName);

                    // Success is recorded by this class without looking at wdba.Result.
                    // ExecuteCommand instead copies wdba.Result as is.
                    Result = new FluxResult(this.GetCurrentMethod());
                }
                catch (Exception ex)
                {
                    Result = new FluxResult(this.GetCurrentMethod(), ex);
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Inner catches take every exception, so this outer handler only sees one thrown
                // by the inner catch block itself.
                Result = new FluxResult(this.GetCurrentMethod(), ex);
                return null;
            }
            return dt;
        }

        public DataSet SelectDataSet(string storedProcedureName, params object[] paramValues)
        {
            DataSet ds = null;
            try
            {
                try
                {
                    // Unlike SelectDataTable, a null paramValues is passed on unchanged.
                    ds = wdba.SelectDataSet(storedProcedureName, paramValues);
                    Result = new FluxResult(this.GetCurrentMethod());
                }
                catch (Exception ex)
                {
                    Result = new FluxResult(this.GetCurrentMethod(), ex);
                    return null;
                }
            }
            catch (Exception ex)
            {
                Result = new FluxResult(this.GetCurrentMethod(), ex);
                return null;
            }
            return ds;
        }

        public object ExecuteCommand(string storedProcedureName, params object[] paramValues)
        {
            object result = null;
            try
            {
                try
                {
                    // Returns whatever wdba gives back, and Result becomes the same FluxResult
                    // that wdba recorded for this call.
                    result = wdba.ExecuteCommand(storedProcedureName, paramValues);
                    Result = wdba.Result;
                }
                catch (Exception ex)
                {
                    Result = new FluxResult(this.GetCurrentMethod(), ex);
                    return null;
                }
            }
            catch (Exception ex)
            {
                Result = new FluxResult(this.GetCurrentMethod(), ex);
                return null;
            }
            return result;
        }
    }
}
