namespace BribeRix {
    using CrystalDecisions.CrystalReports.Engine;

    /// <summary>
    /// Report class of the RptDailyVehicleSpeedProfile report. Its layout (RptDailyVehicleSpeedProfile.rpt) is not part of the sources;
    /// the report takes its data, formula fields and subreports from the code that fills it.
    /// </summary>
    public class RptDailyVehicleSpeedProfile : ReportClass {

        public RptDailyVehicleSpeedProfile() {
        }

        /// <summary>
        /// Name of the embedded .rpt definition. The setter ignores assigned values, so the name
        /// stays fixed.
        /// </summary>
        public override string ResourceName {
            get {
                return "RptDailyVehicleSpeedProfile.rpt";
            }
            set {
                // do nothing
            }
        }
    }
}
