namespace BribeRix {
    using CrystalDecisions.CrystalReports.Engine;

    /// <summary>
    /// Report class of the RptDrvInfringement report. Its layout (RptDrvInfringement.rpt) is not part of the sources;
    /// the report takes its data, formula fields and subreports from the code that fills it.
    /// </summary>
    public class RptDrvInfringement : ReportClass {

        public RptDrvInfringement() {
        }

        /// <summary>
        /// Name of the embedded .rpt definition. The setter ignores assigned values, so the name
        /// stays fixed.
        /// </summary>
        public override string ResourceName {
            get {
                return "RptDrvInfringement.rpt";
            }
            set {
                // do nothing
            }
        }
    }
}
