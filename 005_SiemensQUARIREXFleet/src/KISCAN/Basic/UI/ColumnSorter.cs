using System;
using System.Collections;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// This Class implements the IComparer interface and 
    /// compare two passed objects - Objects contain ListViewItems.
    /// </summary>	
    public class ColumnSorter:IComparer
    {
        #region The constructor overloading represents the default sort order for all columns

		/// <summary>
		/// Initializes a new instance of the ColumnSorter class with specifying the index of the column to be sorted and the sort order
		/// </summary>
        /// <param name="iColIndex">Index of the column to Sort by</param>        
        public ColumnSorter(int iColIndex,SortOrder sortOrder)
        {
			//Assign the clicked column index
            m_iColumnIndex = iColIndex;

			//Assign the clicked column sorting order
            m_SortingOrder = sortOrder;
        }//End of Constructor
        /// <summary>
        /// By default the sorter uses the first column in ascending order, with the text
        /// comparison.
        /// </summary>
        public ColumnSorter():this(0,SortOrder.Ascending){}
		#endregion

        #region Variable declaration

        /// <summary>
        /// Specifies the index of column to sort by default it is assigned 0th column
        /// </summary>
        private int m_iColumnIndex = 0;//By default assigning the column index as 0

        /// <summary>
        /// Specifies the data type of the Column to be Sorted
        /// </summary>
        private Type m_DataType = typeof(string);

        /// <summary>
        /// Specifies the oreder by which the column will be sorted
        /// </summary>
        private System.Windows.Forms.SortOrder m_SortingOrder = System.Windows.Forms.SortOrder.Ascending;

        #endregion
		/// <summary>
		/// Gets or sets the ColumnIndex, which will be used for the comparison of the passed arguments.
		/// </summary>
        public int ColumnIndex
        {
            get
            {
                return m_iColumnIndex;   
            }
            set
            {
                m_iColumnIndex = value;
            }
        }

        /// <summary>
        /// Gets or sets the order of sorting to apply by the IComparer.Compare() method.
        /// </summary>
        public SortOrder SortingOrder
        {
            get
            {
                return m_SortingOrder;
            }
            set
            {
                m_SortingOrder = value;
            }
        }

        /// <summary>
        /// Gets or sets the Data Type of the Item to be sorted
        /// </summary>
        public Type DataType
        {
            get
            {
                return m_DataType;
            }
            set
            {
                m_DataType = value;
            }
        }

        #region Comparing the Two ListViewItem considering DataType and the selected index

        /// <summary>
        /// Returns the result of the comparison between "x" and "y", the two ListViewItem to be compared.
        /// </summary>
        /// <param name="obj1">Holds the first ListViewItem to be sorted with</param>
        /// <param name="obj2">Holds the second ListViewItem to be sorted with</param>
        /// <returns>The result of the comparison "0" if equal, negative value if "x" is less than "y" positive value if "x" is greater than "y".</returns>
        public int Compare(object obj1, object obj2)
        {
            // Both arguments must be ListViewItem objects, or the cast throws
            // InvalidCastException. Each item needs a sub-item at m_iColumnIndex, or the SubItems
            // indexer throws.
            ListViewItem item1 = (ListViewItem) obj1;
            ListViewItem item2 = (ListViewItem) obj2;
            int iCompareResult = -1;
            // DataType is matched against exact Type objects. Any type other than int, double or
            // DateTime falls through to the plain text comparison.
            if(m_DataType == typeof(int))
            {
                // A blank or whitespace-only cell acts as the smallest value. It sorts first in
                // ascending order and last in descending order. The early return skips the
                // negation at the end, because the sign is already chosen for the current order.
                if((item1.SubItems[m_iColumnIndex].Text == null || item1.SubItems[m_iColumnIndex].Text.Trim().Length == 0)
                    && (item2.SubItems[m_iColumnIndex].Text == null || item2.SubItems[m_iColumnIndex].Text.Trim().Length == 0))
                    return 0;
                if(item1.SubItems[m_iColumnIndex].Text == null|| item1.SubItems[m_iColumnIndex].Text.Trim().Length == 0)
                    if(m_SortingOrder == SortOrder.Ascending)
                        return -1;
                    else
                        return 1;
                if(item2.SubItems[m_iColumnIndex].Text == null || item2.SubItems[m_iColumnIndex].Text.Trim().Length == 0)
                    if(m_SortingOrder == SortOrder.Ascending)
                        return 1;
                    else
                        return -1;
                // Only the sign of the difference matters. For example, "12" and "9" give 3, so 12
                // sorts after 9, whereas the text comparison would put "12" before "9".
                iCompareResult = Convert.ToInt32(item1.SubItems[m_iColumnIndex].Text) - Convert.ToInt32(item2.SubItems[m_iColumnIndex].Text);
            }

                //for type double
            else if(m_DataType == typeof(double))
            {
                if((item1.SubItems[m_iColumnIndex].Text == null || item1.SubItems[m_iColumnIndex].Text.Trim().Length == 0)
                    && (item2.SubItems[m_iColumnIndex].Text == null || item2.SubItems[m_iColumnIndex].Text.Trim().Length == 0))
                    return 0;
                if(item1.SubItems[m_iColumnIndex].Text == null|| item1.SubItems[m_iColumnIndex].Text.Trim().Length == 0)
                    if(m_SortingOrder == SortOrder.Ascending)
                        return -1;
                    else
                        return 1;
                if(item2.SubItems[m_iColumnIndex].Text == null || item2.SubItems[m_iColumnIndex].Text.Trim().Length == 0)
                    if(m_SortingOrder == SortOrder.Ascending)
                        return 1;
                    else
                        return -1;
                iCompareResult = Convert.ToDouble(item1.SubItems[m_iColumnIndex].Text.Replace(":",".")).CompareTo(Convert.ToDouble(item2.SubItems[m_iColumnIndex].Text.Replace(":",".")));
            }

            else if(m_DataType == typeof(System.DateTime))
            {
                // Dates are parsed only when both cells hold text. If either cell is blank, the
                // two rows count as equal.
                if(item1.SubItems[m_iColumnIndex].Text != null && item1.SubItems[m_iColumnIndex].Text.Trim().Length != 0
                                                                && item2.SubItems[m_iColumnIndex].Text != null
                                                                && item2.SubItems[m_iColumnIndex].Text.Trim().Length != 0)
                    iCompareResult = System.DateTime.Compare(CommonFunctions.StringToDate(item1.SubItems[m_iColumnIndex].Text), CommonFunctions.StringToDate(item2.SubItems[m_iColumnIndex].Text));
                else
                    return 0;
            }
            else
            {
                // String.Compare uses the current culture and is case-sensitive. It accepts null
                // Text values.
                iCompareResult = String.Compare(item1.SubItems[m_iColumnIndex].Text, item2.SubItems[m_iColumnIndex].Text);
            }
            // Every typed comparison above is made in ascending sense, so negating the result here
            // reverses it for descending order.
            if(m_SortingOrder == SortOrder.Descending)
                iCompareResult *=-1;
            
            return iCompareResult;
            
        }//End of Compare

        #endregion
    }
}
