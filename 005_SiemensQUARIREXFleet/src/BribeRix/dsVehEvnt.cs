namespace BribeRix {
    using System.Data;

    /// <summary>
    /// Data set of the vehicle event and fault protocol (table KT_Vehicle_Event). The query that fills it adds the table and its columns.
    /// </summary>
    public class dsVehEvnt : DataSet {

        public dsVehEvnt() {
            this.DataSetName = "dsVehEvnt";
        }
    }
}
