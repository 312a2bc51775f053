namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the driver tachograph chart summary. The report screens create it; it holds the table its readers expect, with the query's columns in the order the CSV writer reads them.
    /// </summary>
    public class dsDrvTachoSummary : DataSet {

        public dsDrvTachoSummary() {
            this.DataSetName = "dsDrvTachoSummary";
            DataTable table = this.Tables.Add("DrvTachoSummary");
            // The CSV writer reads the columns by position: driver, surname and forename, chart date, vehicle, start and
            // finish time, odometer start and end, locations, comment, and leaves out the last two.
            string[] columns = { "DRVIDNO", "SURNAME", "FORENAME", "ACTSTDT", "VEHREGNO", "ACTSTTM", "ACTFTTM", "STODO", "FNODO", "STLOC", "FNLOC", "COMMENT", "KF_CHART_CODE", "DRVCODE" };
            System.Type[] types = { typeof(string), typeof(string), typeof(string), typeof(System.DateTime), typeof(string), typeof(int), typeof(int),
                typeof(double), typeof(double), typeof(string), typeof(string), typeof(string), typeof(int), typeof(int) };
            for (int i = 0; i < columns.Length; i++)
                table.Columns.Add(columns[i], types[i]);
        }
    }
}
