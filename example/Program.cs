/*
 * Prints the id and file name of each attachment of the mail message whose id is the single
 * argument. It exits with 2 on wrong usage, 1 when the lookup's Result reports an error, and 0
 * otherwise.
 */
using MIROLIX.NTF;
using System;
using System.Data;

/// <summary>
/// Lists a mail message's attachments: Example.exe idMailMessage
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.WriteLine("usage: Example.exe idMailMessage");
            return 2;
        }
        var attachment = new Attachment();
        DataTable dt = attachment.SelectByMailMessage(args[0]);
        // On failure the error is read from Result rather than caught, so dt is not used.
        if (attachment.Result.HasError)
        {
            Console.WriteLine(attachment.Result.Exception.Message);
            return 1;
        }
        foreach (DataRow row in dt.Rows)
            Console.WriteLine("{0} {1}", row["IdAttachment"], row["FileName"]);
        return 0;
    }
}
