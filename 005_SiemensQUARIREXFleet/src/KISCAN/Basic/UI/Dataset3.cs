namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the daily driver activity protocol. The report screens create it; it holds the tables its readers expect, with the columns the code writes beside those the queries add.
    /// </summary>
    public class Dataset3 : DataSet {

        public Dataset3() {
            this.DataSetName = "Dataset3";
            this.Tables.Add("V_DDAP1");
            this.Tables.Add("V_DDAP11");
        }
    }
}
