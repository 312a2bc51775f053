namespace BribeRix {
    using CrystalDecisions.CrystalReports.Engine;

    /// <summary>
    /// Report class of the RptDrvFaultnInfringement report. Its layout (RptDrvFaultnInfringement.rpt) is not part of the sources;
    /// the report takes its data, formula fields and subreports from the code that fills it.
    /// </summary>
    public class RptDrvFaultnInfringement : ReportClass {

        public RptDrvFaultnInfringement() {
        }

        /// <summary>
        /// Name of the embedded .rpt definition. The setter ignores assigned values, so the name
        /// stays fixed.
        /// </summary>
        public override string ResourceName {
            get {
                return "RptDrvFaultnInfringement.rpt";
            }
            set {
                // do nothing
            }
        }
    }
}
