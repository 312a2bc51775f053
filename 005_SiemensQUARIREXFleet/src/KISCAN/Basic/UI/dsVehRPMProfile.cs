namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the daily vehicle RPM profile. The report screens create it; it holds the tables its readers expect, with the columns the code writes beside those the queries add.
    /// </summary>
    public class dsVehRPMProfile : DataSet {

        public dsVehRPMProfile() {
            this.DataSetName = "dsVehRPMProfile";
            this.Tables.Add("KT_RPM_PROFILE");
            this.Tables.Add("KT_RPM_PROFILE_MISS1NG");
        }
    }
}
