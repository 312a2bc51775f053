/*
 * Shows recorded vehicle speed data as a tree of dates and drivers beside a line chart, and
 * exports the selected date or driver to a delimited text file. On load the form builds four
 * in-memory DataTables and fills the tree and driver tables from the business object. It then
 * turns them into tree nodes whose Name holds the date or the card number. Selecting a node
 * rebuilds the chart and driving-span tables for that day, which also sets the authorised and
 * maximum speed fields, and only then draws the series, so the table step must run before the
 * chart step. The CSV export repeats the table step for the selected node and writes one line per
 * recorded second.
 */
using System;
using System.Text;
using System.Data;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.DORLEVAN.Common;
using Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// Summary description for UISpeedGraph.
    /// </summary>
    public class UISpeedGraph : System.Windows.Forms.Form
    {
        #region CONSTANTS

        // Constant defs of column position for Table - Driver
        private const short CELL_DRIVER_LNAME = 0;
        private const short CELL_DRIVER_FNAME = 1;
        private const short CELL_DRIVER_REFFERANCE_NO = 2;

        // for the Speed Chart Table
        private const string TABLE_NAME_SPEED_CHART = "ChartTable";

        // for the Driver Information Table
        private const string TABLE_NAME_DRIVER_INFORMATION = "Driver";

        // for the Tree View Controls speed information
        private const string TABLE_NAME_SPEED_TREE = "Tree";

        // for the Driver Time Span Table
        private const string TABLE_NAME_DRIVING_TIME_RANGE = "DrivingRange";

        // for color calculation in the Driver Time Span Table
        private const string COLUMN_RANGE_BREAK = "IsRangeBreak";

        /// <summary>
        /// Start and end of one continuous driving span in the span table; both are built as
        /// midnight of the selected day plus a recorded number of seconds, so they share the day's
        /// date and differ only in time of day.
        /// </summary>
        private const string COLUMN_DRIVER_DRIVING_FROM = "DrivingFrom";

        private const string COLUMN_DRIVER_DRIVING_TO = "DrivingTo";

        /// <summary>
        /// Second part of the chart table's key after the card number, so a card can keep only one
        /// speed value per recorded second; a repeated second is rejected when the row is added.
        /// </summary>
        private const string COLUMN_DRIVING_TIMESTAMP = "TimeStamp";

        /// <summary>
        /// Speed column of the chart table, bound as the Y value of each chart series; the CSV
        /// export reads it back as km/h and derives the m/s value from it.
        /// </summary>
        private const string COLUMN_DRIVER_SPEED = "Speed";

        /// <summary>
        /// The card number links all four tables: it is the driver table key, part of the tree and
        /// chart table keys, and the value quoted in every Select filter that picks one driver's
        /// rows.
        /// </summary>
        private const string COLUMN_DRIVER_CARD_NO = "DriverCardNo";

        private const string COLUMN_DRIVER_FNAME = "DriverFName";

        private const string COLUMN_DRIVER_LNAME = "DriverLName";

        /// <summary>
        /// Date half of the tree table's two-column key; PopulateTreeControl opens a new date node
        /// each time this value changes between consecutive sorted rows.
        /// </summary>
        private const string COLUMN_SPEED_DATA_DATE = "SpeedDate";

        private const string COLUMN_DRIVER_REFFERANCE_NO = "DriverRefferance";

        private const string COLUMN_DRIVER_LEGEND_COLOR = "DriverLegendColor";

        /// <summary>
        /// Text built by FormatDriverDisplayName and stored once per card; it becomes the driver
        /// node text in the tree and the series name in the chart, and it is compared with the
        /// unknown-driver resource text when series are styled.
        /// </summary>
        private const string COLUMN_DRIVER_DISPLAY_NAME = "DriverDisplayName";

        // maximum value on control axisy to display
        // by comparing with the value got from the authorised speed
        // based on the limit defined in the control
        private const short CONTROL_AXISY_OFFSET = 5;

        // default size of channel in the control
        // after calculation this amount will be equavalent to the respective
        // display width that has been set
        private const double CONTROL_VIEW_SIZE = 0.06633377926723014;

        // default position for the channel in the control
        // after calculation this amount will be equavalent to the respective
        // display width that has been set
        private const double CONTROL_VIEW_POSITION = 0.05912122834291527;

        #endregion CONSTANTS

        #region MEMBERS

        // as the data exported from the card should be appended
        // into the respective data tables this has been declared
        private System.Data.DataTable _dtblDriver;

        // table holder for the display of the speed graph before the
        // selection of treeview control
        private System.Data.DataTable _dtblSpeedTree;

        // table holder for the display of the speed graph before the record of
        // the tables is same until with in the range of driving for a driver
        // all other cases the records will appended in a new driving range
        // record row
        private System.Data.DataTable _dtblDriverTimeSpanRecord;

        // as the data exported from the card should be appended
        // into the respective data tables this has been declared
        private System.Data.DataTable _dtblSpeedChart;

        /// <summary>
        /// Business object for the file ticket passed to the constructor; every data read in this
        /// form goes through it, and UISpeedGraph_Load creates it only when the ticket id is not
        /// -1, while every later load step reads from it.
        /// </summary>
        private Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer.BOSpeedGraph _objExtractUtility;
        /// <summary>
        /// Authorised speed, read again from the business object on every PopulateSpeedChartTable
        /// call; both PopulateSpeedChartControl overloads place the Y axis strip line at this value
        /// and use it when choosing the axis maximum.
        /// </summary>
        private double _dAuthorisedSpeed;
        /// <summary>
        /// Highest speed among the rows loaded for the selected day or card, computed in
        /// PopulateSpeedChartTable; together with _dAuthorisedSpeed it decides the top of the Y
        /// axis, so it must be set before a chart is drawn.
        /// </summary>
        private double _dMaximumSpeed;
        // speed graph treeview component for accessing the respective driver group
        private System.Windows.Forms.TreeView tvwSpeedGraph;
        /// <summary>
        /// Chart whose single chart area named Default, single legend, single title and single Y
        /// axis strip line are created in InitializeComponent; the code below reaches them by name
        /// or by index 0.
        /// </summary>
        private Dundas.Charting.WinControl.Chart crtSpeedChart;
        private System.Windows.Forms.Button cmd_print;
        private System.Windows.Forms.Button cmd_GenerateCSV;
    
        #endregion MEMBERS

        /// <summary>
        /// Primary screen size read when the form object is created; UISpeedGraph_Load reads both
        /// values again before scaling, so only the values read there affect the layout.
        /// </summary>
        float fWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
        float fHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
        /// <summary>
        /// Scratch column shared by the Create...Table methods: each block builds one column in it,
        /// adds it to its table, and sets it back to null in its finally so the next block starts
        /// from nothing.
        /// </summary>
        private System.Data.DataColumn _objColumn = null;
        /// <summary>
        /// Scratch list of the key columns for the table being built; each Create...Table method
        /// starts a new list, converts it into the PrimaryKey array at the end and clears the field
        /// in its finally.
        /// </summary>
        private System.Collections.ArrayList _arlKey = null;

        /// <summary>
        /// Start and end of the date range, kept as text and converted with Convert.ToDateTime in
        /// PopulateSpeedTreeTable, so both must parse under the current culture or no tree rows are
        /// read.
        /// </summary>
        string strFromDate = null;
        string strToDate = null;

        /// <summary>
        /// -1 is the value that means no ticket was given; in that case the business object is not
        /// created in UISpeedGraph_Load.
        /// </summary>
        private int iFileTicketID = -1;

        // field separator used for the csv export
        private string strField = System.Convert.ToString(Globals.GetInstance().Settings["FieldSeperator"]);

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

       #region UI EVENTS

        /// <summary>
        /// constructor to create the form
        /// </summary>
        public UISpeedGraph(int iFileticket, string str_startdate, string str_enddate)
        {
            // The constructor only stores its arguments; no data is read until the Load event
            // runs, after InitializeComponent has created the tree, chart and buttons.
            iFileTicketID = iFileticket;
            strFromDate = str_startdate;
            strToDate = str_enddate;
            //
            // required for Win Form designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// event handler for load event, executes after constructor
        /// </summary>
        /// <param name="sender">control sender</param>
        /// <param name="e">event argument</param>
        private void UISpeedGraph_Load(object sender, System.EventArgs e)
        {            
            // All setup steps share this one catch, so the first failure is logged and every later
            // step is skipped, while the finally still restores the default cursor.
            try
            {
                fWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                fHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                // The form is scaled from a 1024x768 design size: on a 1280x1024 screen the
                // factors are 1.25 and about 1.333, and the location below becomes (43, 106) after
                // 43.75 and 106.67 are truncated to int.
                this.Scale(new SizeF(fWidth / 1024f,fHeight/768f));                
                this.Location = new Point((int)(35 * (fWidth / 1024f)), (int)(80 * (fHeight / 768f)));
                
                // making the controls to the various font changes respectively               
                tvwSpeedGraph.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                // Font name, size and colour all come from the global Content entries; the size is
                // converted through double to float, and the colour entry must already hold a
                // Color or the cast throws and ends the load in the catch.
                tvwSpeedGraph.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

                cmd_print.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))); 
                cmd_print.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

                cmd_GenerateCSV.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                cmd_GenerateCSV.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

                crtSpeedChart.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                crtSpeedChart.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

                // Button captions are replaced by resource texts for the current culture, so the
                // designer captions show only if these assignments are skipped.
                cmd_print.Text = ResourceHandler.GetValue("TISSPEEDGRAPH.btnprint", Globals.GetInstance().Culture);
                cmd_GenerateCSV.Text = ResourceHandler.GetValue("ArchiveReport.GenerateCSV", Globals.GetInstance().Culture);


                Dundas.Charting.WinControl.SerializationContent iMode = Dundas.Charting.WinControl.SerializationContent.Default;
                // The tooltip appears 10 ms after the pointer rests on the button, stays for 5
                // seconds, and waits 500 ms before showing again when the pointer moves to another
                // control.
                ToolTip tipHelp = new ToolTip();
                tipHelp.AutoPopDelay = 5000;
                tipHelp.InitialDelay = 10;
                tipHelp.ReshowDelay = 500;
                // Force the ToolTip text to be displayed whether or not the form is active.
                tipHelp.ShowAlways = true;
                // Set up the ToolTip text for the print button.
                tipHelp.SetToolTip(this.cmd_print, ResourceHandler.GetValue("TISSPEEDGRAPH.tootipbtnprint", Globals.GetInstance().Culture));
                tipHelp.SetToolTip(this.cmd_print, ResourceHandler.GetValue("TISSPEEDGRAPH.tootipbtnprint", Globals.GetInstance().Culture));
                // The icon file is read from the configured icon folder; if it cannot be loaded,
                // the constructor of Icon throws and the rest of the load, including the tables
                // and the tree, is skipped through the catch.
                System.Drawing.Icon applicationIcon = new Icon(Globals.GetInstance().IconLocation + "TISOffice.ico");
                Icon = applicationIcon;
                
                // creating the required tables for the application
                CreateDriverInformationTable();
                // All four tables must exist before any Populate method runs, because those
                // methods clear and fill the table fields directly without checking them for null.
                CreateSpeedTreeTable();
                CreateSpeedChartTable();
                CreateDrivingTimeRangeTable();

                // creating the business utility for taking care of Speedgraph exports
                // if the form load happens from other forms by passing the parameters
                if (iFileTicketID != -1)
                {
                    // The account id comes from the global settings and the ticket id selects
                    // which stored file the business object reads; every extract call below
                    // depends on this object.
                    _objExtractUtility = new BOSpeedGraph(Convert.ToInt32(Globals.AccountId), iFileTicketID);
                }                

                // giving a meaningful title with the vehicle number on top, it is dynamic
                this.Text = ResourceHandler.GetValue("TISSPEEDGRAPH.tisspeedgraph", Globals.GetInstance().Culture) + " - " + _objExtractUtility.GetVRN().Trim();
                // no series no margin left in right side to display the speed legend
                crtSpeedChart.Series.Clear();
                // populating the required information to be displayed as a treeview
                PopulateSpeedTreeTable();
                // The tree table and driver table must be filled first, because
                // PopulateTreeControl builds nodes only from _dtblSpeedTree and looks up driver
                // names only in _dtblDriver.
                PopulateTreeControl();
                // configuring the speed chart for the respective axis and the title
                crtSpeedChart.ChartAreas["Default"].AxisX.Title = ResourceHandler.GetValue("TISSPEEDGRAPH.txtAxisX", Globals.GetInstance().Culture);
                crtSpeedChart.ChartAreas["Default"].AxisY.Title = ResourceHandler.GetValue("TISSPEEDGRAPH.txtAxisY", Globals.GetInstance().Culture);
                // Titles[0] is the single title added in InitializeComponent; it shows the
                // resource text, a space, and the stored file name with surrounding blanks
                // trimmed.
                crtSpeedChart.Titles[0].Text = ResourceHandler.GetValue("TISSPEEDGRAPH.txtFile", Globals.GetInstance().Culture) + " " + _objExtractUtility.GetFileName().Trim();

                // After the tree is rebuilt nothing is selected, so the export button stays
                // disabled until a node below the root is chosen; the AfterSelect handler keeps
                // the same rule afterwards.
                if (tvwSpeedGraph.SelectedNode == null || tvwSpeedGraph.SelectedNode.Index == 0)
                {
                    // Button of generate CSV should be disabled
                    cmd_GenerateCSV.Enabled = false;
                }
            }
            catch (Exception _oException)
            {
                // Single quotes are doubled before logging, the same escaping that every Log call
                // in this form applies to its message.
                Logger.GetInstance().Log(_oException.ToString().Replace("'", "''"), "UISpeedGraph_Load","UISpeedGraph");
            }
            finally
            {
                // changing to the default cursor
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// method to populate the speeed information in to a table
        /// has been done to achive the speed information querying 
        /// will be fastter
        /// </summary>
        private void PopulateSpeedTreeTable()
        {
            // Fills the tree table with one row per date and card pair over the constructor's date
            // range, and adds a driver row for each card met; the nested try blocks keep a failing
            // driver lookup from stopping the loop over dates.
            try
            {                
                DataRow _dtRow;
 
                // Clearing first means a repeated call replaces the rows instead of adding to
                // them.
                _dtblSpeedTree.Clear();
                try
                {
                    // Each extracted row holds the date in column 0 and the card number in column
                    // 1; both range strings are parsed here, so an unparsable string ends the loop
                    // in the catch below with an empty table.
                    foreach (DataRow datarow in _objExtractUtility.ExtractAllSpeedData(Convert.ToDateTime(strFromDate), 
                        Convert.ToDateTime(strToDate)).Rows)
                    {
                        _dtRow = _dtblSpeedTree.NewRow();
                        _dtRow[COLUMN_SPEED_DATA_DATE] = datarow[0];
                        _dtRow[COLUMN_DRIVER_CARD_NO] = datarow[1].ToString();
                        try
                        {
                            // Called for every row; a card met on several dates gets only one
                            // driver row, because the driver table's key rejects the repeats.
                            this.PopulateDriverInformationTable(datarow[1].ToString());
                        }
                        catch (Exception _objException)
                        {
                            Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "PopulateSpeedTreeTable", "UISpeedGraph");
                        }
                        // The tree table is keyed on date plus card; a repeated pair makes Add
                        // throw, which leaves the loop through the catch below, keeps the rows
                        // added so far and skips AcceptChanges.
                        _dtblSpeedTree.Rows.Add(_dtRow);
                    }
                    _dtblSpeedTree.AcceptChanges();
                }                
                catch (Exception _objException)
                {
                    Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "PopulateSpeedTreeTable", "UISpeedGraph");
                }
                finally
                {
                    _dtRow = null;
                }
            }
            catch (Exception _objException)
            {
                Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "PopulateSpeedTreeTable", "UISpeedGraph");
            }
            finally
            {
            }
        }

        /// <summary>
        /// method to create a table for storing of the driver information
        /// </summary>
        /// <param name="l_sDriverCardNo">string containing driver information</param>
        private void PopulateDriverInformationTable(string l_sDriverCardNo)
        {
            // Adds at most one row per card: GetDriverInfo must return at least three strings
            // ordered last name, first name, reference, and a card already present raises
            // ConstraintException, which is ignored.
            try
            {
                DataRow _dtRow;
                string[] strDriverInfo;

                    try
                    {
                        // With fewer than three entries the index reads below throw
                        // IndexOutOfRangeException, which is logged and leaves the card without a
                        // driver row, so its tree node cannot be built later.
                        strDriverInfo = _objExtractUtility.GetDriverInfo(l_sDriverCardNo);

                        // creating the row and appending the data got from the storage card
                        _dtRow = _dtblDriver.NewRow();
                        _dtRow[COLUMN_DRIVER_CARD_NO] = l_sDriverCardNo;
                        _dtRow[COLUMN_DRIVER_LNAME] = strDriverInfo[0];
                        _dtRow[COLUMN_DRIVER_FNAME] = strDriverInfo[1];
                        _dtRow[COLUMN_DRIVER_REFFERANCE_NO] = strDriverInfo[2];
                        // FormatDriverDisplayName takes the first name before the last name; it
                        // returns null when either name is null, and the column accepts that null.
                        _dtRow[COLUMN_DRIVER_DISPLAY_NAME] = this.FormatDriverDisplayName(strDriverInfo[1], strDriverInfo[0], strDriverInfo[2], l_sDriverCardNo);
                        
                        // adding the row with information into the table
                        _dtblDriver.Rows.Add(_dtRow);
                        _dtblDriver.AcceptChanges();
                    }                    
                    catch (ConstraintException)
                    {
                        // when the driver information is already exists
                        // an constraint exception will be thrown,
                        // currently its been suppressed
                    }
                    catch (Exception _objException)
                    {
                        Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "PopulateDriverInformationTable", "UISpeedGraph");
                    }
                    finally
                    {
                        _dtRow = null;
                        strDriverInfo = null;
                    }
            }
            catch (Exception _objException)
            {
                Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "PopulateSpeedTreeTable", "UISpeedGraph");
            }
            finally
            {
            }
        }

        /// <summary>
        /// change the driver name as per the requirement
        /// </summary>
        /// <param name="l_sDriverFNmae">driver first name</param>
        /// <param name="l_sDriverLNmae">driver last name</param>
        /// <param name="l_sDriverRNo">driver reference number</param>
        /// <param name="l_sDriverCNo">driver id card number</param>
        /// <returns>string value formated</returns>
        public string FormatDriverDisplayName(string l_sDriverFNmae,
            string l_sDriverLNmae, string l_sDriverRNo, string l_sDriverCNo)
        {
            // Stays null when either name is null, because the exception thrown for that case is
            // caught and logged below instead of leaving the method.
            string strDriverDisplayName = null;
            try
            {
                if (l_sDriverLNmae != null)
                {
                    if (l_sDriverFNmae != null)
                    {
                        // Only when both names are blank after trimming is the driver shown as
                        // unknown; a blank card number then gives the unknown-driver-and-card
                        // text, otherwise the unknown-driver text with the card in brackets and no
                        // space before them.
                        if (l_sDriverLNmae.Trim().Equals(string.Empty) && l_sDriverFNmae.Trim().Equals(string.Empty))
                        {
                            if (l_sDriverCNo.Trim().Equals(string.Empty))
                            {
                                strDriverDisplayName = ResourceHandler.GetValue("TISSPEEDGRAPH.txtUnknownDriverAndCard", Globals.GetInstance().Culture);
                            }
                            else
                            {
                                strDriverDisplayName = ResourceHandler.GetValue("TISSPEEDGRAPH.txtUnknownDriver", Globals.GetInstance().Culture) + "(" + l_sDriverCNo + ")";
                            }
                        }
                        else
                        {
                            // Example: last name L, first name F, reference R7 and card C12 give
                            // "L, F, R7(C12)"; with a null or blank reference the result is "L,
                            // F(C12)". Names are not trimmed in these two forms.
                            if (l_sDriverRNo != null && !l_sDriverRNo.Trim().Equals(string.Empty))
                            {
                                // last name, first name, Driver reference number (card number)
                                strDriverDisplayName = l_sDriverLNmae + ", " + l_sDriverFNmae + ", " + l_sDriverRNo + "(" + l_sDriverCNo + ")";
                            }
                            else
                            {
                                // last name, first name (card number)
                                strDriverDisplayName = l_sDriverLNmae + ", " + l_sDriverFNmae + "(" + l_sDriverCNo + ")";
                            }
                        }
                    }
                    else
                    {
                        // Thrown only to reach the shared catch, so a null name is logged and the
                        // method returns null instead of passing an exception to the caller.
                        throw new NullReferenceException("driver first name");
                    }
                }
                else
                {
                    throw new NullReferenceException("driver last name");
                }
            }            
            catch (Exception _oException)
            {
                Logger.GetInstance().Log(_oException.Message.ToString().Replace("'", "''"), "FormatDriverDisplayName", "TISSpeedGraph");
            }
            return strDriverDisplayName;
        }

        /// <summary>
        /// method to populate the tvwSpeedGraph component with the elements
        /// from the table, created earlier
        /// </summary>
        private void PopulateTreeControl()
        {
            // Builds a three-level tree: one root, one child per date, and one grandchild per card
            // on that date. Date nodes keep the date text and driver nodes keep the card number in
            // Name, which the AfterSelect handler and the export read back.
            TreeNode rootNode = null;
            TreeNode dNode = null;
            TreeNode fNode = null;

            // A sentinel date earlier than any recorded date, so the first sorted row always opens
            // a new date node.
            DateTime dtTime = new DateTime(1900, 1, 1);
            try
            {                
                DataRow objRow;
                DataRow[] objDriver;

                // clears the already binded data in the treeview

                tvwSpeedGraph.Nodes.Clear();

                // creates the root node to populate the tree view

                rootNode = new TreeNode();
                rootNode.Text = ResourceHandler.GetValue("TISSPEEDGRAPH.txtRootText", Globals.GetInstance().Culture);
                tvwSpeedGraph.Nodes.Add(rootNode);

                // With no rows the root gets one placeholder child; it is a level-1 node with an
                // empty Name, so selecting it makes Convert.ToDateTime throw in the AfterSelect
                // handler, where it is logged.
                if (_dtblSpeedTree.Rows.Count == 0)
                {
                    dNode = new TreeNode();
                    dNode.Text = ResourceHandler.GetValue("TISSPEEDGRAPH.txtNotExists", Globals.GetInstance().Culture);
                    rootNode.Nodes.Add(dNode);                    
                }
                else
                {
                    // selects all the records in the table ordered by the columns
                    DataRow[] _dtRowTree = _dtblSpeedTree.Select("1=1", "SpeedDate,DriverCardNo ASC");
                    // The filter 1=1 selects every row; sorting by date and then card keeps all
                    // cards of one date next to each other, which the change test below depends
                    // on.
                    for (int _i = 0; _i < _dtRowTree.Length; _i++)
                    {
                        objRow = _dtRowTree[_i];
                        // A new date node opens only when the date differs from the previous row's
                        // date; rows with the same date take the else branch and attach to the
                        // current dNode.
                        if (dtTime != (DateTime)objRow[COLUMN_SPEED_DATA_DATE])
                        {
                            dtTime = (DateTime)objRow[COLUMN_SPEED_DATA_DATE];
                            dNode = new TreeNode();
                            // Name holds the date in the current culture's default format; the
                            // click handler and the export turn it back into a DateTime with
                            // Convert.ToDateTime, so both must run under the same culture.
                            dNode.Name = dtTime.ToString();
                            // Text uses the shared display format, which is also parsed back as a
                            // date by the driver branches of the click handler and the export.
                            dNode.Text = CommonFunctions.DateToString(dtTime);
                            rootNode.Nodes.Add(dNode);                            

                            try
                            {                                
                                fNode = new TreeNode();
                                // The card number is quoted in the filter; a card with no driver
                                // row leaves objDriver empty, the [0] read throws and that row
                                // gets no driver node, though its date node stays.
                                objDriver = _dtblDriver.Select("DriverCardNo='" + objRow[COLUMN_DRIVER_CARD_NO].ToString() + "'");
                                fNode.Text = objDriver[0][COLUMN_DRIVER_DISPLAY_NAME].ToString();

                                // storing the driver card number as reference
                                fNode.Name = objDriver[0][COLUMN_DRIVER_CARD_NO].ToString();
                                dNode.Nodes.Add(fNode);
                            }
                            catch (Exception _objException)
                            {
                                Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "PopulateTreeControl", "TISSpeedGraph");
                            }
                            finally
                            {
                            }
                        }
                        else
                        {
                            try
                            {
                                fNode = new TreeNode();
                                // The same lookup as in the new-date branch, for each further card
                                // on the current date.
                                objDriver = _dtblDriver.Select("DriverCardNo='" + objRow[COLUMN_DRIVER_CARD_NO].ToString() + "'");
                                fNode.Text = objDriver[0][COLUMN_DRIVER_DISPLAY_NAME].ToString();

                                // storing the driver card number as reference
                                fNode.Name = objDriver[0][COLUMN_DRIVER_CARD_NO].ToString();
                                dNode.Nodes.Add(fNode);
                            }
                            catch (Exception _objException)
                            {
                                Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "PopulateTreeControl", "TISSpeedGraph");
                            }
                            finally
                            {
                            }
                        }
                    }
                }

                // expanding the root node created in the tree view for user visibility
                rootNode.Expand();
            }
            catch (Exception _objException)
            {
                Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "PopulateTreeControl", "TISSpeedGraph");
            }
            finally
            {
                dNode = null;
                fNode = null;
            }
        }
        #endregion UI EVENTS

        #region IMPLEMENTATION

        /// <summary>
        /// method to create a table for storing of the driver information
        /// </summary>
        private void CreateDriverInformationTable()
        {
            // Driver table keyed on the card number; the key is what makes
            // PopulateDriverInformationTable reject a second row for a card already present.
            _dtblDriver = new System.Data.DataTable(TABLE_NAME_DRIVER_INFORMATION);
            try
            {
                // column definition for drivercardno column of table
                // holds as the primary key for the table
                _arlKey = new System.Collections.ArrayList();

                // Each column is built in its own try, so a failure in one column is logged and
                // the remaining columns are still added.
                try
                {
                    _objColumn = new DataColumn(COLUMN_DRIVER_CARD_NO, typeof(System.String));
                    // Key columns reject DBNull; every other column of the driver table allows it,
                    // so a driver row may carry null names or reference.
                    _objColumn.AllowDBNull = false;

                    // Only the card column goes into the key list, making the key a single column.
                    _arlKey.Add(_objColumn);
                    _dtblDriver.Columns.Add(_objColumn);
                }
                catch (Exception _objException)
                {
                    Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "CreateDriverInformationTable", "TISSpeedGraph");
                }
                finally
                {
                    _objColumn = null;
                }

                // column definition for drivercardfname column of table
                try
                {
                    _objColumn = new DataColumn(COLUMN_DRIVER_FNAME, typeof(System.String));
                    _objColumn.AllowDBNull = true;
                    _dtblDriver.Columns.Add(_objColumn);
                }
                catch (Exception _objException)
                {
                    Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "CreateDriverInformationTable", "TISSpeedGraph");
                }
                finally
                {
                    _objColumn = null;
                }

                // column definition for driverlname column of table
                try
                {
                    _objColumn = new DataColumn(COLUMN_DRIVER_LNAME, typeof(System.String));
                    _objColumn.AllowDBNull = true;
                    _dtblDriver.Columns.Add(_objColumn);
                }
                catch (Exception _objException)
                {
                    Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "CreateDriverInformationTable", "TISSpeedGraph");
                }
                finally
                {
                    _objColumn = null;
                }

                // column definition for driverrefno column of table
                try
                {
                    _objColumn = new DataColumn(COLUMN_DRIVER_REFFERANCE_NO, typeof(System.String));
                    _objColumn.AllowDBNull = true;
                    _dtblDriver.Columns.Add(_objColumn);
                }
                catch (Exception _objException)
                {
                    Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "CreateDriverInformationTable", "TISSpeedGraph");
                }
                finally
                {
                    _objColumn = null;
                }

                // column definition for driversgraphcolor column of table
                try
                {
                    // The colour column is typed System.Drawing.Color, so any value stored in it
                    // must be a Color.
                    _objColumn = new DataColumn(COLUMN_DRIVER_LEGEND_COLOR, typeof(System.Drawing.Color));
                    _objColumn.AllowDBNull = true;
                    _dtblDriver.Columns.Add(_objColumn);
                }
                catch (Exception _objException)
                {
                    Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "CreateDriverInformationTable", "TISSpeedGraph");
                }
                finally
                {
                    _objColumn = null;
                }

                // column definition for driverdisplayname column of table
                try
                {
                    _objColumn = new DataColumn(COLUMN_DRIVER_DISPLAY_NAME, typeof(System.String));
                    _objColumn.AllowDBNull = true;
                    _dtblDriver.Columns.Add(_objColumn);
                }
                catch (Exception _objException)
                {
                    Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "CreateDriverInformationTable", "TISSpeedGraph");
                }
                finally
                {
                    _objColumn = null;
                }

                // The key is set once all columns exist; if the card column had failed to be
                // added, assigning a key column that is not in the table throws and is logged,
                // leaving the table without a key.
                _dtblDriver.PrimaryKey = (DataColumn[])_arlKey.ToArray(typeof(System.Data.DataColumn));
            }
            catch (Exception _objException)
            {
                Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "CreateDriverInformationTable", "TISSpeedGraph");
            }
            finally
            {
                _arlKey = null;
            }
        }

        /// <summary>
        /// created a new table to hold the speed tree information
        /// </summary>
        private void CreateSpeedTreeTable()
        {
            // Tree table keyed on date plus card, so each card appears at most once under each
            // date in the tree.
            _dtblSpeedTree = new System.Data.DataTable(TABLE_NAME_SPEED_TREE);
            try
            {
                // column definition for speeddata column of table
                _arlKey = new System.Collections.ArrayList();
                try
                {
                    _objColumn = new DataColumn(COLUMN_SPEED_DATA_DATE, typeof(System.DateTime));
                    _objColumn.AllowDBNull = false;
                    _arlKey.Add(_objColumn);                    
                    _dtblSpeedTree.Columns.Add(_objColumn);
                }
                catch (Exception _objException)
                {
                    Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "CreateSpeedTreeTable", "TISSpeedGraph");
                }
                finally
                {
                    _objColumn = null;
                }

                // column definition for drivercardno column of table
                try
                {
                    _objColumn = new DataColumn(COLUMN_DRIVER_CARD_NO, typeof(System.String));
                    _objColumn.AllowDBNull = false;
                    _arlKey.Add(_objColumn);
                    _dtblSpeedTree.Columns.Add(_objColumn);
                }
                catch (Exception _objException)
                {
                    Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "CreateSpeedTreeTable", "TISSpeedGraph");
                }
                finally
                {
                    _objColumn = null;
                }

                _dtblSpeedTree.PrimaryKey = (DataColumn[])_arlKey.ToArray(typeof(System.Data.DataColumn));
            }
            catch (Exception _objException)
            {
                Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "CreateSpeedTreeTable", "TISSpeedGraph");
            }
            finally
            {
                _arlKey = null;
            }
        }

        /// <summary>
        /// method to create a table with the attributes from the chart control
        /// it helps to filter out the information from the master table with the 
        /// help of driver card number for every change applied in chart component
        /// </summary>
        private void CreateSpeedChartTable()
        {
            // Chart table keyed on card plus timestamp: each card keeps one speed per second, and
            // PopulateSpeedChartTable drops a repeated second when adding it.
            _dtblSpeedChart = new System.Data.DataTable(TABLE_NAME_SPEED_CHART);
            
            try
            {
                _arlKey = new System.Collections.ArrayList();
                // column definition for drivercardno column of table
                try
                {
                    _objColumn = new DataColumn(COLUMN_DRIVER_CARD_NO, typeof(System.String));
                    _objColumn.AllowDBNull = false;
                    _arlKey.Add(_objColumn);
                    _dtblSpeedChart.Columns.Add(_objColumn);
                }
                catch (Exception _objException)
                {
                    Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "CreateSpeedChartTable", "TISSpeedGraph");
                }
                finally
                {
                    _objColumn = null;
                }

                // column definition for drivingtimestamp column of table
                try
                {
                    _objColumn = new DataColumn(COLUMN_DRIVING_TIMESTAMP, typeof(System.DateTime));
                    _objColumn.AllowDBNull = false;
                    _arlKey.Add(_objColumn);
                    _dtblSpeedChart.Columns.Add(_objColumn);
                }
                catch (Exception _objException)
                {
                    Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "CreateSpeedChartTable", "TISSpeedGraph");
                }
                finally
                {
                    _objColumn = null;
                }

                // column definition for driverspeed column of table
                try
                {
                    // Stored as Int32, while the fill code converts each speed with
                    // Convert.ToInt16, so only values from -32768 to 32767 reach this column.
                    _objColumn = new DataColumn(COLUMN_DRIVER_SPEED, typeof(System.Int32));
                    _objColumn.AllowDBNull = false;
                    _dtblSpeedChart.Columns.Add(_objColumn);
                }
                catch (Exception _objException)
                {
                    Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "CreateSpeedChartTable", "TISSpeedGraph");
                }
                finally
                {
                    _objColumn = null;
                }
                _dtblSpeedChart.PrimaryKey = (DataColumn[])_arlKey.ToArray(typeof(System.Data.DataColumn));
            }
            catch (Exception _objException)
            {
                Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "CreateSpeedChartTable", "TISSpeedGraph");
            }
            finally
            {
                _arlKey = null;
            }
        }

        /// <summary>
        /// method to create a table for storing of the driving time span record
        /// </summary>
        private void CreateDrivingTimeRangeTable()
        {
            // The span table has no primary key, so a card can own several spans on one day; each
            // row is one run of consecutive seconds with a flag telling whether it is still open.
            _dtblDriverTimeSpanRecord = new System.Data.DataTable(TABLE_NAME_DRIVING_TIME_RANGE);

            try
            {
                _arlKey = new System.Collections.ArrayList();
                // column definition for drivercardno column of table
                try
                {
                    _objColumn = new DataColumn(COLUMN_DRIVER_CARD_NO, typeof(System.String));
                    _objColumn.AllowDBNull = false;

                    // The card column is not put into _arlKey, and no PrimaryKey is assigned to
                    // this table.
                    _dtblDriverTimeSpanRecord.Columns.Add(_objColumn);
                }
                catch (Exception _objException)
                {
                    Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "CreateDrivingTimeRangeTable", "TISSpeedGraph");
                }
                finally
                {
                    _objColumn = null;
                }

                // column creation for the drivingfrom column in the table
                try
                {
                    _objColumn = new DataColumn(COLUMN_DRIVER_DRIVING_FROM, typeof(System.DateTime));
                    _objColumn.AllowDBNull = true;
                    _dtblDriverTimeSpanRecord.Columns.Add(_objColumn);
                }
                catch (Exception _objException)
                {
                    Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "CreateDrivingTimeRangeTable", "TISSpeedGraph");
                }
                finally
                {
                    _objColumn = null;
                }

                // column creation for the drivingto column in the table
                try
                {
                    _objColumn = new DataColumn(COLUMN_DRIVER_DRIVING_TO, typeof(System.DateTime));
                    _objColumn.AllowDBNull = true;
                    _dtblDriverTimeSpanRecord.Columns.Add(_objColumn);
                }
                catch (Exception _objException)
                {
                    Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "CreateDrivingTimeRangeTable", "TISSpeedGraph");
                }
                finally
                {
                    _objColumn = null;
                }

                // column creation for the rangebreak column in the table
                try
                {
                    // IsRangeBreak false marks the span still being extended for its card; every
                    // Select in PopulateSpeedChartTable looks only for rows where it is false.
                    _objColumn = new DataColumn(COLUMN_RANGE_BREAK, typeof(System.Boolean));
                    _objColumn.AllowDBNull = true;
                    _dtblDriverTimeSpanRecord.Columns.Add(_objColumn);
                }
                catch (Exception _objException)
                {
                    Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "CreateDrivingTimeRangeTable", "TISSpeedGraph");
                }
                finally
                {
                    _objColumn = null;
                }
            }
            catch (Exception _objException)
            {
                Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "CreateDrivingTimeRangeTable", "TISSpeedGraph");
            }
            finally
            {
                _arlKey = null;
            }
        }

        /// <summary>
        /// event hadler for the tvwSpeedGraph, load the resoucre respective to the 
        /// driver groups and time selected.
        /// </summary>
        /// <param name="sender">control sender</param>
        /// <param name="e">event argument</param>
        private void tvwSpeedGraph_NodeMouseClick(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // This runs on AfterSelect, so SelectedNode is already the new node; any node below
            // the root enables export, including the placeholder shown when no data exists.
            if (tvwSpeedGraph.SelectedNode.Level > 0)
            {
                cmd_GenerateCSV.Enabled = true;
            }
            else
            {
                cmd_GenerateCSV.Enabled = false;
            }

            // showing the user to wait until the list of driving group is
            // displayed into the tree view
            //
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // The cursor set to wait above is restored in the finally whether or not loading the
            // chart succeeds.
            try
            {
                // heavy and hard work is in this function this should be initiated very first
                TreeNode rootNode = e.Node;

                // Level 0 is the root, level 1 a date and level 2 a driver card; only the root
                // just expands without touching the chart.
                if (rootNode.Level == 0)
                {
                    rootNode.Expand();
                }                
                else if (rootNode.Level == 1)
                {
                    // Date node: load every card for that day, then draw one series per child
                    // driver node; the table step also sets the two speed fields that the chart
                    // step reads.
                    this.PopulateSpeedChartTable(Convert.ToDateTime(rootNode.Name));
                    this.PopulateSpeedChartControl(rootNode.Nodes, rootNode.Name);
                }
                else
                {
                    TreeNode pNode = rootNode.Parent;
                    // Driver node: the day is parsed from the parent's display text and only this
                    // card's rows are loaded; the parent's Name is passed on only for the legend
                    // title.
                    this.PopulateSpeedChartTable(Convert.ToDateTime(pNode.Text), rootNode);
                    this.PopulateSpeedChartControl(_dtblSpeedChart, _dtblDriverTimeSpanRecord, rootNode, pNode.Name);
                    pNode = null;
                }
                
            }
            catch (Exception _objException)
            {
                Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "OnSelectedIndexChanged", "TISSpeedGraph");
            }
            finally
            {
                // revert back to the default cursor formate
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// method to populate all the corresponding values in the table
        /// </summary>
        /// <param name="l_dtCurrentDate"></param>
        private void PopulateSpeedChartTable(DateTime l_dtCurrentDate)
        {
            // Rebuilds the chart table with one row per recorded second of the day, and the span
            // table with runs of consecutive seconds per card. Rows from ExtractSpeedDataForDate
            // hold the card in column 0, seconds since midnight in column 1 and the speed in
            // column 2.
            bool blnDriveChanged = true;
            int intCounter = 0;
            DataTable dtblDriverSpeedInfo = null;
            DataRow _dtCRow = null;
            string strDriverCardNo = null;
            DataRow _sDRow = null;

            try
            {
                DateTime dtZero;                
                DataRow sRow;
                DataRow[] _dtRows;
                DataRow _dtRow;

                // Both tables are cleared first, so they always hold only the most recently
                // selected day.
                _dtblSpeedChart.Clear();
                
                _dtblDriverTimeSpanRecord.Clear();
                // Midnight of the selected day; each timestamp below is this value plus the row's
                // seconds, for example 3725 seconds gives 01:02:05.
                dtZero = new DateTime(l_dtCurrentDate.Year, l_dtCurrentDate.Month, l_dtCurrentDate.Day, 0, 0, 0, 0);

                dtblDriverSpeedInfo = _objExtractUtility.ExtractSpeedDataForDate(l_dtCurrentDate);

                // Both speed fields are shared with PopulateSpeedChartControl and must be set
                // before it runs.
                _dAuthorisedSpeed = _objExtractUtility.AuthorisedSpeed();
                _dMaximumSpeed = System.Convert.ToDouble(dtblDriverSpeedInfo.Compute("Max(speed)", "1=1"));
                // Sorted by time only, not by card; when cards alternate during the day, each
                // switch counts as a driver change below.
                DataRow[] objDataRow = dtblDriverSpeedInfo.Select("1=1", "time ASC");
                for (int iLoop = 0; iLoop < objDataRow.Length; iLoop++)
                {
                    sRow = objDataRow[iLoop];

                    _dtCRow = _dtblSpeedChart.NewRow();
                    
                    // blnDriveChanged is true for the first row and whenever this row's card
                    // differs from the previous row's card.
                    if (strDriverCardNo != sRow[0].ToString())
                    {
                        blnDriveChanged = true;                        
                        strDriverCardNo = sRow[0].ToString();
                    }
                    else
                    {
                        blnDriveChanged = false;
                    }
                    // inserting the values of the respective time and speed to
                    // individual graph record in the table

                    _dtCRow[COLUMN_DRIVER_CARD_NO] = strDriverCardNo;
                    _dtCRow[COLUMN_DRIVING_TIMESTAMP] = dtZero.AddSeconds(System.Convert.ToDouble(sRow[1]));
                    // Convert.ToInt16 throws for a speed outside the Int16 range; that happens
                    // outside the inner try, so it ends the whole loop in the outer catch and
                    // skips both AcceptChanges calls.
                    _dtCRow[COLUMN_DRIVER_SPEED] = System.Convert.ToInt16(sRow[2]);
                    // intCounter now equals the 1-based position of this row, so the test
                    // intCounter <= Count - 1 below is false only for the last row.
                    intCounter++;

                    try
                    {
                        // gather only the first record as the date has been submitted in 
                        // latest first order
                        if (blnDriveChanged)
                        {
                            // _sDRow is the span row last touched for the previous card; closing
                            // it keeps that card's next appearance from extending the old span
                            // across the other card's time.
                            if (_sDRow != null)
                            {
                                _sDRow[COLUMN_RANGE_BREAK] = true;
                            }

                            // step 1
                            _dtRows = _dtblDriverTimeSpanRecord.Select(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat("DriverCardNo='", strDriverCardNo), "'"), " And "), COLUMN_RANGE_BREAK), "= False")));

                            // if there is no row existing for the current driver creating a new row
                            // else the same row will be updated with the ending driving date
                            if (_dtRows.Length == 0)
                            {
                                // No open span for this card yet, so one opens that starts and
                                // ends at this second.
                                _dtRow = _dtblDriverTimeSpanRecord.NewRow();
                                _dtRow[COLUMN_RANGE_BREAK] = false;
                                _dtRow[COLUMN_DRIVER_CARD_NO] = strDriverCardNo;
                                _dtRow[COLUMN_DRIVER_DRIVING_FROM] = dtZero.AddSeconds(System.Convert.ToDouble(sRow[1]));
                                _dtRow[COLUMN_DRIVER_DRIVING_TO] = dtZero.AddSeconds(System.Convert.ToDouble(sRow[1]));
                                _dtblDriverTimeSpanRecord.Rows.Add(_dtRow);
                            }
                            else
                            {
                                // An open span already exists for this card: it is closed at this
                                // second, so the card's next row starts a fresh span.
                                _dtRows[0][COLUMN_RANGE_BREAK] = true;
                                _dtRows[0][COLUMN_DRIVER_DRIVING_TO] = dtZero.AddSeconds(System.Convert.ToDouble(sRow[1]));
                            }

                            
                        }
                        else
                        {
                            // Trace for card A alone with seconds 100, 101, 102, 200, 201: 100
                            // opens 100-100; 101 sees 102 and extends to 101; 102 finds no 103 and
                            // closes at 102; 200 sees 201, finds nothing open and opens 200-200;
                            // 201 is last and extends to 201.
                            if (intCounter <= dtblDriverSpeedInfo.Rows.Count - 1)
                            {
                                // Looks for a row of any card at the next second of the day; the
                                // value in column 1 must be an int for the cast to succeed.
                                DataRow[] zRows = dtblDriverSpeedInfo.Select(string.Concat(string.Concat(string.Concat(string.Concat("time", "="), System.Convert.ToString((int)sRow[1] + 1)), "")));
                                if (zRows.Length == 0)
                                {
                                    // No row follows at the next second, so the open span takes
                                    // this second as its end, is closed, and is remembered in
                                    // _sDRow.
                                    _dtRows = _dtblDriverTimeSpanRecord.Select(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat("DriverCardNo='", strDriverCardNo), "'"), " And "), COLUMN_RANGE_BREAK), "= False")));
                                    if (_dtRows.Length > 0)
                                    {
                                        _sDRow = _dtRows[0];
                                        _dtRows[0][COLUMN_RANGE_BREAK] = true;
                                        _dtRows[0][COLUMN_DRIVER_DRIVING_TO] = dtZero.AddSeconds(System.Convert.ToDouble(sRow[1]));
                                    }
                                }
                                else
                                {
                                    // previous date
                                    _dtRows = _dtblDriverTimeSpanRecord.Select(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat("DriverCardNo='", strDriverCardNo), "'"), " And "), "IsRangeBreak= False"))));
                                    // The previous span was closed by a gap, so this second opens
                                    // a new span for the card.
                                    if (_dtRows.Length == 0)
                                    {
                                        _dtRow = _dtblDriverTimeSpanRecord.NewRow();
                                        _dtRow[COLUMN_RANGE_BREAK] = false;
                                        _dtRow[COLUMN_DRIVER_CARD_NO] = strDriverCardNo;
                                        _dtRow[COLUMN_DRIVER_DRIVING_FROM] = dtZero.AddSeconds(System.Convert.ToDouble(sRow[1]));
                                        _dtRow[COLUMN_DRIVER_DRIVING_TO] = dtZero.AddSeconds(System.Convert.ToDouble(sRow[1]));
                                        _dtblDriverTimeSpanRecord.Rows.Add(_dtRow);
                                    }
                                    else
                                    {
                                        // Otherwise the open span grows to this second and stays
                                        // open.
                                        _sDRow = _dtRows[0];
                                        _dtRows[0][COLUMN_RANGE_BREAK] = false;
                                        _dtRows[0][COLUMN_DRIVER_DRIVING_TO] = dtZero.AddSeconds(System.Convert.ToDouble(sRow[1]));
                                    }
                                }
                            }
                            else
                            {
                                // last date
                                _dtRows = _dtblDriverTimeSpanRecord.Select(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat("DriverCardNo='", strDriverCardNo), "'"), " And "), "IsRangeBreak= False"))));
                                // Last row of the day: the open span, if any, takes this second as
                                // its end and is left open.
                                if (_dtRows.Length > 0)
                                {
                                    _sDRow = _dtRows[0];
                                    _dtRows[0][COLUMN_RANGE_BREAK] = false;
                                    _dtRows[0][COLUMN_DRIVER_DRIVING_TO] = dtZero.AddSeconds(System.Convert.ToDouble(sRow[1]));
                                }
                            }
                        }
                    }
                    catch (Exception _objException)
                    {
                        Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "PopulateSpeedChartTable", "TISSpeedGraph");
                    }
                    try
                    {
                        // The span bookkeeping above has already run for a repeated second; only
                        // the chart row itself is dropped by the card and timestamp key.
                        _dtblSpeedChart.Rows.Add(_dtCRow);
                    }
                    catch (ConstraintException)
                    {
                        // throws exception when the record already exists
                        // nothing to do, as we has been capturing the count of records
                        // in the recordset for israngebreak condition
                    }
                    finally
                    { 
                    }
                }

                // accept changes for final commits over the table
                _dtblSpeedChart.AcceptChanges();
                _dtblDriverTimeSpanRecord.AcceptChanges();
            }
            catch (Exception _objException)
            {
                Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "PopulateTreeControl", "TISSpeedGraph");
            }
            finally
            {
            }
        }

        /// <summary>
        /// method to populate all the corresponding values in the table
        /// </summary>
        /// <param name="l_dtCurrentDate"></param>
        private void PopulateSpeedChartTable(DateTime l_dtCurrentDate, TreeNode l_objCurrentNode)
        {
            // Same span logic as the date overload, but for one card. Rows from
            // ExtractSpeedDataForDateAndCard hold the seconds in column 0 and the speed in column
            // 1, and every row takes the card number from the node's Name, so only the first row
            // counts as a driver change.
            bool blnDriveChanged = true;
            int intCounter = 0;
            DataTable dtblDriverSpeedInfo = null;
            DataRow _dtCRow = null;
            string strDriverCardNo = null;
            DataRow _sDRow = null;

            try
            {
                DateTime dtZero;
                DataRow sRow;
                DataRow[] _dtRows;
                DataRow _dtRow;

                _dtblSpeedChart.Clear();

                dtZero = new DateTime(l_dtCurrentDate.Year, l_dtCurrentDate.Month, l_dtCurrentDate.Day, 0, 0, 0, 0);

                _dtblDriverTimeSpanRecord.Clear();

                // The node's Name holds the card number that PopulateTreeControl stored for this
                // driver node.
                dtblDriverSpeedInfo = _objExtractUtility.ExtractSpeedDataForDateAndCard(l_dtCurrentDate, l_objCurrentNode.Name);

                _dAuthorisedSpeed = _objExtractUtility.AuthorisedSpeed();
                _dMaximumSpeed = System.Convert.ToDouble(dtblDriverSpeedInfo.Compute("Max(speed)", "1=1"));
                DataRow[] objDataRow = dtblDriverSpeedInfo.Select("1=1", "time ASC");
                for (int iLoop = 0; iLoop < objDataRow.Length; iLoop++)
                {
                    sRow = objDataRow[iLoop];

                    _dtCRow = _dtblSpeedChart.NewRow();
                    
                    // True only on the first row, because strDriverCardNo starts as null and
                    // afterwards always equals the node's Name.
                    if (strDriverCardNo != l_objCurrentNode.Name)
                    {
                        blnDriveChanged = true;
                        strDriverCardNo = l_objCurrentNode.Name;
                    }
                    else
                    {
                        blnDriveChanged = false;
                    }
                    // inserting the values of the respective time and speed to
                    // individual graph record in the table
                        _dtCRow[COLUMN_DRIVER_CARD_NO] = strDriverCardNo;
                        _dtCRow[COLUMN_DRIVING_TIMESTAMP] = dtZero.AddSeconds(System.Convert.ToDouble(sRow[0]));
                        _dtCRow[COLUMN_DRIVER_SPEED] = System.Convert.ToInt16(sRow[1]);

                        intCounter++;

                    try
                    {
                        // gather only the first record as the date has been submitted in 
                        // latest first order
                        if (blnDriveChanged)
                        {
                            if (_sDRow != null)
                            {
                                _sDRow[COLUMN_RANGE_BREAK] = true;
                            }

                            // step 1
                            _dtRows = _dtblDriverTimeSpanRecord.Select(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat("DriverCardNo='", strDriverCardNo), "'"), " And "), COLUMN_RANGE_BREAK), "= False")));

                            // if there is no row existing for the current driver creating a new row
                            // else the same row will be updated with the ending driving date
                            if (_dtRows.Length == 0)
                            {
                                _dtRow = _dtblDriverTimeSpanRecord.NewRow();
                                _dtRow[COLUMN_RANGE_BREAK] = false;
                                _dtRow[COLUMN_DRIVER_CARD_NO] = strDriverCardNo;
                                _dtRow[COLUMN_DRIVER_DRIVING_FROM] = dtZero.AddSeconds(System.Convert.ToDouble(sRow[0]));
                                _dtRow[COLUMN_DRIVER_DRIVING_TO] = dtZero.AddSeconds(System.Convert.ToDouble(sRow[0]));
                                _dtblDriverTimeSpanRecord.Rows.Add(_dtRow);
                            }
                            else
                            {
                                _dtRows[0][COLUMN_RANGE_BREAK] = true;
                                _dtRows[0][COLUMN_DRIVER_DRIVING_TO] = dtZero.AddSeconds(System.Convert.ToDouble(sRow[0]));
                            }

                            
                        }
                        else
                        {
                            if (intCounter <= dtblDriverSpeedInfo.Rows.Count - 1)
                            {
                                // The next-second lookup searches only this card's rows, since the
                                // extract holds nothing else.
                                DataRow[] zRows = dtblDriverSpeedInfo.Select(string.Concat(string.Concat(string.Concat(string.Concat("time", "="), System.Convert.ToString((int)sRow[0] + 1)), "")));
                                if (zRows.Length == 0)
                                {
                                    _dtRows = _dtblDriverTimeSpanRecord.Select(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat("DriverCardNo='", strDriverCardNo), "'"), " And "), COLUMN_RANGE_BREAK), "= False")));
                                    if (_dtRows.Length > 0)
                                    {
                                        _sDRow = _dtRows[0];
                                        _dtRows[0][COLUMN_RANGE_BREAK] = true;
                                        _dtRows[0][COLUMN_DRIVER_DRIVING_TO] = dtZero.AddSeconds(System.Convert.ToDouble(sRow[0]));
                                    }
                                }
                                else
                                {
                                    // previous date
                                    _dtRows = _dtblDriverTimeSpanRecord.Select(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat("DriverCardNo='", strDriverCardNo), "'"), " And "), "IsRangeBreak= False"))));
                                    if (_dtRows.Length == 0)
                                    {
                                        _dtRow = _dtblDriverTimeSpanRecord.NewRow();
                                        _dtRow[COLUMN_RANGE_BREAK] = false;
                                        _dtRow[COLUMN_DRIVER_CARD_NO] = strDriverCardNo;
                                        _dtRow[COLUMN_DRIVER_DRIVING_FROM] = dtZero.AddSeconds(System.Convert.ToDouble(sRow[0]));
                                        _dtRow[COLUMN_DRIVER_DRIVING_TO] = dtZero.AddSeconds(System.Convert.ToDouble(sRow[0]));
                                        _dtblDriverTimeSpanRecord.Rows.Add(_dtRow);
                                    }
                                    else
                                    {
                                        _sDRow = _dtRows[0];
                                        _dtRows[0][COLUMN_RANGE_BREAK] = false;
                                        _dtRows[0][COLUMN_DRIVER_DRIVING_TO] = dtZero.AddSeconds(System.Convert.ToDouble(sRow[0]));
                                    }
                                }
                            }
                            else
                            {
                                // last date
                                _dtRows = _dtblDriverTimeSpanRecord.Select(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat("DriverCardNo='", strDriverCardNo), "'"), " And "), "IsRangeBreak= False"))));
                                if (_dtRows.Length > 0)
                                {
                                    _sDRow = _dtRows[0];
                                    _dtRows[0][COLUMN_RANGE_BREAK] = false;
                                    _dtRows[0][COLUMN_DRIVER_DRIVING_TO] = dtZero.AddSeconds(System.Convert.ToDouble(sRow[0]));
                                }
                            }
                        }
                    }
                    catch (Exception _objException)
                    {
                        Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "PopulateTreeControl", "TISSpeedGraph");
                    }
                    try
                    {
                        // As in the date overload, a repeated second is dropped here after the
                        // span bookkeeping has already used it.
                        _dtblSpeedChart.Rows.Add(_dtCRow);
                    }
                    catch (ConstraintException)
                    {
                        // throws exception when the record already exists
                        // nothing to do, as we has been capturing the count of records
                        // in the recordset for israngebreak condition
                    }
                    finally
                    {
                    }
                }

                // accept changes for final commits over the table
                _dtblSpeedChart.AcceptChanges();
                _dtblDriverTimeSpanRecord.AcceptChanges();
            }
            catch (Exception _objException)
            {
                Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "PopulateTreeControl", "TISSpeedGraph");
            }
            finally
            {
            }
        }

        /// <summary>
        /// method to bind a control with the driver group information and
        /// form the legends respectively
        /// </summary>
        /// <param name="_colNode">collecton of the driver cards in a driving selection</param>
        private void PopulateSpeedChartControl(TreeNodeCollection _colNode, string _sDate)
        {
            // Draws one line series per driver node under the selected date from the chart and
            // span tables filled by PopulateSpeedChartTable; each series is named by node text and
            // bound to rows filtered by the node's card number.
            DataRow[] dtRow;
            // Set once the first unknown-driver series has received its legend tooltip;
            // unknown-driver series handled after that are kept out of the legend.
            bool blnNullValue = false;

            try
            {
                // clears the old data already available in the control
                crtSpeedChart.Series.Clear();

                // resetting all the channel settings of the speed control
                crtSpeedChart.ChartAreas["Default"].AxisX.View.Size = Double.NaN;
                // NaN clears any zoomed or scrolled X axis view, so a newly selected date starts
                // fully zoomed out.
                crtSpeedChart.ChartAreas["Default"].AxisX.View.Position = Double.NaN;

                foreach (TreeNode driverNode in _colNode)
                {
                    try
                    {
                        // binding the speed information record to the control
                        //
                        Dundas.Charting.WinControl.Series series;
                        // A failure while building one driver's series is caught inside the loop,
                        // so the remaining drivers are still drawn.
                        series = crtSpeedChart.Series.Add(driverNode.Text);
                        series.Type = Dundas.Charting.WinControl.SeriesChartType.Line;

                        // Compared with the text FormatDriverDisplayName returns when both names
                        // and the card number are blank; such series are drawn black.
                        if (driverNode.Text == ResourceHandler.GetValue("TISSPEEDGRAPH.txtUnknownDriverAndCard", Globals.GetInstance().Culture))
                        {
                            series.Color = Color.Black;

                            if (!blnNullValue)
                            {
                                series.ShowInLegend = true;
                            }
                            else
                            {
                                series.ShowInLegend = false;
                            }                            
                        }
                        else
                        {
                            series.ShowInLegend = true;
                        }                        

                        // Empty points are transparent, so stretches without data show as breaks
                        // in the line instead of joined segments.
                        series.EmptyPointStyle.Color = Color.Transparent;

                        // tool tip to capture all the events
                        series.ToolTip = ResourceHandler.GetValue("TISSPEEDGRAPH.txtTime", Globals.GetInstance().Culture) + "=#VALX{HH:mm:ss}\n" + ResourceHandler.GetValue("TISSPEEDGRAPH.txtSpeed", Globals.GetInstance().Culture) + "=#VAL " + ResourceHandler.GetValue("TISSPEEDGRAPH.txtKM_hr", Globals.GetInstance().Culture);
                        series.BorderWidth = 2;                        

                        // Time X values make the axis use the HH:mm:ss label format set in
                        // InitializeComponent.
                        series.XValueType = Dundas.Charting.WinControl.ChartValueTypes.Time;
                       
                        // The card number is quoted in the filter; a card without chart rows gives
                        // an empty array and an empty series.
                        dtRow = _dtblSpeedChart.Select("DriverCardNo='" + driverNode.Name + "'");
                        
                        series.Points.DataBindXY(dtRow, COLUMN_DRIVING_TIMESTAMP, dtRow, COLUMN_DRIVER_SPEED);
                        // displays the intervals with the empty point out in the graph, which states noinformation
                        crtSpeedChart.DataManipulator.InsertEmptyPoints(1, Dundas.Charting.WinControl.IntervalType.Minutes, 1, Dundas.Charting.WinControl.IntervalType.Minutes, series);
                        // The Y axis top is the larger of the authorised and maximum speeds plus
                        // 5: authorised 80 with maximum 72 gives 85, with maximum 96 gives 101.
                        // The strip line always sits at the authorised speed with that value as
                        // its title.
                        if (_dAuthorisedSpeed > _dMaximumSpeed)
                        {
                            crtSpeedChart.ChartAreas["Default"].AxisY.Maximum = _dAuthorisedSpeed + CONTROL_AXISY_OFFSET;
                            crtSpeedChart.ChartAreas["Default"].AxisY.StripLines[0].IntervalOffset = _dAuthorisedSpeed;
                            crtSpeedChart.ChartAreas["Default"].AxisY.StripLines[0].Title =
                                _dAuthorisedSpeed.ToString() + " " + ResourceHandler.GetValue("TISSPEEDGRAPH.txtKM_hr", Globals.GetInstance().Culture);
                        }
                        else if (_dAuthorisedSpeed <= _dMaximumSpeed)
                        {
                            crtSpeedChart.ChartAreas["Default"].AxisY.Maximum = _dMaximumSpeed + CONTROL_AXISY_OFFSET;
                            crtSpeedChart.ChartAreas["Default"].AxisY.StripLines[0].IntervalOffset = _dAuthorisedSpeed;
                            crtSpeedChart.ChartAreas["Default"].AxisY.StripLines[0].Title =
                                _dAuthorisedSpeed.ToString() + " " + ResourceHandler.GetValue("TISSPEEDGRAPH.txtKM_hr", Globals.GetInstance().Culture);
                        }

                        // getting all the driving records of a driver for the current date
                        DataRow[] drRecordRow = _dtblDriverTimeSpanRecord.Select("DriverCardNo='" + driverNode.Name + "'");
                        // further proceeds if any record found of the current driver
                        //

                        try
                        {
                            // Spans are joined as from-to pairs in the X label format: odd entries
                            // end with a comma, even entries with a line break, so three spans
                            // read 08:00:00-08:30:00,09:00:00-09:10:00, a new line, then
                            // 10:00:00-10:05:00 after the trailing comma is trimmed.
                            int _iCounter = 1;
                            string _sHolder = null;
                            foreach (DataRow _dtTSRow in drRecordRow)
                            {
                                // Both casts need the column set, which every span row receives
                                // when it is created.
                                DateTime _dtStart = (DateTime)_dtTSRow[COLUMN_DRIVER_DRIVING_FROM];
                                DateTime _dtEnd = (DateTime)_dtTSRow[COLUMN_DRIVER_DRIVING_TO];

                                // two drivin dates come in a row then the result should be separated by a comma
                                if (_iCounter < 2)
                                {
                                    _iCounter++;
                                    _sHolder = _sHolder + _dtStart.ToString(crtSpeedChart.ChartAreas[0].AxisX.LabelStyle.Format) + "-" + _dtEnd.ToString(crtSpeedChart.ChartAreas[0].AxisX.LabelStyle.Format) + ",";
                                }
                                else if (_iCounter == 2)
                                {
                                    // two drivin dates comes in a row, breaking it into new line
                                    _iCounter = 1;
                                    _sHolder = _sHolder + _dtStart.ToString(crtSpeedChart.ChartAreas[0].AxisX.LabelStyle.Format) + "-" + _dtEnd.ToString(crtSpeedChart.ChartAreas[0].AxisX.LabelStyle.Format) + "\n";
                                }
                            }                            

                            // only for an unknown driver the legends should be highlighted only one time in 
                            // the legend box, but considering all the unknown driver time spans for tool tip
                            if (driverNode.Text == ResourceHandler.GetValue("TISSPEEDGRAPH.txtUnknownDriverAndCard", Globals.GetInstance().Culture))
                            {
                                if (!blnNullValue)
                                {
                                    blnNullValue = true;
                                    series.LegendToolTip = _sHolder.TrimEnd(',');
                                }
                                else
                                {
                                    // so the legend tool tip are not binded 
                                    // for other unknown drivers
                                }
                            }
                            else
                            {
                                // With no span rows for the card, _sHolder is still null and
                                // TrimEnd throws; the inner catch logs it and the series keeps no
                                // legend tooltip.
                                series.LegendToolTip = _sHolder.TrimEnd(',');
                            }
                        }
                        catch (Exception _objException)
                        {
                            Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "PopulateSpeedChartControl", "TISSpeedGraph");
                        }
                        finally
                        {
                        }
                    }
                    catch (ArgumentException _objException)
                    {
                        Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "PopulateSpeedChartControl", "TISSpeedGraph");
                    }
                    catch (Exception _objException)
                    {
                        Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "PopulateSpeedChartControl", "TISSpeedGraph");
                    }
                    finally
                    {
                        dtRow = null;
                    }
                }



                // The legend title parses the date node's Name under the current culture and shows
                // it in the shared display format after the vehicle registration.
                DateTime _dtRefer = Convert.ToDateTime(_sDate);
                crtSpeedChart.Legends["Default"].Title = ResourceHandler.GetValue("TISSPEEDGRAPH.txtVehicle", Globals.GetInstance().Culture) + _objExtractUtility.GetVRN() + "\n" +
                    ResourceHandler.GetValue("TISSPEEDGRAPH.txtDate", Globals.GetInstance().Culture) + Siemens.QUARIREX.Fleet.DORLEVAN.Common.CommonFunctions.DateToString( _dtRefer);
            }
            catch (Exception _objException)
            {
                Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "PopulateSpeedChartControl", "TISSpeedGraph");
            }
            finally
            {
            }
        }

        /// <summary>
        /// method to bind a control with the selected driver information and
        /// form the legends respectively
        /// </summary>
        /// <param name="l_objNode">driver card node of the driving selection</param>
        private void PopulateSpeedChartControl(DataTable l_dtblSpeedChart, DataTable l_dtblDriverTimeSpanRecord, 
            TreeNode l_objNode, string _sDate)
        {
            // Draws a single series for one driver node; the points come from the _dtblSpeedChart
            // field and the spans from the table passed in, which the caller sets to the span
            // field, so both are the tables PopulateSpeedChartTable just filled.
            DataRow[] dtRow;
            // Stays false for the whole call, so an unknown driver's series is always shown in the
            // legend here.
            bool blnNullValue = false;

            try
            {
                // clears the old data already available in the control
                crtSpeedChart.Series.Clear();

                // resetting all the channel settings of the speed control
                crtSpeedChart.ChartAreas["Default"].AxisX.View.Size = Double.NaN;
                crtSpeedChart.ChartAreas["Default"].AxisX.View.Position = Double.NaN;
                    try
                    {
                        // binding the speed information record to the control
                        //
                        Dundas.Charting.WinControl.Series series;
                        series = crtSpeedChart.Series.Add(l_objNode.Text);
                        series.Type = Dundas.Charting.WinControl.SeriesChartType.Line;

                        if (l_objNode.Text == ResourceHandler.GetValue("TISSPEEDGRAPH.txtUnknownDriverAndCard", Globals.GetInstance().Culture))
                        {
                            series.Color = Color.Black;

                            if (!blnNullValue)
                            {
                                series.ShowInLegend = true;
                            }
                            else
                            {
                                series.ShowInLegend = false;
                            }
                        }
                        else
                        {
                            series.ShowInLegend = true;
                        }

                        series.EmptyPointStyle.Color = Color.Transparent;

                        // tool tip to capture all the events
                        series.ToolTip = ResourceHandler.GetValue("TISSPEEDGRAPH.txtTime", Globals.GetInstance().Culture) + "=#VALX{HH:mm:ss}\n" + ResourceHandler.GetValue("TISSPEEDGRAPH.txtSpeed", Globals.GetInstance().Culture) + "=#VAL " + ResourceHandler.GetValue("TISSPEEDGRAPH.txtKM_hr", Globals.GetInstance().Culture);
                        series.BorderWidth = 2;

                        series.XValueType = Dundas.Charting.WinControl.ChartValueTypes.Time;

                            dtRow = _dtblSpeedChart.Select("DriverCardNo='" + l_objNode.Name + "'");
                        series.Points.DataBindXY(dtRow, COLUMN_DRIVING_TIMESTAMP, dtRow, COLUMN_DRIVER_SPEED);
                        // displays the intervals with the empty point out in the graph, which states noinformation
                            crtSpeedChart.DataManipulator.InsertEmptyPoints(1, Dundas.Charting.WinControl.IntervalType.Minutes, 1, Dundas.Charting.WinControl.IntervalType.Minutes, series);
                        // _sDate is the parent date node's Name; here the legend title is set
                        // before the axis limits, while the date overload sets it after the loop.
                        DateTime _dtRefer = Convert.ToDateTime(_sDate);
                        crtSpeedChart.Legends["Default"].Title = ResourceHandler.GetValue("TISSPEEDGRAPH.txtVehicle", Globals.GetInstance().Culture) + _objExtractUtility.GetVRN() + "\n" + ResourceHandler.GetValue("TISSPEEDGRAPH.txtDate", Globals.GetInstance().Culture) + Siemens.QUARIREX.Fleet.DORLEVAN.Common.CommonFunctions.DateToString(_dtRefer);
                        // Same axis rule as the date overload: the larger of authorised and
                        // maximum speed plus CONTROL_AXISY_OFFSET, with the strip line at the
                        // authorised speed.
                        if (_dAuthorisedSpeed > _dMaximumSpeed)
                        {
                            crtSpeedChart.ChartAreas["Default"].AxisY.Maximum = _dAuthorisedSpeed + CONTROL_AXISY_OFFSET;
                            crtSpeedChart.ChartAreas["Default"].AxisY.StripLines[0].IntervalOffset = _dAuthorisedSpeed;
                            crtSpeedChart.ChartAreas["Default"].AxisY.StripLines[0].Title =
                                _dAuthorisedSpeed.ToString() + " " + ResourceHandler.GetValue("TISSPEEDGRAPH.txtKM_hr", Globals.GetInstance().Culture);
                        }
                        else if (_dAuthorisedSpeed <= _dMaximumSpeed)
                        {
                            crtSpeedChart.ChartAreas["Default"].AxisY.Maximum = _dMaximumSpeed + CONTROL_AXISY_OFFSET;
                            crtSpeedChart.ChartAreas["Default"].AxisY.StripLines[0].IntervalOffset = _dAuthorisedSpeed;
                            crtSpeedChart.ChartAreas["Default"].AxisY.StripLines[0].Title =
                                _dAuthorisedSpeed.ToString() + " " + ResourceHandler.GetValue("TISSPEEDGRAPH.txtKM_hr", Globals.GetInstance().Culture);
                        }

                        // getting all the driving records of a driver for the current date
                            DataRow[] drRecordRow = l_dtblDriverTimeSpanRecord.Select("DriverCardNo='" + l_objNode.Name + "'");
                        // further proceeds if any record found of the current driver
                        //

                        try
                        {
                            int _iCounter = 1;
                            string _sHolder = null;
                            foreach (DataRow _dtTSRow in drRecordRow)
                            {
                                DateTime _dtStart = (DateTime)_dtTSRow[COLUMN_DRIVER_DRIVING_FROM];
                                DateTime _dtEnd = (DateTime)_dtTSRow[COLUMN_DRIVER_DRIVING_TO];

                                // two drivin dates come in a row then the result should be separated by a comma
                                if (_iCounter < 2)
                                {
                                    _iCounter++;
                                    _sHolder = _sHolder + _dtStart.ToString(crtSpeedChart.ChartAreas[0].AxisX.LabelStyle.Format) + "-" + _dtEnd.ToString(crtSpeedChart.ChartAreas[0].AxisX.LabelStyle.Format) + ",";
                                }
                                else if (_iCounter == 2)
                                {
                                    // two drivin dates comes in a row, breaking it into new line
                                    _iCounter = 1;
                                    _sHolder = _sHolder + _dtStart.ToString(crtSpeedChart.ChartAreas[0].AxisX.LabelStyle.Format) + "-" + _dtEnd.ToString(crtSpeedChart.ChartAreas[0].AxisX.LabelStyle.Format) + "\n";
                                }
                            }
                            
                            // only for an unknown driver the legends should be highlighted only one time in 
                            // the legend box, but considering all the unknown driver time spans for tool tip
                            if (l_objNode.Text == ResourceHandler.GetValue("TISSPEEDGRAPH.txtUnknownDriverAndCard", Globals.GetInstance().Culture))
                            {
                                if (!blnNullValue)
                                {
                                    blnNullValue = true;
                                    series.LegendToolTip = _sHolder.TrimEnd(',');
                                }
                                else
                                {
                                    // so the legend tool tip are not binded 
                                    // for other unknown drivers
                                }
                            }
                            else
                            {
                                // A null _sHolder throws here as in the date overload and is
                                // logged by the inner catch.
                                series.LegendToolTip = _sHolder.TrimEnd(',');
                            }
                        }
                        catch (Exception _objException)
                        {
                            Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "PopulateSpeedChartControl", "TISSpeedGraph");
                        }
                        finally
                        {
                        }
                    }
                    catch (ArgumentException _objException)
                    {
                        Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "PopulateSpeedChartControl", "TISSpeedGraph");
                    }
                    catch (Exception _objException)
                    {
                        Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "PopulateSpeedChartControl", "TISSpeedGraph");
                    }
                    finally
                    {
                        dtRow = null;
                    }
                
            }
            catch (Exception _objException)
            {
                Logger.GetInstance().Log(_objException.Message.ToString().Replace("'", "''"), "PopulateSpeedChartControl", "TISSpeedGraph");
            }
            finally
            {
            }
        }

        /// <summary>
        /// Paint handler for the chart area named Default: when either Y axis bound is set, it
        /// draws a one-pixel red vertical line at fixed pixel x 390 from y 68 to 374, a position
        /// that does not follow chart size or zoom.
        /// </summary>
        protected void OnPrePaint(object sender, Dundas.Charting.WinControl.ChartPaintEventArgs e)
        {
            try
            {

                Dundas.Charting.WinControl.ChartArea cArea = (Dundas.Charting.WinControl.ChartArea)sender;

                PointF[] _aPoint = { new PointF(), new PointF() };

                if (cArea.Name == "Default")
                {
                    // Equals, unlike ==, returns true for NaN compared with NaN, so this test is
                    // true when at least one of the two bounds holds a number.
                    if (!cArea.AxisY.Minimum.Equals(Double.NaN) || !cArea.AxisY.Maximum.Equals(Double.NaN))
                    {
                        Graphics gfx = e.ChartGraphics.Graphics;

                        Pen pen = new Pen(Color.Red, 1);

                        _aPoint[0].X = 390;
                        _aPoint[0].Y = 68;
                        _aPoint[1].X = 390;
                        _aPoint[1].Y = 374;


                        gfx.DrawLine(pen, _aPoint[0], _aPoint[1]);

                    }
                }
            }
            catch
            {
            }
        }


        #endregion IMPLEMENTATION

        private void cmd_print_Click(object sender, EventArgs e)
        {
            try
            {
                // Passing true shows the print dialog before printing; any printing failure is
                // only logged.
                crtSpeedChart.Printing.Print(true);
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log(ex.Message.ToString().Replace("'", "''"), "cmd_print_Click", "TISSpeedGraph");
            }
        }

        /// <summary>
        /// Replaces each of the nine characters Windows forbids in file names with an underscore,
        /// so "a/b:c?.csv" becomes "a_b_c_.csv". Replace changes every occurrence at once and keeps
        /// the length, so the index loop stays in range.
        /// </summary>
        protected string ValidateFileName(string strFileName)
        {
            char[] invalidFileCharacters = { '/', '\\', ':', '*', '?', '\"', '<', '>', '|' };

            for (int i = 0; i < strFileName.Length; i++)
            {
                for (int j = 0; j < invalidFileCharacters.Length; j++)
                {
                    if (strFileName[i] == invalidFileCharacters[j])
                    {
                        strFileName = strFileName.Replace(invalidFileCharacters[j], '_');
                    }
                }
            }
            return strFileName;
        }

        /// <summary>
        /// Exports the selected date or driver: it rebuilds the chart table for that selection,
        /// asks for a file, writes the vehicle header, then one line per recorded second with
        /// vehicle, driver, date, time, speed in km/h and m/s and three derived columns.
        /// </summary>
        private void cmd_GenerateCSV_Click(object sender, EventArgs e)
        {
            // A setting of Tab becomes a tab character; the field keeps the new value, so this
            // mapping only takes effect on the first click.
            switch (strField)
            {
                case "Tab":
                    strField = "\t";
                    break;
            }

            string strSFileName = "";
            StreamWriter srOutput = null;
            string strDefaultFileName = "";
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();

            // The button is enabled only for nodes below the root, so this is a date node at level
            // 1 or a driver node at level 2.
            TreeNode dndDriver = tvwSpeedGraph.SelectedNode;

            // if date is selected
            if (dndDriver.Level == 1)
            {
                // A date export is named date_SpeedData_registration.csv, with the date parsed
                // from the node's display text and written as yyyyMMdd.
                strDefaultFileName = Convert.ToDateTime(dndDriver.Text).ToString("yyyyMMdd")
                                       + "_SpeedData_" + _objExtractUtility.GetVRN() + ".csv";
            }
            else // if driver is selected
            {
                // The driver part of the name is the display text up to its last "(", which drops
                // the card number in brackets. If the text has no "(", the whole text is used.
                int iBracket = dndDriver.Text.LastIndexOf("(");
                // Example: the text "L, F(C12)" gives "L, F" as the driver part of the file name.
                string DriverName = iBracket >= 0 ? dndDriver.Text.Substring(0, iBracket) : dndDriver.Text;

                // to get the date of the driving
                TreeNode dNode = dndDriver.Parent;

                strDefaultFileName = Convert.ToDateTime(dNode.Text).ToString("yyyyMMdd")
                                       + "_SpeedData_" + _objExtractUtility.GetVRN() + "_" + DriverName + ".csv";
            }
            // Characters not allowed in file names, for example from the registration or the
            // driver name, become underscores.
            strSFileName = ValidateFileName(strDefaultFileName);
            string strDefaultPath = System.Convert.ToString(Globals.GetInstance().Settings["DirArchiveReport"]);
            // When the archive setting is DBNull or empty, an Export folder under a path read from
            // the local machine registry is used instead.
            if ((Globals.GetInstance().Settings["DirArchiveReport"] == DBNull.Value) || (strDefaultPath == ""))
            {
                string value = Siemens.QUARIREX.Fleet.DORLEVAN.Common.RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
                strDefaultPath = value + '\\' + "Export";
            }


            saveFileDialog1.InitialDirectory = strDefaultPath;
            // Filter index 1 is txt and index 2 is csv; index 1 is preselected, so the configured
            // separator stays unless csv is picked.
            saveFileDialog1.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.FileName = strSFileName;
            saveFileDialog1.RestoreDirectory = true;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                int FilterIndex = saveFileDialog1.FilterIndex;

                // Picking the csv filter switches the separator to a comma, and the field keeps
                // the comma for later exports from this form.
                if (FilterIndex == 2)
                {
                    strField = ",";
                }
                try
                {
                    // vStart holds the previous second's speed in m/s, diffVelocity the mean of
                    // the previous and current m/s speeds, and diffMps the running total of those
                    // means; all three restart after each gap.
                    double diffMps, diffVelocity, vStart;
                    DateTime timeStampS;
                    diffMps = 0.0; diffVelocity = 0.0; vStart = 0.0;
                    // Only a starting value; it is compared only after the first row of a driver
                    // has replaced it.
                    timeStampS = System.DateTime.Now;

                    // The chosen file is overwritten rather than appended, and written as UTF-8.
                    srOutput = new StreamWriter(saveFileDialog1.FileName, false, Encoding.UTF8);
                    BOReports objReports = new BOReports();

                    // The header lines come from the report object and use the same separator as
                    // the data lines.
                    objReports.WriteCSVHeadersVehicle(strField, "SpeedProtocol", "S", ref srOutput);

                    // Written in place of an empty last name on every data line.
                    string UnknownDriverName = (ResourceHandler.GetValue("TISSPEEDGRAPH.txtUnknownDriver", Globals.GetInstance().Culture));


                    if (dndDriver.Level == 1)
                    {
                        // Rebuilds the chart table for the whole day from the node's Name, the
                        // same text PopulateTreeControl stored.
                        this.PopulateSpeedChartTable(Convert.ToDateTime(dndDriver.Name));
                        int OuterLoop = 0;

                        // The shared driver table is emptied and refilled per driver, so Rows[0]
                        // below is always the driver being written; after the export it holds only
                        // the last driver.
                        this._dtblDriver.Rows.Clear();

                        DataRow[] objDataRow;
						DateTime timeStamp;
                        foreach (TreeNode driverNode in dndDriver.Nodes)
                        {
                            // Rows for one card, written in the order Select returns them.
                            objDataRow = this._dtblSpeedChart.Select("DriverCardNo='" + driverNode.Name + "'");

                            this._dtblDriver.Clear();
                            this.PopulateDriverInformationTable(driverNode.Name);

                            int InnerLoop = 0;

                            foreach (DataRow _dtRow in objDataRow)
                            {
                                // The stored DateTime is turned into text and parsed back under
                                // the current culture.
                                timeStamp = System.DateTime.Parse(_dtRow[COLUMN_DRIVING_TIMESTAMP].ToString());
                                if (InnerLoop != 0)
                                {
                                    // a gap in the recorded seconds starts a new block
                                    DateTime timeDifference = timeStamp.Subtract(timeStampS.TimeOfDay);
                                    // Subtracting the previous time of day leaves the gap as a
                                    // time of day: 10:00:05 after 10:00:04 gives 1 second and
                                    // stays in the block, while 10:00:10 gives 6 seconds and
                                    // writes a blank line first.
                                    if (timeDifference.TimeOfDay.TotalSeconds != 1 && timeDifference.TimeOfDay.TotalSeconds != 0)
                                    {
                                        srOutput.WriteLine();
                                        
                                        vStart = 0.0;
                                        diffMps = 0.0;
                                        diffVelocity = 0.0;
                                    }
                                }

                                timeStampS = timeStamp;

                                // Each line starts with the registration and vehicle code, then
                                // the driver's last name, first name, reference and card number.
                                srOutput.Write(this._objExtractUtility.GetVRN() + strField);
                                srOutput.Write(this._objExtractUtility.GetVehicleCode() + strField);

                                if (this._dtblDriver.Rows[0][COLUMN_DRIVER_LNAME].ToString() == "")
                                    srOutput.Write(UnknownDriverName + strField);
                                else
                                    srOutput.Write(this._dtblDriver.Rows[0][COLUMN_DRIVER_LNAME].ToString() + strField);

                                srOutput.Write(this._dtblDriver.Rows[0][COLUMN_DRIVER_FNAME].ToString() + strField);
                                srOutput.Write(this._dtblDriver.Rows[0][COLUMN_DRIVER_REFFERANCE_NO].ToString() + strField);
                                srOutput.Write(this._dtblDriver.Rows[0][COLUMN_DRIVER_CARD_NO].ToString() + strField);

                                srOutput.Write(CommonFunctions.DateToString(timeStamp) + strField);
                                srOutput.Write(timeStamp.ToLongTimeString() + strField);

                                // Speed Content
                                // VELOCITY
                                double vEnd;
                                vEnd = Double.Parse(_dtRow[COLUMN_DRIVER_SPEED].ToString());
                                // For KM/h unit
                                if (strField == ",")
                                {
                                    // With a comma separator, a decimal comma from the current
                                    // culture becomes a dot so the number stays one field, for
                                    // example 13,88889 becomes 13.88889.
                                    srOutput.Write(Convert.ToString(vEnd).Replace(",", ".") + strField);
                                }
                                else
                                {
                                    srOutput.Write(Convert.ToString(vEnd) + strField);
                                }
                                // For m/s unit 
                                vEnd = Math.Round((((vEnd * 5) / 18)), 5);
                                // vEnd now holds m/s: km/h times 5 divided by 18, rounded to five
                                // places, so 50 km/h gives 13.88889 and 90 km/h gives 25.
                                if (strField == ",")
                                {
                                    srOutput.Write(Convert.ToString(vEnd).Replace(",", ".") + strField);
                                }
                                else
                                {
                                    srOutput.Write(Convert.ToString(vEnd) + strField);
                                }

                                // ACCELERATION and DISTANCE Content
                                if ((InnerLoop != 0) || (OuterLoop != 0))
                                {

                                    // Only the export's very first row skips the three derived
                                    // columns; the first row of every later driver writes them as
                                    // zeros because all four values are reset here.
                                    if (InnerLoop == 0)
                                    {
                                        vStart = 0.0;
                                        vEnd = 0.0;
                                        diffMps = 0.0;
                                        diffVelocity = 0.0;
                                    }
                                    // ACCELERATION
                                    diffVelocity = Math.Round((vEnd + vStart) / 2, 5);
                                    // The three derived columns are the mean of the previous and
                                    // current m/s speeds, the running total of those means, and
                                    // the change since the previous second; 10 then 12 m/s give
                                    // 11, previous total plus 11, and 2.
                                    if (strField == ",")
                                    {
                                        srOutput.Write(Convert.ToString(diffVelocity).Replace(",", ".") + strField);
                                        srOutput.Write(Convert.ToString(diffVelocity + diffMps).Replace(",", ".") + strField);

                                        srOutput.Write(Convert.ToString(vEnd - vStart).Replace(",", ".") + strField);
                                    }
                                    else
                                    {
                                        srOutput.Write(Convert.ToString(diffVelocity) + strField);
                                        srOutput.Write(Convert.ToString(diffVelocity + diffMps) + strField);

                                        srOutput.Write(Convert.ToString(vEnd - vStart) + strField);
                                    }
                                    
                                    // Fetching end speed
                                    vEnd = Double.Parse(_dtRow[COLUMN_DRIVER_SPEED].ToString());
                                    // For m/s unit 
                                    vEnd = Math.Round((((vEnd * 5) / 18)), 5);
                                }
                                // Store previous speed record
                                vStart = vEnd;
                                // The running total carries into the next row; a gap or a new
                                // driver resets it.
                                diffMps = diffVelocity + diffMps;
                                srOutput.WriteLine();
                                InnerLoop++;
                            }
                            // An extra blank line separates each driver's rows from the next
                            // driver's rows.
                            srOutput.WriteLine();
                            OuterLoop++;
                        }
                    }
                    else
                    {
                        TreeNode _dtDriverDate = dndDriver.Parent;

                        DataRow[] objDataRow;

                        _dtDriverDate = dndDriver.Parent;

                        // Driver node: the day is parsed from the parent date node's display text
                        // and only this card's rows are loaded.
                        this.PopulateSpeedChartTable(Convert.ToDateTime(_dtDriverDate.Text), dndDriver);

                        objDataRow = this._dtblSpeedChart.Select("DriverCardNo='" + dndDriver.Name + "'");

                        this._dtblDriver.Clear();
                        // Rows[0] below is this driver; if no driver row could be added, reading
                        // Rows[0] throws and the export ends in the catch.
                        this.PopulateDriverInformationTable(dndDriver.Name);

                        int InnerLoop = 0;

                        foreach (DataRow _dtRow in objDataRow)
                        {
                            DateTime timeStamp = System.DateTime.Parse(_dtRow[COLUMN_DRIVING_TIMESTAMP].ToString());

                            if (InnerLoop != 0)
                            {
                                // a gap in the recorded seconds starts a new block
                                DateTime timeDifference = timeStamp.Subtract(timeStampS.TimeOfDay);
                                if (timeDifference.TimeOfDay.TotalSeconds != 1 && timeDifference.TimeOfDay.TotalSeconds != 0)
                                {
                                    srOutput.WriteLine();

                                    vStart = 0.0;
                                    diffMps = 0.0;
                                    diffVelocity = 0.0;
                                }
                            }

                            timeStampS = timeStamp;

                            srOutput.Write(this._objExtractUtility.GetVRN() + strField);
                            srOutput.Write(this._objExtractUtility.GetVehicleCode() + strField);

                            if (this._dtblDriver.Rows[0][COLUMN_DRIVER_LNAME].ToString() == "")
                                srOutput.Write(UnknownDriverName + strField);
                            else
                                srOutput.Write(this._dtblDriver.Rows[0][COLUMN_DRIVER_LNAME].ToString() + strField);

                            srOutput.Write(this._dtblDriver.Rows[0][COLUMN_DRIVER_FNAME].ToString() + strField);
                            srOutput.Write(this._dtblDriver.Rows[0][COLUMN_DRIVER_REFFERANCE_NO].ToString() + strField);
                            srOutput.Write(this._dtblDriver.Rows[0][COLUMN_DRIVER_CARD_NO].ToString() + strField);

                            srOutput.Write(CommonFunctions.DateToString(timeStamp) + strField);
                            srOutput.Write(timeStamp.ToLongTimeString() + strField);

                            // Speed Content
                            double vEnd = Double.Parse(_dtRow[COLUMN_DRIVER_SPEED].ToString());
                            // Here the km/h and m/s values always have commas turned into dots,
                            // whatever separator is in use.
                            srOutput.Write(vEnd.ToString().Replace(",", ".") + strField);

                            // VELOCITY
                            vEnd = Math.Round((((vEnd * 5) / 18)), 5);
                            srOutput.Write(vEnd.ToString().Replace(",", ".") + strField);

                            // ACCELERATION and DISTANCE Content
                            if (InnerLoop != 0)
                            {
                                // ACCELERATION
                                diffVelocity = Math.Round((vEnd + vStart) / 2, 4);
                                // The driver export skips the derived columns on its first row and
                                // rounds the mean to four places instead of five.
                                if (strField == ",")
                                {
                                    srOutput.Write(Convert.ToString(diffVelocity).Replace(",", ".") + strField);
                                    srOutput.Write(Convert.ToString(diffVelocity + diffMps).Replace(",", ".") + strField);
                                    srOutput.Write(Convert.ToString(vEnd - vStart).Replace(",", ".") + strField);
                                }
                                else
                                {
                                    srOutput.Write(Convert.ToString(diffVelocity) + strField);
                                    srOutput.Write(Convert.ToString(diffVelocity + diffMps) + strField);
                                    srOutput.Write(Convert.ToString(vEnd - vStart) + strField);
                                }
                            }
                            vStart = vEnd;
                            diffMps = diffVelocity + diffMps;
                            srOutput.WriteLine();

                            InnerLoop++;
                        }
                        srOutput.WriteLine();
                    }

                    srOutput.Close();
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    // The success message is shown only after the writer has been closed and the
                    // cursor restored.
                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("DriverReport.CSVSuccessful", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception oException)
                {

                    // Every exception while writing shows the same resource message used for a
                    // file in use; the exception text goes only to the log.
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    if (srOutput != null)
                    {
                        srOutput.Close();
                    }
                    Logger.GetInstance().Log("Error: " + oException.Message, "cmd_GenerateCSV_Click", "UISpeedGraph");
                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                finally
                {
                    // Close runs again after the success or error path; closing a StreamWriter
                    // that is already closed has no further effect.
                    if (srOutput != null)
                    {
                        srOutput.Close();
                    }
                }
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only when called from Dispose(); the
            // base Form disposes the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Dundas.Charting.WinControl.ChartArea chartArea1 = new Dundas.Charting.WinControl.ChartArea();
            Dundas.Charting.WinControl.StripLine stripLine1 = new Dundas.Charting.WinControl.StripLine();
            Dundas.Charting.WinControl.StripLine stripLine2 = new Dundas.Charting.WinControl.StripLine();
            Dundas.Charting.WinControl.Legend legend1 = new Dundas.Charting.WinControl.Legend();
            Dundas.Charting.WinControl.Title title1 = new Dundas.Charting.WinControl.Title();
            this.tvwSpeedGraph = new System.Windows.Forms.TreeView();
            this.crtSpeedChart = new Dundas.Charting.WinControl.Chart();
            this.cmd_print = new System.Windows.Forms.Button();
            this.cmd_GenerateCSV = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.crtSpeedChart)).BeginInit();
            this.SuspendLayout();
            // 
            // tvwSpeedGraph
            // 
            this.tvwSpeedGraph.Location = new System.Drawing.Point(1, 1);
            this.tvwSpeedGraph.Name = "tvwSpeedGraph";
            this.tvwSpeedGraph.Size = new System.Drawing.Size(255, 583);
            this.tvwSpeedGraph.TabIndex = 0;
            this.tvwSpeedGraph.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvwSpeedGraph_NodeMouseClick);
            // 
            // crtSpeedChart
            // 
            this.crtSpeedChart.AlwaysRecreateHotregions = true;
            this.crtSpeedChart.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(223)))), ((int)(((byte)(240)))));
            this.crtSpeedChart.BackGradientType = Dundas.Charting.WinControl.GradientType.TopBottom;
            this.crtSpeedChart.BorderLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(59)))), ((int)(((byte)(105)))));
            this.crtSpeedChart.BorderLineStyle = Dundas.Charting.WinControl.ChartDashStyle.Solid;
            this.crtSpeedChart.BorderLineWidth = 2;
            chartArea1.Area3DStyle.Clustered = true;
            chartArea1.Area3DStyle.Perspective = 10;
            chartArea1.Area3DStyle.RightAngleAxes = false;
            chartArea1.Area3DStyle.WallWidth = 0;
            chartArea1.Area3DStyle.XAngle = 15;
            chartArea1.Area3DStyle.YAngle = 10;
            chartArea1.AxisX.Arrows = Dundas.Charting.WinControl.ArrowsType.Triangle;
            chartArea1.AxisX.LabelsAutoFit = false;
            chartArea1.AxisX.LabelsAutoFitMinFontSize = 5;
            chartArea1.AxisX.LabelStyle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chartArea1.AxisX.LabelStyle.Format = "HH:mm:ss";
            chartArea1.AxisX.LabelStyle.Interval = 0;
            chartArea1.AxisX.LabelStyle.IntervalOffset = 0;
            chartArea1.AxisX.LabelStyle.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartArea1.AxisX.LabelStyle.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartArea1.AxisX.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            chartArea1.AxisX.MajorGrid.Interval = 0;
            chartArea1.AxisX.MajorGrid.IntervalOffset = 0;
            chartArea1.AxisX.MajorGrid.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartArea1.AxisX.MajorGrid.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartArea1.AxisX.MajorGrid.LineColor = System.Drawing.Color.Gainsboro;
            chartArea1.AxisX.MajorTickMark.Interval = 0;
            chartArea1.AxisX.MajorTickMark.IntervalOffset = 0;
            chartArea1.AxisX.MajorTickMark.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartArea1.AxisX.MajorTickMark.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartArea1.AxisX.MinorGrid.Disabled = false;
            chartArea1.AxisX.MinorGrid.LineColor = System.Drawing.Color.DarkGray;
            chartArea1.AxisX.MinorGrid.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dot;
            chartArea1.AxisX.ScrollBar.BackColor = System.Drawing.Color.WhiteSmoke;
            chartArea1.AxisX.ScrollBar.ButtonColor = System.Drawing.Color.LightGray;
            chartArea1.AxisX.ScrollBar.LineColor = System.Drawing.Color.Black;
            chartArea1.AxisX.StartFromZero = false;
            chartArea1.AxisX.StripLines.Add(stripLine1);
            chartArea1.AxisX.Title = "Time (HH:MM:SS)";
            chartArea1.AxisX.TitleAlignment = System.Drawing.StringAlignment.Near;
            chartArea1.AxisX.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chartArea1.AxisX2.LabelStyle.Interval = 0;
            chartArea1.AxisX2.LabelStyle.IntervalOffset = 0;
            chartArea1.AxisX2.LabelStyle.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartArea1.AxisX2.LabelStyle.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartArea1.AxisX2.MajorGrid.Interval = 0;
            chartArea1.AxisX2.MajorGrid.IntervalOffset = 0;
            chartArea1.AxisX2.MajorGrid.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartArea1.AxisX2.MajorGrid.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartArea1.AxisX2.MajorTickMark.Interval = 0;
            chartArea1.AxisX2.MajorTickMark.IntervalOffset = 0;
            chartArea1.AxisX2.MajorTickMark.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartArea1.AxisX2.MajorTickMark.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartArea1.AxisX2.MinorGrid.Disabled = false;
            chartArea1.AxisX2.StartFromZero = false;
            chartArea1.AxisY.Arrows = Dundas.Charting.WinControl.ArrowsType.Triangle;
            chartArea1.AxisY.LabelsAutoFit = false;
            chartArea1.AxisY.LabelStyle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chartArea1.AxisY.LabelStyle.Interval = 0;
            chartArea1.AxisY.LabelStyle.IntervalOffset = 0;
            chartArea1.AxisY.LabelStyle.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartArea1.AxisY.LabelStyle.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartArea1.AxisY.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            chartArea1.AxisY.MajorGrid.Interval = 0;
            chartArea1.AxisY.MajorGrid.IntervalOffset = 0;
            chartArea1.AxisY.MajorGrid.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartArea1.AxisY.MajorGrid.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            chartArea1.AxisY.MajorTickMark.Interval = 0;
            chartArea1.AxisY.MajorTickMark.IntervalOffset = 0;
            chartArea1.AxisY.MajorTickMark.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartArea1.AxisY.MajorTickMark.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartArea1.AxisY.Maximum = 110;
            stripLine2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(64)))), ((int)(((byte)(10)))));
            stripLine2.IntervalOffset = 50;
            stripLine2.Title = "50 km/hr";
            stripLine2.TitleAlignment = System.Drawing.StringAlignment.Near;
            stripLine2.TitleFont = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            stripLine2.TitleLineAlignment = System.Drawing.StringAlignment.Far;
            chartArea1.AxisY.StripLines.Add(stripLine2);
            chartArea1.AxisY.Title = "Speed (km/hr)";
            chartArea1.AxisY.TitleAlignment = System.Drawing.StringAlignment.Near;
            chartArea1.AxisY.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chartArea1.AxisY2.LabelStyle.Interval = 0;
            chartArea1.AxisY2.LabelStyle.IntervalOffset = 0;
            chartArea1.AxisY2.LabelStyle.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartArea1.AxisY2.LabelStyle.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartArea1.AxisY2.MajorGrid.Interval = 0;
            chartArea1.AxisY2.MajorGrid.IntervalOffset = 0;
            chartArea1.AxisY2.MajorGrid.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartArea1.AxisY2.MajorGrid.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartArea1.AxisY2.MajorTickMark.Interval = 0;
            chartArea1.AxisY2.MajorTickMark.IntervalOffset = 0;
            chartArea1.AxisY2.MajorTickMark.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartArea1.AxisY2.MajorTickMark.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Auto;
            chartArea1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(165)))), ((int)(((byte)(191)))), ((int)(((byte)(228)))));
            chartArea1.BackGradientEndColor = System.Drawing.Color.Transparent;
            chartArea1.BackGradientType = Dundas.Charting.WinControl.GradientType.TopBottom;
            chartArea1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            chartArea1.CursorX.IntervalOffsetType = Dundas.Charting.WinControl.DateTimeIntervalType.Milliseconds;
            chartArea1.CursorX.IntervalType = Dundas.Charting.WinControl.DateTimeIntervalType.Seconds;
            chartArea1.CursorX.UserEnabled = true;
            chartArea1.CursorX.UserSelection = true;
            chartArea1.Name = "Default";
            chartArea1.ShadowColor = System.Drawing.Color.Transparent;
            this.crtSpeedChart.ChartAreas.Add(chartArea1);
            legend1.AutoFitText = false;
            legend1.BackColor = System.Drawing.Color.Transparent;
            legend1.BackGradientEndColor = System.Drawing.Color.Transparent;
            legend1.BorderWidth = 4;
            legend1.Docking = Dundas.Charting.WinControl.LegendDocking.Bottom;
            legend1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            legend1.LegendStyle = Dundas.Charting.WinControl.LegendStyle.Column;
            legend1.Name = "Default";
            legend1.TableStyle = Dundas.Charting.WinControl.LegendTableStyle.Wide;
            legend1.TextWrapThreshold = 150;
            legend1.TitleAlignment = System.Drawing.StringAlignment.Near;
            legend1.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.crtSpeedChart.Legends.Add(legend1);
            this.crtSpeedChart.Location = new System.Drawing.Point(262, 44);
            this.crtSpeedChart.Name = "crtSpeedChart";
            this.crtSpeedChart.Size = new System.Drawing.Size(708, 540);
            this.crtSpeedChart.TabIndex = 1;
            this.crtSpeedChart.Text = "chart1";
            title1.BackColor = System.Drawing.Color.Transparent;
            title1.Color = System.Drawing.Color.MidnightBlue;
            title1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            title1.Name = "Title1";
            title1.Text = ".";
            this.crtSpeedChart.Titles.Add(title1);
            // 
            // cmd_print
            // 
            this.cmd_print.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.cmd_print.Location = new System.Drawing.Point(262, 1);
            this.cmd_print.Name = "cmd_print";
            this.cmd_print.Size = new System.Drawing.Size(118, 37);
            this.cmd_print.TabIndex = 2;
            this.cmd_print.Text = "Print";
            this.cmd_print.UseVisualStyleBackColor = false;
            this.cmd_print.Click += new System.EventHandler(this.cmd_print_Click);
            // 
            // cmd_GenerateCSV
            // 
            this.cmd_GenerateCSV.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.cmd_GenerateCSV.Enabled = false;
            this.cmd_GenerateCSV.Location = new System.Drawing.Point(398, 1);
            this.cmd_GenerateCSV.Name = "cmd_GenerateCSV";
            this.cmd_GenerateCSV.Size = new System.Drawing.Size(118, 37);
            this.cmd_GenerateCSV.TabIndex = 3;
            this.cmd_GenerateCSV.Text = "Generate CSV";
            this.cmd_GenerateCSV.UseVisualStyleBackColor = false;
            this.cmd_GenerateCSV.Click += new System.EventHandler(this.cmd_GenerateCSV_Click);
            // 
            // UISpeedGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(972, 593);
            this.Controls.Add(this.cmd_GenerateCSV);
            this.Controls.Add(this.cmd_print);
            this.Controls.Add(this.crtSpeedChart);
            this.Controls.Add(this.tvwSpeedGraph);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(980, 620);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(980, 620);
            this.Name = "UISpeedGraph";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "SPEED GRAPH";
            this.Load += new System.EventHandler(this.UISpeedGraph_Load);
            ((System.ComponentModel.ISupportInitialize)(this.crtSpeedChart)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    } // end of public class UISpeedGraph
}
