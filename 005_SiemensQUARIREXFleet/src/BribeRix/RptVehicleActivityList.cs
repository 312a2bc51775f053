namespace BribeRix {
    using CrystalDecisions.CrystalReports.Engine;

    /// <summary>
    /// Report class of the RptVehicleActivityList report. Its layout (RptVehicleActivityList.rpt) is not part of the sources;
    /// the report takes its data, formula fields and subreports from the code that fills it.
    /// </summary>
    public class RptVehicleActivityList : ReportClass {

        public RptVehicleActivityList() {
        }

        /// <summary>
        /// Name of the embedded .rpt definition. The setter ignores assigned values, so the name
        /// stays fixed.
        /// </summary>
        public override string ResourceName {
            get {
                return "RptVehicleActivityList.rpt";
            }
            set {
                // do nothing
            }
        }
    }
}
