using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    public class ColumnStyle : System.Windows.Forms.DataGridTextBoxColumn
    {
        #region - Member Variables -

        /// <summary>
        /// Resolved once per column instance from the global icon folder when the column is
        /// created.
        /// </summary>
        string imagePath = Globals.GetInstance().IconLocation + "Fahrer.png";

        #endregion

        #region - Constructor -

        /// <summary>
        /// Nothing to set up here. The icon path is set by the field initializer.
        /// </summary>
        public ColumnStyle()
        {

        }

        #endregion

        #region Overriding Function
        /// <summary>
        /// Displays the column information in the specified column
        /// </summary>
        /// <param name="g">Grapics object used to paint the object</param>
        /// <param name="bounds">Bounds in which this call must paint</param>
        /// <param name="currentSource">CurrencyManager of the datasource</param>
        /// <param name="iRow">Current row being painted</param>
        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager currentSource, int iRow)
        {
            Brush backColour = new SolidBrush(Color.White);
            string strValue = Convert.ToString(GetColumnValueAtRow(currentSource, iRow));
            // Both fields are read through the row's DataView at iRow, not from the current row,
            // so the tint follows the painted row. The cast needs the currency manager's current
            // item to be a DataRowView.
            string strValue1 = Convert.ToString(((DataRowView)currentSource.Current).DataView[iRow]["KF_DRIVERCARD_COUNT"]);
            string strValue2 = Convert.ToString(((DataRowView)currentSource.Current).DataView[iRow]["KF_IS_RUSSIAN_CARD"]);

            // The comparisons are on strings, so a DBNull field converts to an empty string, is
            // not "0", and falls through to the non-zero branches.
            if (strValue1 == "0")
                backColour = Brushes.White;
            else
            {
                // A card count above zero with no Russian cards paints grey.
                if (strValue2 == "0")
                    backColour = Brushes.LightGray;
                else if (strValue2 != "0" && strValue2 == strValue1)
                    backColour = Brushes.Yellow;
                else
                    backColour = Brushes.LightSkyBlue;

            }

            g.FillRectangle(backColour, bounds.X, bounds.Y, bounds.Width, bounds.Height);

            Font ft = new Font(FontFamily.GenericSansSerif, 8.25f);
            using (Bitmap icon = new Bitmap(imagePath))
                g.DrawImage(icon, bounds.X, bounds.Y);
        }
        /// <summary>
        /// Displays the column information in the specified column
        /// </summary>
        /// <param name="g">Grapics object used to paint the object</param>
        /// <param name="bounds">Bounds in which this call must paint</param>
        /// <param name="currentSource">CurrencyManager of the datasource</param>
        /// <param name="iRow">Current row being painted</param>
        /// <param name="alignToRight">
        ///     specifies whether the alignment of the column has to be towards right or centre
        /// </param>
        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager currentSource, int iRow, bool alignToRight)
        {
            Brush backColour = new SolidBrush(Color.White);
            string strValue = Convert.ToString(GetColumnValueAtRow(currentSource, iRow));
            string strValue1 = Convert.ToString(((DataRowView)currentSource.Current).DataView[iRow]["KF_DRIVERCARD_COUNT"]);
            string strValue2 = Convert.ToString(((DataRowView)currentSource.Current).DataView[iRow]["KF_IS_RUSSIAN_CARD"]);

            if (strValue1 == "0")
                backColour = Brushes.White;
            else
            {
                if (strValue2 == "0")
                    backColour = Brushes.LightGray;
                else if (strValue2 != "0" && strValue2 == strValue1)
                    backColour = Brushes.Yellow;
                else
                    backColour = Brushes.LightSkyBlue;

            }

            g.FillRectangle(backColour, bounds.X, bounds.Y, bounds.Width, bounds.Height);

            Font ft = new Font(FontFamily.GenericSansSerif, 8.25f);
            using (Bitmap icon = new Bitmap(imagePath))
                g.DrawImage(icon, bounds.X, bounds.Y);
        }
        /// <summary>
        /// Displays the column information in the specified column
        /// </summary>
        /// <param name="g">Grapics object used to paint the object</param>
        /// <param name="bounds">Bounds in which this call must paint</param>
        /// <param name="currentSource">CurrencyManager of the datasource</param>
        /// <param name="iRow">Current row being painted</param>
        /// <param name="backBrush">for holding the backcolor value</param>
        /// <param name="foreBrush">for painting the text using this color</param>
        /// <param name="alignToRight">
        ///     specifies whether the alignment of the column has to be towards right or centre
        /// </param>
        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager currentSource, int iRow, Brush backBrush, Brush foreBrush, bool alignToRight)
        {

            string strValue1 = Convert.ToString(((DataRowView)currentSource.Current).DataView[iRow]["KF_DRIVERCARD_COUNT"]);
            string strValue2 = Convert.ToString(((DataRowView)currentSource.Current).DataView[iRow]["KF_IS_RUSSIAN_CARD"]);

            // Same tint rules as the other two Paint overloads. Keep all three in step, because
            // the grid may call any of them.
            if (strValue1 == "0")
                backBrush = Brushes.White;
            else
            {
                if (strValue2 == "0")
                    backBrush = Brushes.LightGray;
                else if (strValue2 != "0" && strValue2 == strValue1)
                    backBrush = Brushes.Yellow;
                else
                    backBrush = Brushes.LightSkyBlue;

            }

            // The incoming backBrush is replaced, so selection and alternating-row colours from
            // the grid never show in this column.
            g.FillRectangle(backBrush, bounds.X, bounds.Y, bounds.Width, bounds.Height);

            Font ft = new Font(FontFamily.GenericSansSerif, 8.25f);
            // The icon is drawn at the cell's top-left at its own size and is not scaled to the
            // bounds. A fresh Bitmap is loaded from disk on every paint, so a missing file throws
            // here.
            using (Bitmap icon = new Bitmap(imagePath))
                g.DrawImage(icon, bounds.X, bounds.Y);
        }
        /// <summary>
        /// Aborts an editing operation
        /// </summary>
        /// <param name="iRow">Row number of the Cell to be ediited</param>
        protected override void Abort(int iRow)
        {
        }
        /// <summary>
        /// Commit a value to the underlying data source. 
        /// </summary>
        /// <param name="dataSource">CurrencyManager of the datasource</param>
        /// <param name="iRow">Row to be commited to</param>
        /// <returns>Returns true always</returns>
        protected override bool Commit(CurrencyManager dataSource, int iRow)
        {
            // Reporting success without writing back leaves the data source unchanged, which keeps
            // the column read-only.
            return true;
        }
        /// <summary>
        /// Initiates a request to interrupt an edit procedure
        /// </summary>
        /// <param name="Source">CurrencyManager of the datasource</param>
        /// <param name="Rownum">Row number of the cell which is sought to be edited</param>
        /// <param name="Bounds">Bounds in which the call should edit</param>
        /// <param name="ReadOnly">Specifies whether the cell is readonly or not</param>
        /// <param name="InstantText">Text to place in the cell</param>
        /// <param name="CellIsVisible">Specifies whether the cell is visible or not</param>
        protected override void Edit(CurrencyManager Source, int Rownum, Rectangle Bounds, bool ReadOnly, String InstantText, bool CellIsVisible)
        {
        }
        /// <summary>
        /// Gets the minimum height of a row, excluding its contents.
        /// </summary>
        /// <returns>Prefered height of the row</returns>
        protected override int GetMinimumHeight()
        {
            // The fixed 16 pixel height matches GetPreferredHeight and GetPreferredSize, so the
            // icon row never grows with its content.
            return 16;
        }
        /// <summary>
        /// Calculates and returns the height of a row based on a cell's contents.
        /// </summary>
        /// <param name="gr">Graphics object used to draw the text</param>
        /// <param name="value">Cell value</param>
        /// <returns>Prefered height of the row</returns>
        protected override int GetPreferredHeight(Graphics gr, object value)
        {
            return 16;
        }
        /// <summary>
        /// Gets the width and height of a specified rectangle that can enclose the cell's content.
        /// </summary>
        /// <param name="gr">Graphics object used to draw the text</param>
        /// <param name="value">Cell value</param>
        /// <returns>Prefered size of the row</returns>
        protected override Size GetPreferredSize(Graphics gr, object value)
        {
            // Fixed 75 by 16 pixels, whatever the cell value.
            return new Size(75, 16);
        }
        #endregion
    }
}
