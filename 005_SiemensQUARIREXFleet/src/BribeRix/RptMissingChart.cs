/*
 * Binds the embedded report resource RptMissingChart.rpt to a typed ReportClass and exposes its
 * sections as named properties. Each Section property only indexes ReportDefinition.Sections with
 * a fixed number. Every property therefore relies on the loaded definition holding eight sections,
 * at indexes 0 through 7.
 */
namespace BribeRix {
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.Shared;
    using System.ComponentModel;
    using System.Drawing.Printing;
    
    /// <summary>
    /// Summary description for Rpt.
    /// </summary>
    public class RptMissingChart : ReportClass {
        
        public RptMissingChart() {
        }

        /// <summary>
        /// The returned name is fixed, and assigning a different one has no effect.
        /// </summary>
        public override string ResourceName {
            get {
                return "RptMissingChart.rpt";
            }
            set {
                // do nothing
            }
        }

        /// <summary>
        /// Like every section property here, it is hidden from the property grid and from designer
        /// serialization, because it only mirrors the loaded definition and stores nothing.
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

        /// <summary>
        /// Property names do not follow index order: Section6 reads index 2 and Section8 reads
        /// index 3. Find a section by the index in its getter, not by the number in its name.
        /// </summary>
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

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section7 {
            get {
                return ReportDefinition.Sections[5];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section4 {
            get {
                return ReportDefinition.Sections[6];
            }
        }

        /// <summary>
        /// Section5 reads the highest index used in this class, 7.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section5 {
            get {
                return ReportDefinition.Sections[7];
            }
        }
    }
}
