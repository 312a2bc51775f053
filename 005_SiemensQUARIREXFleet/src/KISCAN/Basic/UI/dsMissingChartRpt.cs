namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the driver missing chart report. The report screens create it; it holds the tables its readers expect, with the columns the code writes beside those the queries add.
    /// </summary>
    public class dsMissingChartRpt : DataSet {

        public dsMissingChartRpt() {
            this.DataSetName = "dsMissingChartRpt";
            DataTable table = this.Tables.Add("KT_MISSING_CHART");
            foreach (string column in new string[] { "KF_DRV_CODE", "KF_SUR_NM", "KF_FOR_NM", "KF_DRV_ID_NO", "KF_CHART_ST_DT", "KF_DAY" })
                table.Columns.Add(column);
            table = this.Tables.Add("KT_DRIVER");
            foreach (string column in new string[] { "KF_SUR_NM", "KF_FOR_NM", "KF_DRV_ID_NO", "KF_STATUS" })
                table.Columns.Add(column);
        }
    }
}
