/*
 * Integration tests against the NTFConnection database. xUnit builds a new instance for each test,
 * which inserts two attachments for a random message id and one for the next id, then deletes them
 * on dispose. A count of two therefore shows that the procedure filters by message. The tests
 * check the returned data and how Result is set on success and failure for Attachment,
 * CommonDataAccess and WindowsDatabaseAccess.
 */
using MIROLIX.Flux;
using MIROLIX.Flux.Result;
using MIROLIX.Flux.Windows;
using MIROLIX.NTF;
using MySqlConnector;
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using Xunit;

public class JobTests : IDisposable
{
    private const string sp = Attachment.spSelectByMailMessage;
    private readonly int message = new Random().Next(1000000, 2000000000);

    public JobTests()
    {
        Sql("INSERT INTO ntf_Attachment (IdMailMessage, FileName) VALUES (@m, 'a.txt'), (@m, 'b.txt'), (@m + 1, 'c.txt')");
    }

    public void Dispose()
    {
        // Removes the neighbouring row as well as the message's own two rows.
        Sql("DELETE FROM ntf_Attachment WHERE IdMailMessage IN (@m, @m + 1)");
    }

    private void Sql(string sql)
    {
        using (var conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["NTFConnection"].ConnectionString))
        {
            conn.Open();
            var command = new MySqlCommand(sql, conn);
            // One @m parameter serves every statement, and @m + 1 is evaluated by the server.
            command.Parameters.AddWithValue("@m", message);
            command.ExecuteNonQuery();
        }
    }

    [Fact]
    public void SelectByMailMessageReturnsThatMessagesAttachmentsOnly()
    {
        var attachment = new Attachment();
        DataTable dt = attachment.SelectByMailMessage(message.ToString());
        Assert.Equal(new[] { "a.txt", "b.txt" }, dt.Rows.Cast<DataRow>().Select(r => (string)r["FileName"]));
        Assert.False(attachment.Result.HasError);
        Assert.Equal("MIROLIX.NTF.Attachment", attachment.Result.Source);

        // Message 0 is expected to give an empty table that still has its columns, not null.
        DataTable none = attachment.SelectByMailMessage("0");
        Assert.True(none.Columns.Contains("FileName"));
        Assert.Empty(none.Rows);

        // A non-numeric id is expected to fail inside Attachment and be reported through Result,
        // returning null rather than throwing.
        Assert.Null(attachment.SelectByMailMessage("not a number"));
        Assert.True(attachment.Result.HasError);
    }

    [Fact]
    public void SelectDataTableTagsResultOnSuccessAndFailure()
    {
        var dal = new CommonDataAccess();
        Assert.Equal(2, dal.SelectDataTable(sp, message).Rows.Count);
        Assert.False(dal.Result.HasError);
        Assert.Equal("SelectDataTable", dal.Result.Source);

        // A missing procedure must give null and an error Result that is still tagged
        // SelectDataTable.
        Assert.Null(dal.SelectDataTable("spntf_Missing", null));
        Assert.True(dal.Result.HasError);
        Assert.Equal("SelectDataTable", dal.Result.Source);
    }

    [Fact]
    public void SelectDataSetHoldsTheRows()
    {
        var dal = new CommonDataAccess();
        Assert.Equal(2, dal.SelectDataSet(sp, message).Tables[0].Rows.Count);
        Assert.Equal("SelectDataSet", dal.Result.Source);

        Assert.Null(dal.SelectDataSet("spntf_Missing"));
        Assert.True(dal.Result.HasError);
    }

    [Fact]
    public void ExecuteCommandReturnsTheFirstValue()
    {
        var dal = new CommonDataAccess();
        // Assumes IdAttachment is the procedure's first column, so it should equal the scalar
        // result.
        object first = dal.SelectDataTable(sp, message).Rows[0]["IdAttachment"];
        Assert.Equal(first, dal.ExecuteCommand(sp, message));
        Assert.False(dal.Result.HasError);

        Assert.Null(dal.ExecuteCommand("spntf_Missing"));
        Assert.True(dal.Result.HasError);
    }

    /// <summary>
    /// Subclass that exposes GetTableColumns to the test through a public method.
    /// </summary>
    private class Columns : CommonDataAccess
    {
        public string[] Get() { return GetTableColumns(); }
    }

    [Fact]
    public void GetTableColumnsListsTheAttachmentColumns()
    {
        var columns = new Columns();
        // The four names must be a subset of the returned columns, so extra columns do not fail
        // the test.
        Assert.Subset(columns.Get().ToHashSet(), new[] { "IdAttachment", "IdMailMessage", "FileName", "Content" }.ToHashSet());
        Assert.False(columns.Result.HasError);
    }

    /// <summary>
    /// An IDatabaseAccess that is not a WindowsDatabaseAccess, used to trigger the constructor
    /// check.
    /// </summary>
    private class OtherAccess : IDatabaseAccess
    {
        public FluxResult Result { get { return null; } }
        public DataTable SelectDataTable(string storedProcedureName, params object[] paramValues) { return null; }
        public DataSet SelectDataSet(string storedProcedureName, params object[] paramValues) { return null; }
        public object ExecuteCommand(string storedProcedureName, params object[] paramValues) { return null; }
    }

    [Fact]
    public void GivenAccessMustBeWindowsDatabaseAccess()
    {
        var access = new WindowsDatabaseAccess("NTFConnection");
        Assert.Equal(2, new CommonDataAccess(access).SelectDataTable(sp, message).Rows.Count);
        // Result is read on the instance that was passed in, which shows that the query ran
        // through it.
        Assert.Equal("SelectDataTable", access.Result.Source);

        // Assert.Throws requires exactly System.Exception, not a derived type.
        Assert.Throws<Exception>(() => new CommonDataAccess(new OtherAccess()));
    }
}
