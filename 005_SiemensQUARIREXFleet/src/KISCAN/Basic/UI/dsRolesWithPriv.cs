namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the list of roles with privileges. The report screens create it and the query that fills it adds the tables and their columns.
    /// </summary>
    public class dsRolesWithPriv : DataSet {

        public dsRolesWithPriv() {
            this.DataSetName = "dsRolesWithPriv";
        }
    }
}
