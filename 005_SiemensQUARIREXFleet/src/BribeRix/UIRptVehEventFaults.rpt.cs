/*
 * Binds the embedded report resource named by ResourceName to a typed ReportClass and exposes its
 * sections by position. Each Section property reads ReportDefinition.Sections at a fixed index,
 * and the numbers in the property names follow no order: Section9 is index 2 and
 * GroupFooterSection2 is index 6. Adding, removing or reordering sections in the report layout
 * changes what each property returns.
 */
#pragma warning disable 1591

namespace BribeRix {
    
    /// <summary>
    ///RptVehEventFaults 的报表文档。
    /// </summary>
    public class RptVehEventFaults : global::CrystalDecisions.CrystalReports.Engine.ReportClass {
        
        public RptVehEventFaults() {
        }
        
        /// <summary>
        ///获取报表绝对路径或相对路径的资源字符串。
        /// </summary>
        /// <value></value>
        public override string ResourceName {
            // The report engine loads the layout through this resource name, so it must match the
            // embedded file's name; the setter ignores any assigned value.
            get {
                return "RptVehEventFaults.rpt";
            }
            set {
            }
        }
        
        /// <summary>
        /// Hidden from the property grid and from designer serialization, so sections are reached
        /// only through code.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section Section1 {
            get {
                return this.ReportDefinition.Sections[0];
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section Section2 {
            get {
                return this.ReportDefinition.Sections[1];
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section Section9 {
            // Despite its name, this is the third section (index 2).
            get {
                return this.ReportDefinition.Sections[2];
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section Section6 {
            get {
                // Index 3 holds Section6.
                return this.ReportDefinition.Sections[3];
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section Section3 {
            get {
                // Index 4 holds Section3, so Section3 and Section4 (index 7) are not adjacent in
                // the layout.
                return this.ReportDefinition.Sections[4];
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section Section10 {
            get {
                return this.ReportDefinition.Sections[5];
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection2 {
            get {
                // Index 6 is the seventh section, and the only property here whose name marks a
                // group footer.
                return this.ReportDefinition.Sections[6];
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section Section4 {
            get {
                return this.ReportDefinition.Sections[7];
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section Section5 {
            get {
                // Index 8 is the highest one these nine properties reach, so they rely on the
                // layout having at least nine sections.
                return this.ReportDefinition.Sections[8];
            }
        }
    }
}
