/*
 * Paints each cell of a DataGrid column as a solid colour block with a fixed 16-pixel icon on top,
 * and never shows the cell text. The colour for a row comes from two other columns of that row,
 * DTCOCount and KF_IS_RUSSIAN_DTCO. All three Paint overloads repeat the same colour choice and
 * drawing steps. Edit, Abort and Commit do nothing, so the column cannot be edited, and the size
 * overrides fix the row height at 16.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Drawing.Design;
using System.ComponentModel;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    #region class ColumnStyle1

    public class ColumnStyle1 : DataGridTextBoxColumn
    {

        /// <summary>
        /// Built once per instance from the global icon folder; the bitmap itself is reloaded from
        /// this path on every paint.
        /// </summary>
        private string imagePath = Globals.GetInstance().IconLocation + "Fahrzeuge16.png";
        public ColumnStyle1()
        {

        }

        protected override void Abort(int RowNum)
        {

        }

        /// <summary>
        /// Always reports success, since nothing is ever edited that could need saving or
        /// rejecting.
        /// </summary>
        protected override bool Commit(CurrencyManager DataSource, int RowNum)
        {

            return true;
        }

        /// <summary>
        /// Left empty so no edit control is shown when the user enters the cell.
        /// </summary>
        protected override void Edit(System.Windows.Forms.CurrencyManager Source, int Rownum, System.Drawing.Rectangle Bounds, bool ReadOnly, string InstantText, bool CellIsVisible)
        {

        }

        /// <summary>
        /// Matches the 16-pixel icon height so the icon is not clipped.
        /// </summary>
        protected override int GetMinimumHeight()
        {
            return 16;
        }

        protected override int GetPreferredHeight(System.Drawing.Graphics g, object Value)
        {
            return 16;
        }

        /// <summary>
        /// The width of 75 is only the preferred size, and the grid may still size the column
        /// differently.
        /// </summary>
        protected override System.Drawing.Size GetPreferredSize(System.Drawing.Graphics g, object Value)
        {
            return new Size(75, 16);
        }


        /// <summary>
        /// Used by the grid when no alignment or brushes are passed; the colour logic here must
        /// stay in step with the other two overloads.
        /// </summary>
        protected override void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle Bounds, System.Windows.Forms.CurrencyManager Source, int RowNum)
        {


            Brush LighColor = new SolidBrush(Color.White);

            string ColorString = Convert.ToString(this.GetColumnValueAtRow(Source, RowNum));
            // Takes the DataView behind the current row and indexes it by RowNum, so
            // Source.Current must be a DataRowView and RowNum must be a valid index into that
            // view.
            string IsRussianString = Convert.ToString(((DataRowView)Source.Current).DataView[RowNum]["KF_IS_RUSSIAN_DTCO"]).ToUpper();
            string DTCOCount = Convert.ToString(((DataRowView)Source.Current).DataView[RowNum]["DTCOCount"]).ToUpper();
            // Order matters: a DTCOCount of "0" gives White whatever the other column holds, and
            // only a nonzero count goes on to test KF_IS_RUSSIAN_DTCO.
            if (DTCOCount == "0")
            {
                LighColor = System.Drawing.Brushes.White;
            }
            else
            {
                if (IsRussianString == "0")
                {
                    LighColor = System.Drawing.Brushes.LightGray;
                }
                else
                {
                    // The values are compared as text, so DTCOCount "3" with "3" gives Yellow,
                    // while "3" with "1", or "3" with "03", gives LightSkyBlue.
                    if (IsRussianString == DTCOCount)
                    {
                        LighColor = System.Drawing.Brushes.Yellow;

                    }
                    else
                    {
                        LighColor = System.Drawing.Brushes.LightSkyBlue;
                    }
                }
            }


            // The whole cell is filled first so the icon, drawn after it at the top-left corner,
            // sits on the chosen colour.
            g.FillRectangle(LighColor, Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
            Font drawFont = new Font(System.Drawing.FontFamily.GenericSansSerif, 8.25f);
            //------------------Show Image------------------------
            using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(imagePath)) g.DrawImage(image, Bounds.X, Bounds.Y);

        }


        /// <summary>
        /// Same colour selection and drawing as the three-argument overload; AlignToRight does not
        /// change the layout.
        /// </summary>
        protected override void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle Bounds, System.Windows.Forms.CurrencyManager Source, int RowNum, bool AlignToRight)
        {
            Brush LighColor = new SolidBrush(Color.White);



            string ColorString = Convert.ToString(this.GetColumnValueAtRow(Source, RowNum));
            string IsRussianString = Convert.ToString(((DataRowView)Source.Current).DataView[RowNum]["KF_IS_RUSSIAN_DTCO"]).ToUpper();
            string DTCOCount = Convert.ToString(((DataRowView)Source.Current).DataView[RowNum]["DTCOCount"]).ToUpper();
            if (DTCOCount == "0")
            {
                LighColor = System.Drawing.Brushes.White;
            }
            else
            {
                if (IsRussianString == "0")
                {
                    LighColor = System.Drawing.Brushes.LightGray;
                }
                else
                {
                    if (IsRussianString == DTCOCount)
                    {
                        LighColor = System.Drawing.Brushes.Yellow;
                    }
                    else
                    {
                        LighColor = System.Drawing.Brushes.LightSkyBlue;
                    }
                }
            }





            g.FillRectangle(LighColor, Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
            Font drawFont = new Font(System.Drawing.FontFamily.GenericSansSerif, 8.25f);
            //------------------Show Image------------------------
            using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(imagePath)) g.DrawImage(image, Bounds.X, Bounds.Y);



        }






        /// <summary>
        /// The BackBrush passed in by the grid is replaced by the row's colour, so a selected row
        /// shows this colour rather than the grid's selection colour.
        /// </summary>
        protected override void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle Bounds, System.Windows.Forms.CurrencyManager Source, int RowNum, System.Drawing.Brush BackBrush, System.Drawing.Brush ForeBrush, bool AlignToRight)
        {

            string IsRussianString = Convert.ToString(((DataRowView)Source.Current).DataView[RowNum]["KF_IS_RUSSIAN_DTCO"]).ToUpper();
            string DTCOCount = Convert.ToString(((DataRowView)Source.Current).DataView[RowNum]["DTCOCount"]).ToUpper();
            if (DTCOCount == "0")
            {
                BackBrush = System.Drawing.Brushes.White;
            }
            else
            {
                if (IsRussianString == "0")
                {
                    BackBrush = System.Drawing.Brushes.LightGray;
                }
                else
                {
                    if (IsRussianString == DTCOCount)
                    {
                        BackBrush = System.Drawing.Brushes.Yellow;
                    }
                    else
                    {
                        BackBrush = System.Drawing.Brushes.LightSkyBlue;
                    }
                }
            }

            // Paints the full cell bounds before the icon, as in the other overloads.
            g.FillRectangle(BackBrush, Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
            Font drawFont = new Font(System.Drawing.FontFamily.GenericSansSerif, 8.25f);

            //------------------Show Image------------------------
            using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(imagePath)) g.DrawImage(image, Bounds.X, Bounds.Y);
        }
    }
    #endregion
}
