namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the driver activity protocol. The report screens create it; it holds the tables its readers expect, with the columns the code writes beside those the queries add.
    /// </summary>
    public class dsDrvActP : DataSet {

        public dsDrvActP() {
            this.DataSetName = "dsDrvActP";
            DataTable table = this.Tables.Add("KT_DRIVER_OVERVIEW");
            DataColumn date = table.Columns.Add("KF_DATE", typeof(string));
            // The CSV writers read the query's columns by position: KF_DATE stays after those the fill adds.
            table.Columns.CollectionChanged += delegate { if (date.Ordinal < table.Columns.Count - 1) date.SetOrdinal(table.Columns.Count - 1); };
        }
    }
}
