namespace BribeRix {
    using CrystalDecisions.CrystalReports.Engine;

    /// <summary>
    /// Report class of the RptVehGp report. Its layout (RptVehGp.rpt) is not part of the sources;
    /// the report takes its data, formula fields and subreports from the code that fills it.
    /// </summary>
    public class RptVehGp : ReportClass {

        public RptVehGp() {
        }

        /// <summary>
        /// Name of the embedded .rpt definition. The setter ignores assigned values, so the name
        /// stays fixed.
        /// </summary>
        public override string ResourceName {
            get {
                return "RptVehGp.rpt";
            }
            set {
                // do nothing
            }
        }
    }
}
