namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the driver information and fault protocol. The report screens create it; it holds the tables its readers expect: the page count that the code writes beside the columns the query adds, and the sub table of the drivers without faults, which takes the query's columns.
    /// </summary>
    public class dsDrvFaultInf : DataSet {

        public dsDrvFaultInf() {
            this.DataSetName = "dsDrvFaultInf";
            this.Tables.Add("KT_Fault_Infringement").Columns.Add("Count", typeof(int));
            DataTable table = this.Tables.Add("KT_SUB_FAULTINF");
            foreach (string column in new string[] { "DriverName", "KF_DRV_CODE", "KF_SUR_NM", "KF_FOR_NM", "KF_DRV_ID_NO", "cntfaults", "cntevents", "cntOverspeed", "cntTotInf" })
                table.Columns.Add(column);
        }
    }
}
