namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the daily vehicle RPM profile. The report screens create it and the query that fills it adds the tables and their columns.
    /// </summary>
    public class dsVehRPMProfile : DataSet {

        public dsVehRPMProfile() {
            this.DataSetName = "dsVehRPMProfile";
        }
    }
}
