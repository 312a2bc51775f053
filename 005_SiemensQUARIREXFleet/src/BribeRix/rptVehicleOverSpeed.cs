namespace BribeRix {
    using CrystalDecisions.CrystalReports.Engine;

    /// <summary>
    /// Report class of the rptVehicleOverSpeed report. Its layout (rptVehicleOverSpeed.rpt) is not part of the sources;
    /// the report takes its data, formula fields and subreports from the code that fills it.
    /// </summary>
    public class rptVehicleOverSpeed : ReportClass {

        public rptVehicleOverSpeed() {
        }

        /// <summary>
        /// Name of the embedded .rpt definition. The setter ignores assigned values, so the name
        /// stays fixed.
        /// </summary>
        public override string ResourceName {
            get {
                return "rptVehicleOverSpeed.rpt";
            }
            set {
                // do nothing
            }
        }
    }
}
