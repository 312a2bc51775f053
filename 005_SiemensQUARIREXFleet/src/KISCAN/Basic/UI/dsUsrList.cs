namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the list of users. The report screens create it and the query that fills it adds the tables and their columns.
    /// </summary>
    public class dsUsrList : DataSet {

        public dsUsrList() {
            this.DataSetName = "dsUsrList";
        }
    }
}
