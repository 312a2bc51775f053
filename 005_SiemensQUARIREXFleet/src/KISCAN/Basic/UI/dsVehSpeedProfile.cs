namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the daily vehicle speed profile. The report screens create it; it holds the tables its readers expect, with the columns the code writes beside those the queries add.
    /// </summary>
    public class dsVehSpeedProfile : DataSet {

        public dsVehSpeedProfile() {
            this.DataSetName = "dsVehSpeedProfile";
            this.Tables.Add("KT_SPEED_PROFILE");
            this.Tables.Add("KT_SPEED_PROFILE_MISS1NG");
        }
    }
}
