/*
 * Turns a details-view ListView into a grid with one column that can be edited in place. A mouse
 * press records the item and the position under the pointer. A double click then maps that X
 * position to a column. If the column to its right carries the localized comments heading, the
 * double click overlays a hidden TextBox on the cell. Pressing Enter, or the box losing focus,
 * writes the box's text into that sub-item. Every handler swallows exceptions, so double-clicking
 * where no item lies shows nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    public class SMK_EditListView : ListView
    {
        /// <summary>
        /// Item under the last mouse press, set by SMKMouseDown. When the press missed every item
        /// it is null, and the other handlers then throw into their catch blocks.
        /// </summary>
        ListViewItem li;
        string subItemText;
        int X = 0;
        int Y = 0;
        /// <summary>
        /// Index of the column hit by the last double click. The sub-item read and written is
        /// always the one at this index plus one. A click that lands on no column leaves the old
        /// value in place.
        /// </summary>
        int subItemSelected = 0;

        System.Windows.Forms.TextBox editBox = new System.Windows.Forms.TextBox();

        

        public SMK_EditListView()
        {
            //sending font size for handling of grid
            this.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));

            this.FullRowSelect = true;
            this.Name = "listView1";
            this.Size = new System.Drawing.Size(0, 0);
            this.TabIndex = 0;
            this.View = System.Windows.Forms.View.Details;
            this.MouseDown += new MouseEventHandler(SMKMouseDown);
            this.DoubleClick += new EventHandler(SMKDoubleClick);
            this.GridLines = true;

           // method used to make the cell editable
            editBox.Size = new System.Drawing.Size(0, 0);
            editBox.Location = new Point(0, 0);
            // The box is a child of the list, so its location is in the list's client coordinates,
            // the same space as the item bounds used when it is shown.
            this.Controls.AddRange(new Control[] { editBox });
            editBox.KeyPress += new KeyPressEventHandler(EditOver);
            editBox.Click += new System.EventHandler(editBox_Click);
            editBox.LostFocus += new EventHandler(FocusOver);
            //sending font size for handling of grid
            editBox.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            editBox.BackColor = Color.LightYellow;
            editBox.BorderStyle = BorderStyle.Fixed3D;
            editBox.MaxLength = 128;
            editBox.Hide();
            editBox.Text = "";
        }

        // method used to handle the combo box key press event
        void CmbKeyPress(object sender, KeyPressEventArgs e)
        {
        }

        void editBox_Click(object o, System.EventArgs e)
        {
            try
            {
            }
            catch (System.Exception)
            {
            }
        }

        // method used to handle the combo box selected index changed event
        void CmbSelected(object sender, EventArgs e)
        {
        }

        // method used to handle the combo box focus lost event
        void CmbFocusOver(object sender, EventArgs e)
        {
            try
            {

            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Current sub items shown
        /// </summary>
        public static int CurrentSubItem
        {
            get { return SMK_EditListView.m_CurrentSubItem; }
            set { SMK_EditListView.m_CurrentSubItem = value; }
        }

        /// <summary>
        /// Static, so CurrentSubItem is shared by every SMK_EditListView instance, and the last
        /// double click in any of them sets it.
        /// </summary>
        private static int m_CurrentSubItem = 0;

        // method used to handle the edit box key press event
        void EditOver(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == '\r')
                {
                    // Enter commits the text to the same sub-item index that SMKDoubleClick read
                    // it from.
                    li.SubItems[subItemSelected + 1].Text = editBox.Text;
                    editBox.Hide();
                }
                if (e.KeyChar == (char)Keys.Escape)//escape
                    editBox.Hide();
                // Runs for every key typed into the box, not only Enter and Escape, so any
                // keystroke marks the row checked.
                li.Checked = true;
            }
            catch (System.Exception)
            {
            }
        }

        // method used to handle the edit box focus lost event
        void FocusOver(object sender, EventArgs e)
        {
            try
            {
                // Leaving the box also commits, so clicking elsewhere keeps the typed text. If the
                // write-back fails, the catch still hides the box.
                li.SubItems[subItemSelected+1].Text = editBox.Text;
                editBox.Hide();
                li.Checked = true;
            }
            catch (System.Exception)
            {
                editBox.Hide();
            }
        }

        // method used to handle the double click event
        public void SMKDoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Walks the columns from left to right, adding up their widths. Example with
                // widths 100, 150 and 80, and X = 120: at i = 0 the range 0 to 100 misses, then
                // left = 100 and right = 250, and i = 1 matches, giving subItemSelected = 1. The
                // bounds are strict, so a click exactly on a column edge matches nothing.
                int tmpX = X;
                int left = 0;
                int right = Columns[0].Width;
                for (int i = 0; i < Columns.Count; i++)
                {
                    if (tmpX > left && tmpX < right)
                    {
                        subItemSelected = i;
                        break;
                    }

                    left = right;
                    if (i + 1 < Columns.Count)
                        right += Columns[i + 1].Width;
                }

                // Text and heading come from one column to the right of the hit column. In the
                // example above, that is sub-item 2 and the third heading.
                subItemText = li.SubItems[subItemSelected + 1].Text;
                string subItemHeading = Columns[subItemSelected + 1].Text;
                CurrentSubItem = subItemSelected;

                // Only a column whose header equals this localized comments label opens the
                // editor. Other columns only get the row checked.
                string commenting = ResourceHandler.GetValue("TransferDownload.Comments", Globals.GetInstance().Culture);

                // procedure used to handle the edit box functionality
                if (subItemHeading == commenting)
                {
                    // The box takes the width found by the column walk and the item's height, and
                    // it is placed at that left edge on the item's row.
                    editBox.Size = new System.Drawing.Size(right - left, li.Bounds.Bottom - li.Bounds.Top);
                    editBox.Location = new System.Drawing.Point(left, li.Bounds.Y);
                    editBox.Show();
                    editBox.Text = subItemText;
                    editBox.SelectAll();
                    editBox.Focus();
                }
                li.Checked = true;
            }
            catch (System.Exception)
            {
            }
        }

        // method used to handle the mouse down event
        public void SMKMouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Both coordinates are stored even when no item lies under the point, for use by
                // the next double click.
                li = this.GetItemAt(e.X, e.Y);
                X = e.X;
                Y = e.Y;

            }
            catch (System.Exception)
            {
            }
        }
    }
}
