namespace BribeRix {
    using CrystalDecisions.CrystalReports.Engine;

    /// <summary>
    /// Report class of the rptDriverOverSpeed report. Its layout (rptDriverOverSpeed.rpt) is not part of the sources;
    /// the report takes its data, formula fields and subreports from the code that fills it.
    /// </summary>
    public class rptDriverOverSpeed : ReportClass {

        public rptDriverOverSpeed() {
        }

        /// <summary>
        /// Name of the embedded .rpt definition. The setter ignores assigned values, so the name
        /// stays fixed.
        /// </summary>
        public override string ResourceName {
            get {
                return "rptDriverOverSpeed.rpt";
            }
            set {
                // do nothing
            }
        }
    }
}
