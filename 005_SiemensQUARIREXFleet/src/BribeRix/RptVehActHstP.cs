/*
 * Typed ReportClass over the embedded RptVehActHstP.rpt resource, giving each report section a
 * named property that reads ReportDefinition.Sections at a fixed index. Nine sections, at indexes
 * 0 through 8, are expected. The layout matches RptMissingChart up to index 4. After that,
 * Section9 is inserted at index 5, and Section7, Section4 and Section5 each sit one index later.
 */
namespace BribeRix {
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.Shared;
    using System.ComponentModel;
    using System.Drawing.Printing;

    /// <summary>
    /// Summary description for Rpt.
    /// </summary>
    public class RptVehActHstP : ReportClass {

        public RptVehActHstP() {
        }

        /// <summary>
        /// The setter accepts a value and drops it, so this getter always returns the same file
        /// name.
        /// </summary>
        public override string ResourceName {
            get {
                return "RptVehActHstP.rpt";
            }
            set {
                // do nothing
            }
        }
        
        /// <summary>
        /// Kept out of the property grid and designer-generated code, since it only reads the
        /// loaded definition.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section1 {
            get {
                return ReportDefinition.Sections[0];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section2 {
            get {
                return ReportDefinition.Sections[1];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section6 {
            get {
                return ReportDefinition.Sections[2];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section8 {
            get {
                return ReportDefinition.Sections[3];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section3 {
            get {
                return ReportDefinition.Sections[4];
            }
        }
        
        /// <summary>
        /// Section9 exists only in this report. Its index 5 is why the properties after it are
        /// shifted by one compared with RptMissingChart.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section9 {
            get {
                return ReportDefinition.Sections[5];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section7 {
            get {
                return ReportDefinition.Sections[6];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section4 {
            get {
                return ReportDefinition.Sections[7];
            }
        }
        
        /// <summary>
        /// This is the highest index read, 8, so the definition must contain at least nine sections
        /// for this getter to succeed.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section5 {
            get {
                return ReportDefinition.Sections[8];
            }
        }
    }
}
