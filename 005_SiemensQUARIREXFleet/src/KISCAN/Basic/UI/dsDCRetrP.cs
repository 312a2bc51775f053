namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the driver card retrieval protocol. The report screens create it and the query that fills it adds the tables and their columns.
    /// </summary>
    public class dsDCRetrP : DataSet {

        public dsDCRetrP() {
            this.DataSetName = "dsDCRetrP";
        }
    }
}
