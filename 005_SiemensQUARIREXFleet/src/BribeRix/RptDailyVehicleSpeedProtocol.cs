namespace BribeRix {
    using CrystalDecisions.CrystalReports.Engine;

    /// <summary>
    /// Report class of the RptDailyVehicleSpeedProtocol report. Its layout (RptDailyVehicleSpeedProtocol.rpt) is not part of the sources;
    /// the report takes its data, formula fields and subreports from the code that fills it.
    /// </summary>
    public class RptDailyVehicleSpeedProtocol : ReportClass {

        public RptDailyVehicleSpeedProtocol() {
        }

        /// <summary>
        /// Name of the embedded .rpt definition. The setter ignores assigned values, so the name
        /// stays fixed.
        /// </summary>
        public override string ResourceName {
            get {
                return "RptDailyVehicleSpeedProtocol.rpt";
            }
            set {
                // do nothing
            }
        }
    }
}
