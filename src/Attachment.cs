/*
 * Loads the attachment rows of one mail message into a DataTable by running a stored procedure
 * through the inherited database access object on the "NTFConnection" connection. The outcome goes
 * into the inherited Result: a plain FluxResult tagged with this class's name on success, or one
 * carrying the caught exception on failure. When it fails, the method returns null instead of
 * throwing.
 */
using MIROLIX.Flux.Windows;
using System;
using System.Data;

namespace MIROLIX.NTF
{
    public class Attachment : CommonDataAccess
	{
	    /// <summary>
	    /// Stored procedure that SelectByMailMessage runs.
	    /// </summary>
	    public const String spSelectByMailMessage = "spntf_Attachment_SelectByMailMessage";
	    /// <summary>
	    /// Namespace-qualified runtime type name, used as the source tag of every FluxResult built
	    /// here.
	    /// </summary>
	    protected string className;
    	public Attachment() : base("NTFConnection")
        {
            // GetType gives the runtime type, so for this class the tag is
            // "MIROLIX.NTF.Attachment", and a derived class gets its own name.
            className = String.Format("{0}.{1}", GetType().Namespace, GetType().Name);
        }

        /// <summary>
        /// idMailMessage is passed as the only parameter value of the procedure. A null return
        /// means failure, and Result then holds the exception. Callers check Result or the null
        /// instead of catching.
        /// </summary>
        public DataTable SelectByMailMessage(string idMailMessage)
        {
            DataTable dt = null;
            try
            {
                using (var conn = wdba.Database.CreateConnection())
                {
                    try
                    {
                        conn.Open();
                        System.Data.Common.DbCommand dbCommand;
                        IDataReader dr;
                        // Errors while building or running the command are recorded and return
                        // null before any table is created.
                        try
                        {
                            dbCommand = wdba.Database.GetStoredProcCommand(spSelectByMailMessage, idMailMessage);
                            dr = wdba.Database.ExecuteReader(dbCommand);
                        }
                        catch (Exception ex)
                        {
                            Result = new MIROLIX.Flux.Result.FluxResult(className, ex);
                            return null;
                        }

                        dt = new DataTable();
                        // The finally closes the reader even when Load throws. That exception then
                        // reaches the catch for connEx, which records it and returns null.
                        try
                        {
                            dt.Load(dr);
                        }
                        finally
                        {
                            dr.Close();
                        }
                        // Overwrites any earlier error left in Result by a previous call.
                        Result = new MIROLIX.Flux.Result.FluxResult(className);
                    }
                    catch (Exception connEx)
                    {
                        Result = new MIROLIX.Flux.Result.FluxResult(className, connEx);
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                Result = new MIROLIX.Flux.Result.FluxResult(className, ex);
                return null;
            }
            return dt;
        }

	}
}
