namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the driver information and fault protocol. The report screens create it and the query that fills it adds the tables and their columns.
    /// </summary>
    public class dsDrvFaultInf : DataSet {

        public dsDrvFaultInf() {
            this.DataSetName = "dsDrvFaultInf";
        }
    }
}
