using System.Collections.Generic;
using System.Data;

namespace MIROLIX.Core
{
    public static class DataTableExtensions
    {
        /// <summary>
        /// The value of that column in each row, in order.
        /// </summary>
        public static List<string> GetRowValuesList(this DataTable dt, string columnName)
        {
            var values = new List<string>();
            foreach (DataRow row in dt.Rows)
                values.Add(row[columnName].ToString());
            return values;
        }
    }
}
