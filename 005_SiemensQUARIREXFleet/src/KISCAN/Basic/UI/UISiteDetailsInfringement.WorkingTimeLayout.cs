/*
 * Rearranges the working-time part of a Windows Forms screen for one of five option strings: "0",
 * "1", "2", "3" or "-1". DrawUI first calls DetachLostFocusHandlers to take the LostFocus handlers
 * off the six time boxes. Each branch then sets which labels and boxes are visible, along with
 * their positions, tab order, maximum lengths, default texts, fonts and colours, and reattaches
 * the handlers. Label texts come from ResourceHandler for the culture held by the Globals
 * singleton, which also supplies the "Content" font name, size and colour. Branch "2" also reads a
 * night-worker count from m_NightWorkerBO, and any other value, null included, matches no case and
 * leaves the form as it was.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UISiteDetailsInfringement.
	/// </summary>
	public partial class UISiteDetailsInfringement : System.Windows.Forms.Form
	{
        /// <summary>
        /// Removes the time boxes' LostFocus handlers, so each DrawUI branch attaches one of each.
        /// </summary>
        private void DetachLostFocusHandlers()
        {
            // A delegate is removed by matching its target and method, so a freshly built
            // EventHandler takes off one earlier attachment of the same handler. If none is
            // attached, the removal does nothing. Without this step every DrawUI call would add
            // one more copy, and one LostFocus would run the handler once per earlier call: after
            // three calls it would fire three times.
            txtstarttimeHGV.LostFocus -= new EventHandler(txtstarttimeHGV_LostFocus);
            txtFinishtimeHGV.LostFocus -= new EventHandler(txtFinishtimeHGV_LostFocus);
            txtstarttime.LostFocus -= new EventHandler(txtstarttime_LostFocus);
            txtFinishtime.LostFocus -= new EventHandler(txtFinishtime_LostFocus);
            txtMaxhours.LostFocus -= new EventHandler(txtMaxhours_LostFocus);
            // txtMinWorkingTime only gets a handler in branch "2". After a switch to any other
            // option, this removal leaves it with none while it is hidden.
            txtMinWorkingTime.LostFocus -= new EventHandler(txtMinWorkingTime_LostFocus);
        }

        /// <summary>
        /// creates the working time textboxes depending on the working time selected
        /// </summary>
        /// <param name="WorkingValue">It holds the working time that will be selected in the combo box</param>

        public void DrawUI(string WorkingValue)
        {
            // Only branch "2" reads this, to hold the count from m_NightWorkerBO. In every other
            // branch it stays 0 and is never used.
            int TotalNightWorkers = 0;
            // Matching is exact and case sensitive on the whole string. A value such as " 0", "4"
            // or null falls through, because there is no default case. Then no handler is
            // detached, no control moves and the previous layout stays on screen.
            switch (WorkingValue)
            {
                // Basic layout: the four optional rows (minimum working time, night-worker total,
                // holiday allocation, threshold) are hidden. The header and the goods, passenger
                // and maximum hours rows are shown, at y 95, 123, 151 and 179, 28 pixels apart
                // below the header.
                case "0":
                    // Detaching must come before the attachments further down in the branch. Moved
                    // after them, it would strip the handlers just added and leave the time boxes
                    // with no LostFocus handling at all.
                    DetachLostFocusHandlers();
                    // Each branch sets the visibility of every optional row, because the controls
                    // keep whatever state the previous DrawUI call left. Coming from "2", for
                    // example, the minimum working time row would otherwise still be showing here.
                    lblMinWorkingTime.Visible= false;
                    lblTotalNightWorkers.Visible= false;
                    lblHolidayAllocation.Visible= false;
                    lblThreshold.Visible= false;

                    txtMinWorkingTime.Visible=false;
                    txtTotalNightWorkers.Visible= false;                    
                    txtHolidayAllocation.Visible= false;
                    txtThreshold.Visible= false;


                    // DrawUI only shows or hides lblrefPeriod, lblWeeks and m_numMaxLength and
                    // never moves them, so they keep their existing positions in every branch.
                    lblrefPeriod.Visible=true;
                    lblWeeks.Visible=true;
                    lblstartTime.Visible=true;
                    lblFinishTime.Visible=true;
                    lblgoods.Visible=true;
                    lblpassanger.Visible=true;
                    lblMaxhours.Visible=true;
                    m_numMaxLength.Visible=true;

                    txtMaxhours.Visible=true;
                    txtstarttimeHGV.Visible=true;
                    txtFinishtimeHGV.Visible=true;
                    txtstarttime.Visible=true;
                    txtFinishtime.Visible=true;
                    // Branches "0" and "-1" set this Value to 18 and the other three set it to 26.
                    // Because it is set on every call, whatever the user had entered in
                    // m_numMaxLength is overwritten when the option changes.
                    m_numMaxLength.Value = 18;

                    // Header row: the start and finish labels sit at x 200 and x 305, the same x
                    // as the start and finish boxes below, so each column of boxes lines up under
                    // its heading.
                    lblstartTime.Location = new System.Drawing.Point(200, 95);
                    lblstartTime.Name = "lblstartTime";
                    lblstartTime.Size = new System.Drawing.Size(90, 25);
                    // The text is looked up on each call with the culture Globals holds at that
                    // moment, so a culture changed between calls shows up the next time DrawUI
                    // runs.
                    lblstartTime.Text = ResourceHandler.GetValue("SiteDetails.lblstartTime", Globals.GetInstance().Culture);
                    lblstartTime.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    // The colour entry is unboxed straight to Color, so it must hold a Color
                    // value; any other type throws InvalidCastException.
                    lblstartTime.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];

                    // The finish heading is 92 wide against 90 for the start heading; both are 25
                    // high and share y 95.
                    lblFinishTime.Location = new System.Drawing.Point(305, 95);
                    lblFinishTime.Name = "lblFinishTime";
                    lblFinishTime.Size = new System.Drawing.Size(92, 25);
                    lblFinishTime.Text = ResourceHandler.GetValue("SiteDetails.lblFinishTime", Globals.GetInstance().Culture);
                    lblFinishTime.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblFinishTime.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];

                    // The goods row label starts the first data row, at y 123, one 28-pixel step
                    // below the header.
                    lblgoods.Location = new System.Drawing.Point(10, 123);
                    lblgoods.Name = "lblgoods";
                    lblgoods.Size = new System.Drawing.Size(80, 24);
                    lblgoods.Text = ResourceHandler.GetValue("SiteDetails.lblgoods", Globals.GetInstance().Culture);
                    lblgoods.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblgoods.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];

                    // The passenger row sits at y 151, 28 pixels below the goods row, keeping the
                    // same step as the rows above and below.
                    lblpassanger.Location = new System.Drawing.Point(10, 151);
                    lblpassanger.Name = "lblpassanger";
                    lblpassanger.Size = new System.Drawing.Size(120, 22);
                    lblpassanger.Text = ResourceHandler.GetValue("SiteDetails.lblpassanger", Globals.GetInstance().Culture);
                    lblpassanger.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblpassanger.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];

                    // Goods row boxes: start at x 200 and finish at x 305, each 50 by 22 pixels,
                    // level with the goods label at y 123.
                    txtstarttimeHGV.Location = new System.Drawing.Point(200, 123);
                    txtstarttimeHGV.Name = "txtstarttimeHGV";
                    txtstarttimeHGV.Size = new System.Drawing.Size(50, 22);
                    // Tab order in this branch runs 11 to 15 through goods start, goods finish,
                    // passenger start, passenger finish and maximum hours. Tab moves across a row
                    // before dropping to the next one.
                    txtstarttimeHGV.TabIndex = 11;
                    // MaxLength 5 is exactly the length of an "HH:MM" text such as "04:00". It
                    // limits only what the user types; text assigned from code is not cut to this
                    // length.
                    txtstarttimeHGV.MaxLength = 5;
                    txtstarttimeHGV.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtstarttimeHGV.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    // The default goods window in this branch is 00:00 to 04:00, four hours. The
                    // passenger row below gets 01:00 to 05:00, also four hours, and maximum hours
                    // starts at 10:00.
                    txtstarttimeHGV.Text = "00:00";
                    // The LostFocus handlers are attached each time this branch runs, after
                    // DetachLostFocusHandlers has removed those of an earlier call.
                    txtstarttimeHGV.LostFocus +=new EventHandler(txtstarttimeHGV_LostFocus);

                    // Goods finish box, TabIndex 12, right after goods start. Its default 04:00 is
                    // overwritten on every call, whatever the user typed.
                    txtFinishtimeHGV.Location = new System.Drawing.Point(305, 123);
                    txtFinishtimeHGV.Name = "txtFinishtimeHGV";
                    txtFinishtimeHGV.Size = new System.Drawing.Size(50, 22);
                    txtFinishtimeHGV.TabIndex = 12;
                    txtFinishtimeHGV.MaxLength = 5;
                    txtFinishtimeHGV.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtFinishtimeHGV.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    txtFinishtimeHGV.Text = "04:00";
                    txtFinishtimeHGV.LostFocus +=new EventHandler(txtFinishtimeHGV_LostFocus);


                    // Passenger start box at y 151, TabIndex 13. Here Text is set before Font and
                    // ForeColor, which makes no difference because those properties leave the text
                    // alone.
                    txtstarttime.Location = new System.Drawing.Point(200, 151);
                    txtstarttime.Name = "txtstarttime";
                    txtstarttime.Size = new System.Drawing.Size(50, 22);
                    txtstarttime.TabIndex = 13;
                    txtstarttime.MaxLength = 5;
                    txtstarttime.Text = "01:00";
                    txtstarttime.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtstarttime.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    txtstarttime.LostFocus +=new EventHandler(txtstarttime_LostFocus);


                    txtFinishtime.Location = new System.Drawing.Point(305, 151);
                    txtFinishtime.Name = "txtFinishtime";
                    txtFinishtime.Size = new System.Drawing.Size(50, 22);
                    txtFinishtime.TabIndex = 14;
                    txtFinishtime.MaxLength = 5;
                    txtFinishtime.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtFinishtime.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    txtFinishtime.Text = "05:00";
                    txtFinishtime.LostFocus +=new EventHandler(txtFinishtime_LostFocus);

                    // Maximum hours label at y 179, 150 by 35 pixels, wider and taller than the
                    // time-row labels.
                    lblMaxhours.Location = new System.Drawing.Point(10, 179);
                    lblMaxhours.Name = "lblMaxhours";
                    lblMaxhours.Size = new System.Drawing.Size(150, 35);
                    lblMaxhours.Text = ResourceHandler.GetValue("SiteDetails.lblMaxhours", Globals.GetInstance().Culture);
                    lblMaxhours.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblMaxhours.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];

                    // In this branch the maximum hours box sits under the start column at x 200.
                    // Branches "1" and "3" move it to x 305, under the finish column.
                    txtMaxhours.Location = new System.Drawing.Point(200, 179);
                    txtMaxhours.Name = "txtMaxhours";
                    txtMaxhours.Size = new System.Drawing.Size(50, 22);
                    txtMaxhours.TabIndex = 15;
                    txtMaxhours.MaxLength = 5;
                    txtMaxhours.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtMaxhours.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    txtMaxhours.Text = "10:00";
                    txtMaxhours.LostFocus +=new EventHandler(txtMaxhours_LostFocus);

                    break;




                // Holiday layout: the holiday allocation row is added on top at y 85 and a
                // threshold row at the bottom. This pushes the header and time rows down 27 pixels
                // from branch "0": header 95 to 122, goods 123 to 150, passenger 151 to 178,
                // maximum hours 179 to 206.
                case "1":
                    DetachLostFocusHandlers();
                    lblMinWorkingTime.Visible= false;
                    lblTotalNightWorkers.Visible= false;
                    // Holiday allocation and threshold are the optional rows this branch and "3"
                    // turn on. Minimum working time and the night-worker total stay hidden.
                    lblHolidayAllocation.Visible= true;
                    lblThreshold.Visible= true;

                    txtMinWorkingTime.Visible=false;
                    txtTotalNightWorkers.Visible= false;                    
                    txtHolidayAllocation.Visible= true ;
                    txtThreshold.Visible= true;


                    lblrefPeriod.Visible=true;
                    lblWeeks.Visible=true;
                    lblstartTime.Visible=true;
                    lblFinishTime.Visible=true;
                    lblgoods.Visible=true;
                    lblpassanger.Visible=true;
                    lblMaxhours.Visible=true;
                    m_numMaxLength.Visible=true;

                    txtMaxhours.Visible=true;
                    txtstarttimeHGV.Visible=true;
                    txtFinishtimeHGV.Visible=true;
                    txtstarttime.Visible=true;
                    txtFinishtime.Visible=true;

                    // This Value is 26, as in "2" and "3"; only "0" and "-1" use 18.
                    m_numMaxLength.Value = 26;

                    // The holiday allocation row at y 85 is the topmost row DrawUI places, above
                    // the header row at y 122.
                    lblHolidayAllocation.Location = new System.Drawing.Point(10, 85);
                    lblHolidayAllocation.Name = "lblHolidayAllocation";
                    lblHolidayAllocation.Size = new System.Drawing.Size(130, 24);
                    lblHolidayAllocation.Text = ResourceHandler.GetValue("SiteDetails.HolidayAllocation", Globals.GetInstance().Culture);
                    lblHolidayAllocation.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblHolidayAllocation.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];

                    // The holiday box takes TabIndex 11, so every later box in this branch is one
                    // higher than in branch "0", running 12 to 17 down to the threshold box.
                    txtHolidayAllocation.Location = new System.Drawing.Point(200, 85);
                    txtHolidayAllocation.Name = "txtHolidayAllocation";
                    txtHolidayAllocation.Size = new System.Drawing.Size(50, 22);
                    txtHolidayAllocation.TabIndex = 11;
                    // Only two characters can be typed, so the largest entry is "99". The default
                    // "0" is reset on every call.
                    txtHolidayAllocation.MaxLength = 2;
                    txtHolidayAllocation.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtHolidayAllocation.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    txtHolidayAllocation.Text = "0";


                    // The header moves from y 95 to y 122 to make room for the holiday row above
                    // it, keeping the same x columns 200 and 305.
                    lblstartTime.Location = new System.Drawing.Point(200, 122);
                    lblstartTime.Name = "lblstartTime";
                    lblstartTime.Size = new System.Drawing.Size(90, 25);
                    lblstartTime.Text = ResourceHandler.GetValue("SiteDetails.lblstartTime", Globals.GetInstance().Culture);
                    lblstartTime.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblstartTime.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];


                    lblFinishTime.Location = new System.Drawing.Point(305, 122);
                    lblFinishTime.Name = "lblFinishTime";
                    lblFinishTime.Size = new System.Drawing.Size(92, 25);
                    lblFinishTime.Text = ResourceHandler.GetValue("SiteDetails.lblFinishTime", Globals.GetInstance().Culture);
                    lblFinishTime.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblFinishTime.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];


                    lblgoods.Location = new System.Drawing.Point(10, 150);
                    lblgoods.Name = "lblgoods";
                    lblgoods.Size = new System.Drawing.Size(80, 24);
                    lblgoods.Text = ResourceHandler.GetValue("SiteDetails.lblgoods", Globals.GetInstance().Culture);
                    lblgoods.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblgoods.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];

                    // Goods start box at y 150, TabIndex 12, one step after the holiday box.
                    txtstarttimeHGV.Location = new System.Drawing.Point(200, 150);
                    txtstarttimeHGV.Name = "txtstarttimeHGV";
                    txtstarttimeHGV.Size = new System.Drawing.Size(50, 22);
                    txtstarttimeHGV.TabIndex = 12;
                    txtstarttimeHGV.MaxLength = 5;
                    txtstarttimeHGV.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtstarttimeHGV.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    txtstarttimeHGV.Text = "00:00";
                    txtstarttimeHGV.LostFocus +=new EventHandler(txtstarttimeHGV_LostFocus);


                    txtFinishtimeHGV.Location = new System.Drawing.Point(305, 150);
                    txtFinishtimeHGV.Name = "txtFinishtimeHGV";
                    txtFinishtimeHGV.Size = new System.Drawing.Size(50, 22);
                    txtFinishtimeHGV.TabIndex = 13;
                    txtFinishtimeHGV.MaxLength = 5;
                    txtFinishtimeHGV.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtFinishtimeHGV.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    // The goods window defaults to 00:00 to 07:00, seven hours. The passenger row
                    // below gets the same 00:00 to 07:00, unlike the four-hour defaults of branch
                    // "0".
                    txtFinishtimeHGV.Text = "07:00";
                    txtFinishtimeHGV.LostFocus +=new EventHandler(txtFinishtimeHGV_LostFocus);

                    // Placement is absolute, so setting the passenger label after the goods boxes
                    // has no effect on layout; it lands at y 178, 28 below goods.
                    lblpassanger.Location = new System.Drawing.Point(10, 178);
                    lblpassanger.Name = "lblpassanger";
                    lblpassanger.Size = new System.Drawing.Size(120, 22);
                    lblpassanger.Text = ResourceHandler.GetValue("SiteDetails.lblpassanger", Globals.GetInstance().Culture);
                    lblpassanger.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblpassanger.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];


                    // Passenger start box at y 178, TabIndex 14, default "00:00".
                    txtstarttime.Location = new System.Drawing.Point(200, 178);
                    txtstarttime.Name = "txtstarttime";
                    txtstarttime.Size = new System.Drawing.Size(50, 22);
                    txtstarttime.TabIndex = 14;
                    txtstarttime.MaxLength = 5;
                    txtstarttime.Text="00:00";
                    txtstarttime.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtstarttime.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    txtstarttime.LostFocus +=new EventHandler(txtstarttime_LostFocus);

                    txtFinishtime.Location = new System.Drawing.Point(305, 178);
                    txtFinishtime.Name = "txtFinishtime";
                    txtFinishtime.Size = new System.Drawing.Size(50, 22);
                    txtFinishtime.TabIndex = 15;
                    txtFinishtime.MaxLength = 5;
                    txtFinishtime.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtFinishtime.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    txtFinishtime.Text="07:00";
                    txtFinishtime.LostFocus +=new EventHandler(txtFinishtime_LostFocus);

                    lblMaxhours.Location = new System.Drawing.Point(10, 206);
                    lblMaxhours.Name = "lblMaxhours";
                    lblMaxhours.Size = new System.Drawing.Size(150, 35);
                    lblMaxhours.Text = ResourceHandler.GetValue("SiteDetails.lblMaxhours", Globals.GetInstance().Culture);
                    lblMaxhours.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblMaxhours.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];

                    // The maximum hours box moves to x 305, under the finish column, while its
                    // label stays at x 10. TabIndex 16 keeps it between passenger finish (15) and
                    // the threshold box (17).
                    txtMaxhours.Location = new System.Drawing.Point(305, 206);
                    txtMaxhours.Name = "txtMaxhours";
                    txtMaxhours.Size = new System.Drawing.Size(50, 22);
                    txtMaxhours.TabIndex = 16;
                    txtMaxhours.MaxLength = 5;
                    txtMaxhours.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtMaxhours.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    txtMaxhours.Text="10:00";
                    txtMaxhours.LostFocus +=new EventHandler(txtMaxhours_LostFocus);

                    // The threshold label is 220 wide at y 236, 30 pixels below the maximum hours
                    // row rather than the usual 28.
                    lblThreshold.Location = new System.Drawing.Point(10, 236);
                    lblThreshold.Name = "lblThreshold";
                    lblThreshold.Size = new System.Drawing.Size(220, 28);
                    lblThreshold.Text = ResourceHandler.GetValue("SiteDetails.Threshold", Globals.GetInstance().Culture);
                    lblThreshold.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblThreshold.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    
                    // The threshold box sits at y 234, two pixels above its label's top edge,
                    // under the finish column at x 305 like the maximum hours box.
                    txtThreshold.Location = new System.Drawing.Point(305, 234);
                    txtThreshold.Name = "txtThreshold";
                    txtThreshold.Size = new System.Drawing.Size(50, 22);
                    txtThreshold.TabIndex = 17;
                    txtThreshold.MaxLength = 5;
                    txtThreshold.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtThreshold.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    // The threshold shows 04:00 and is read-only, so it is filled from code only.
                    // No DrawUI branch sets ReadOnly back to false, so the box stays read-only
                    // after switching options.
                    txtThreshold.Text="04:00";
                    txtThreshold.ReadOnly=true;

                    break;



                // Night layout: the upper rows keep the branch "0" positions, and the minimum
                // working time and night-worker total rows appear below maximum hours, at y 207
                // and 235, 28 apart. Holiday allocation and threshold stay hidden.
                case "2":
                    DetachLostFocusHandlers();
                    lblMinWorkingTime.Visible= true;
                    lblTotalNightWorkers.Visible= true;
                    lblHolidayAllocation.Visible=false;
                    lblThreshold.Visible=false;
                    txtMinWorkingTime.Visible=true;
                    txtTotalNightWorkers.Visible= true;                    
                    txtHolidayAllocation.Visible= false ;
                    txtThreshold.Visible= false;
                    lblrefPeriod.Visible=true;
                    lblWeeks.Visible=true;
                    lblstartTime.Visible=true;
                    lblFinishTime.Visible=true;
                    lblgoods.Visible=true;
                    lblpassanger.Visible=true;
                    lblMaxhours.Visible=true;
                    m_numMaxLength.Visible=true;
                    txtMaxhours.Visible=true;
                    txtstarttimeHGV.Visible=true;
                    txtFinishtimeHGV.Visible=true;
                    txtstarttime.Visible=true;
                    txtFinishtime.Visible=true;

                    m_numMaxLength.Value = 26;


                    // Header at y 95, as in branch "0", because no holiday row is added above it
                    // here.
                    lblstartTime.Location = new System.Drawing.Point(200, 95);
                    lblstartTime.Name = "lblstartTime";
                    lblstartTime.Size = new System.Drawing.Size(90, 25);
                    lblstartTime.Text = ResourceHandler.GetValue("SiteDetails.lblstartTime", Globals.GetInstance().Culture);
                    lblstartTime.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblstartTime.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];

                    lblFinishTime.Location = new System.Drawing.Point(305, 95);
                    lblFinishTime.Name = "lblFinishTime";
                    lblFinishTime.Size = new System.Drawing.Size(92, 25);
                    lblFinishTime.Text = ResourceHandler.GetValue("SiteDetails.lblFinishTime", Globals.GetInstance().Culture);
                    lblFinishTime.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblFinishTime.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];

                    // The passenger label is placed at y 151 before the goods boxes; the goods
                    // label is only positioned at the end of this branch.
                    lblpassanger.Location = new System.Drawing.Point(10, 151);
                    lblpassanger.Name = "lblpassanger";
                    lblpassanger.Size = new System.Drawing.Size(120, 22);
                    lblpassanger.Text = ResourceHandler.GetValue("SiteDetails.lblpassanger", Globals.GetInstance().Culture);
                    lblpassanger.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblpassanger.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];

                    txtstarttimeHGV.Location = new System.Drawing.Point(200, 123);
                    txtstarttimeHGV.Name = "txtstarttimeHGV";
                    txtstarttimeHGV.Size = new System.Drawing.Size(50, 22);
                    txtstarttimeHGV.TabIndex = 11;
                    txtstarttimeHGV.MaxLength = 5;
                    txtstarttimeHGV.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtstarttimeHGV.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    // The goods and passenger windows both default to 23:00 to 06:00, where the
                    // finish text is earlier than the start. Read as clock times, this is a
                    // seven-hour span across midnight: one hour to 00:00 plus six.
                    txtstarttimeHGV.Text = "23:00";
                    txtstarttimeHGV.LostFocus +=new EventHandler(txtstarttimeHGV_LostFocus);

                    txtFinishtimeHGV.Location = new System.Drawing.Point(305, 123);
                    txtFinishtimeHGV.Name = "txtFinishtimeHGV";
                    txtFinishtimeHGV.Size = new System.Drawing.Size(50, 22);
                    txtFinishtimeHGV.TabIndex = 12;
                    txtFinishtimeHGV.MaxLength = 5;
                    txtFinishtimeHGV.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtFinishtimeHGV.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    txtFinishtimeHGV.Text = "06:00";
                    txtFinishtimeHGV.LostFocus +=new EventHandler(txtFinishtimeHGV_LostFocus);


                    txtstarttime.Location = new System.Drawing.Point(200, 151);
                    txtstarttime.Name = "txtstarttime";
                    txtstarttime.Size = new System.Drawing.Size(50, 22);
                    txtstarttime.TabIndex = 13;
                    txtstarttime.MaxLength = 5;
                    txtstarttime.Text="23:00";
                    txtstarttime.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtstarttime.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    txtstarttime.LostFocus +=new EventHandler(txtstarttime_LostFocus);


                    txtFinishtime.Location = new System.Drawing.Point(305, 151);
                    txtFinishtime.Name = "txtFinishtime";
                    txtFinishtime.Size = new System.Drawing.Size(50, 22);
                    txtFinishtime.TabIndex = 14;
                    txtFinishtime.MaxLength = 5;
                    txtFinishtime.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtFinishtime.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    txtFinishtime.Text="06:00";
                    txtFinishtime.LostFocus +=new EventHandler(txtFinishtime_LostFocus);

                    lblMaxhours.Location = new System.Drawing.Point(10, 179);
                    lblMaxhours.Name = "lblMaxhours";
                    lblMaxhours.Size = new System.Drawing.Size(150, 35);
                    lblMaxhours.Text = ResourceHandler.GetValue("SiteDetails.lblMaxhours", Globals.GetInstance().Culture);
                    lblMaxhours.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblMaxhours.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];

                    // The maximum hours box stays at x 200 in this branch, TabIndex 15, default
                    // 10:00.
                    txtMaxhours.Location = new System.Drawing.Point(200, 179);
                    txtMaxhours.Name = "txtMaxhours";
                    txtMaxhours.Size = new System.Drawing.Size(50, 22);
                    txtMaxhours.TabIndex = 15;
                    txtMaxhours.MaxLength = 5;
                    txtMaxhours.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtMaxhours.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    txtMaxhours.Text = "10:00";
                    txtMaxhours.LostFocus +=new EventHandler(txtMaxhours_LostFocus);

                    // The minimum working time row sits one 28-pixel step below maximum hours. Its
                    // label is 180 by 30, larger than the time-row labels.
                    lblMinWorkingTime.Location = new System.Drawing.Point(10, 207);
                    lblMinWorkingTime.Name = "lblMinWorkingTime";
                    lblMinWorkingTime.Size = new System.Drawing.Size(180, 30);
                    lblMinWorkingTime.Text = ResourceHandler.GetValue("SiteDetails.MinWorkingTime", Globals.GetInstance().Culture);
                    lblMinWorkingTime.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblMinWorkingTime.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];

                    // Minimum working time box, TabIndex 16, MaxLength 5 for "HH:MM".
                    txtMinWorkingTime.Location = new System.Drawing.Point(200, 207);
                    txtMinWorkingTime.Name = "txtMinWorkingTime";
                    txtMinWorkingTime.Size = new System.Drawing.Size(50, 22);
                    txtMinWorkingTime.TabIndex = 16;
                    txtMinWorkingTime.MaxLength = 5;
                    txtMinWorkingTime.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtMinWorkingTime.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    // Default 02:00. This is the only branch that attaches
                    // txtMinWorkingTime_LostFocus.
                    txtMinWorkingTime.Text = "02:00";
                    txtMinWorkingTime.LostFocus +=new EventHandler(txtMinWorkingTime_LostFocus);

                    // The night-worker total row is the last row of this layout, at y 235, with
                    // TabIndex 17 on its box.
                    lblTotalNightWorkers.Location = new System.Drawing.Point(10, 235);
                    lblTotalNightWorkers.Name = "lblTotalNightWorkers";
                    lblTotalNightWorkers.Size = new System.Drawing.Size(180, 30);
                    lblTotalNightWorkers.Text = ResourceHandler.GetValue("SiteDetails.TotalNightWorkers", Globals.GetInstance().Culture);
                    lblTotalNightWorkers.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblTotalNightWorkers.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];

                    txtTotalNightWorkers.Location = new System.Drawing.Point(200, 235);
                    txtTotalNightWorkers.Name = "txtTotalNightWorkers";
                    txtTotalNightWorkers.Size = new System.Drawing.Size(50, 22);
                    txtTotalNightWorkers.TabIndex = 17;
                    // MaxLength 4 only bounds typing. The box is made read-only below and filled
                    // from code, so a count of five or more digits would still show in full.
                    txtTotalNightWorkers.MaxLength = 4;
                    txtTotalNightWorkers.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtTotalNightWorkers.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    // The count is fetched from m_NightWorkerBO each time this branch runs, so
                    // choosing option "2" again shows the current total.
                    TotalNightWorkers =m_NightWorkerBO.GetTotalNightWorker();
                    // Counts from 1 to 9 get a leading zero and larger ones are shown as they are:
                    // 7 shows as "07" and 12 as "12". Zero or a negative count skips the padding,
                    // so 0 appears as "0".
                    if(TotalNightWorkers > 0)
                    {
                        // The padded text is built from a second GetTotalNightWorker call rather
                        // than from TotalNightWorkers. It relies on the business object returning
                        // the same count on both calls.
                        if(TotalNightWorkers < 10)
                            txtTotalNightWorkers.Text = "0" + m_NightWorkerBO.GetTotalNightWorker().ToString();
                        else
                            txtTotalNightWorkers.Text = TotalNightWorkers.ToString();
                    }
                    else
                    {
                        txtTotalNightWorkers.Text = TotalNightWorkers.ToString();
                    }
                    // Read-only, so the count is filled from code only. As with the threshold box,
                    // no branch here clears ReadOnly again.
                    txtTotalNightWorkers.ReadOnly=true;
                    // The goods label goes to y 123, as in branch "0". Because placement is
                    // absolute, setting it last in the branch does not change the layout.
                    lblgoods.Location = new System.Drawing.Point(10, 123);
                    lblgoods.Name = "lblgoods";
                    lblgoods.Size = new System.Drawing.Size(80, 24);
                    lblgoods.Text = ResourceHandler.GetValue("SiteDetails.lblgoods", Globals.GetInstance().Culture);
                    lblgoods.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblgoods.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    break;




                // Same layout, defaults and tab order as branch "1": holiday allocation on top,
                // time rows shifted down 27 pixels, a read-only 04:00 threshold at the bottom, and
                // m_numMaxLength at 26. Changing one of these two branches without the other makes
                // options "1" and "3" look different.
                case"3":
                    DetachLostFocusHandlers();
                    lblMinWorkingTime.Visible = false;
                    lblTotalNightWorkers.Visible = false;
                    lblHolidayAllocation.Visible = true;
                    lblThreshold.Visible = true;

                    txtMinWorkingTime.Visible = false;
                    txtTotalNightWorkers.Visible = false;
                    txtHolidayAllocation.Visible = true;
                    txtThreshold.Visible = true;


                    lblrefPeriod.Visible = true;
                    lblWeeks.Visible = true;
                    lblstartTime.Visible = true;
                    lblFinishTime.Visible = true;
                    lblgoods.Visible = true;
                    lblpassanger.Visible = true;
                    lblMaxhours.Visible = true;
                    m_numMaxLength.Visible = true;

                    txtMaxhours.Visible = true;
                    txtstarttimeHGV.Visible = true;
                    txtFinishtimeHGV.Visible = true;
                    txtstarttime.Visible = true;
                    txtFinishtime.Visible = true;

                    m_numMaxLength.Value = 26;

                    // The holiday allocation row is at y 85 and the header at y 122, matching
                    // branch "1".
                    lblHolidayAllocation.Location = new System.Drawing.Point(10, 85);
                    lblHolidayAllocation.Name = "lblHolidayAllocation";
                    lblHolidayAllocation.Size = new System.Drawing.Size(130, 24);
                    lblHolidayAllocation.Text = ResourceHandler.GetValue("SiteDetails.HolidayAllocation", Globals.GetInstance().Culture);
                    lblHolidayAllocation.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblHolidayAllocation.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];

                    txtHolidayAllocation.Location = new System.Drawing.Point(200, 85);
                    txtHolidayAllocation.Name = "txtHolidayAllocation";
                    txtHolidayAllocation.Size = new System.Drawing.Size(50, 22);
                    txtHolidayAllocation.TabIndex = 11;
                    txtHolidayAllocation.MaxLength = 2;
                    txtHolidayAllocation.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtHolidayAllocation.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    // The holiday allocation resets to "0" on every call, so switching between "1"
                    // and "3" discards what the user typed.
                    txtHolidayAllocation.Text = "0";


                    lblstartTime.Location = new System.Drawing.Point(200, 122);
                    lblstartTime.Name = "lblstartTime";
                    lblstartTime.Size = new System.Drawing.Size(90, 25);
                    lblstartTime.Text = ResourceHandler.GetValue("SiteDetails.lblstartTime", Globals.GetInstance().Culture);
                    lblstartTime.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblstartTime.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];


                    lblFinishTime.Location = new System.Drawing.Point(305, 122);
                    lblFinishTime.Name = "lblFinishTime";
                    lblFinishTime.Size = new System.Drawing.Size(92, 25);
                    lblFinishTime.Text = ResourceHandler.GetValue("SiteDetails.lblFinishTime", Globals.GetInstance().Culture);
                    lblFinishTime.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblFinishTime.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];


                    lblgoods.Location = new System.Drawing.Point(10, 150);
                    lblgoods.Name = "lblgoods";
                    lblgoods.Size = new System.Drawing.Size(80, 24);
                    lblgoods.Text = ResourceHandler.GetValue("SiteDetails.lblgoods", Globals.GetInstance().Culture);
                    lblgoods.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblgoods.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];

                    // Goods start box at y 150, TabIndex 12, default 00:00; the finish box below
                    // defaults to 07:00, as in branch "1".
                    txtstarttimeHGV.Location = new System.Drawing.Point(200, 150);
                    txtstarttimeHGV.Name = "txtstarttimeHGV";
                    txtstarttimeHGV.Size = new System.Drawing.Size(50, 22);
                    txtstarttimeHGV.TabIndex = 12;
                    txtstarttimeHGV.MaxLength = 5;
                    txtstarttimeHGV.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtstarttimeHGV.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    txtstarttimeHGV.Text = "00:00";
                    txtstarttimeHGV.LostFocus += new EventHandler(txtstarttimeHGV_LostFocus);


                    txtFinishtimeHGV.Location = new System.Drawing.Point(305, 150);
                    txtFinishtimeHGV.Name = "txtFinishtimeHGV";
                    txtFinishtimeHGV.Size = new System.Drawing.Size(50, 22);
                    txtFinishtimeHGV.TabIndex = 13;
                    txtFinishtimeHGV.MaxLength = 5;
                    txtFinishtimeHGV.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtFinishtimeHGV.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    txtFinishtimeHGV.Text = "07:00";
                    txtFinishtimeHGV.LostFocus += new EventHandler(txtFinishtimeHGV_LostFocus);

                    lblpassanger.Location = new System.Drawing.Point(10, 178);
                    lblpassanger.Name = "lblpassanger";
                    lblpassanger.Size = new System.Drawing.Size(120, 22);
                    lblpassanger.Text = ResourceHandler.GetValue("SiteDetails.lblpassanger", Globals.GetInstance().Culture);
                    lblpassanger.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblpassanger.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];


                    txtstarttime.Location = new System.Drawing.Point(200, 178);
                    txtstarttime.Name = "txtstarttime";
                    txtstarttime.Size = new System.Drawing.Size(50, 22);
                    txtstarttime.TabIndex = 14;
                    txtstarttime.MaxLength = 5;
                    txtstarttime.Text = "00:00";
                    txtstarttime.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtstarttime.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    txtstarttime.LostFocus += new EventHandler(txtstarttime_LostFocus);

                    txtFinishtime.Location = new System.Drawing.Point(305, 178);
                    txtFinishtime.Name = "txtFinishtime";
                    txtFinishtime.Size = new System.Drawing.Size(50, 22);
                    txtFinishtime.TabIndex = 15;
                    txtFinishtime.MaxLength = 5;
                    txtFinishtime.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtFinishtime.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    txtFinishtime.Text = "07:00";
                    txtFinishtime.LostFocus += new EventHandler(txtFinishtime_LostFocus);

                    lblMaxhours.Location = new System.Drawing.Point(10, 206);
                    lblMaxhours.Name = "lblMaxhours";
                    lblMaxhours.Size = new System.Drawing.Size(150, 35);
                    lblMaxhours.Text = ResourceHandler.GetValue("SiteDetails.lblMaxhours", Globals.GetInstance().Culture);
                    lblMaxhours.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblMaxhours.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];

                    // Maximum hours again sits at x 305 under the finish column, TabIndex 16,
                    // between passenger finish and threshold.
                    txtMaxhours.Location = new System.Drawing.Point(305, 206);
                    txtMaxhours.Name = "txtMaxhours";
                    txtMaxhours.Size = new System.Drawing.Size(50, 22);
                    txtMaxhours.TabIndex = 16;
                    txtMaxhours.MaxLength = 5;
                    txtMaxhours.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtMaxhours.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    txtMaxhours.Text = "10:00";
                    txtMaxhours.LostFocus += new EventHandler(txtMaxhours_LostFocus);

                    // The threshold row keeps the 30-pixel gap below maximum hours used in branch
                    // "1".
                    lblThreshold.Location = new System.Drawing.Point(10, 236);
                    lblThreshold.Name = "lblThreshold";
                    lblThreshold.Size = new System.Drawing.Size(220, 28);
                    lblThreshold.Text = ResourceHandler.GetValue("SiteDetails.Threshold", Globals.GetInstance().Culture);
                    lblThreshold.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblThreshold.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];

                    txtThreshold.Location = new System.Drawing.Point(305, 234);
                    txtThreshold.Name = "txtThreshold";
                    txtThreshold.Size = new System.Drawing.Size(50, 22);
                    txtThreshold.TabIndex = 17;
                    txtThreshold.MaxLength = 5;
                    txtThreshold.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtThreshold.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    txtThreshold.Text = "04:00";
                    // The threshold is read-only here too; its 04:00 text changes only through
                    // code.
                    txtThreshold.ReadOnly=true;
                    break;




                // Blank layout: the time boxes and maximum hours get branch "0" positions,
                // defaults and handlers. At the end of the branch every working-time label and box
                // and m_numMaxLength is hidden, leaving only the controls DrawUI does not touch.
                case "-1":
                    DetachLostFocusHandlers();
                    lblMinWorkingTime.Visible= false;
                    lblTotalNightWorkers.Visible= false;
                    lblHolidayAllocation.Visible= false;
                    lblThreshold.Visible= false;

                    txtMinWorkingTime.Visible=false;
                    txtTotalNightWorkers.Visible= false;                    
                    txtHolidayAllocation.Visible= false;
                    txtThreshold.Visible= false;

                    // The Value is reset to 18 even though m_numMaxLength is hidden a few lines
                    // down, so the hidden control carries the same value branch "0" would give it.
                    m_numMaxLength.Value = 18;

                    // Positions match branch "0" exactly: header at y 95, goods at 123, passenger
                    // at 151, maximum hours at 179.
                    lblstartTime.Location = new System.Drawing.Point(200, 95);
                    lblstartTime.Name = "lblstartTime";
                    lblstartTime.Size = new System.Drawing.Size(90, 25);
                    lblstartTime.Text = ResourceHandler.GetValue("SiteDetails.lblstartTime", Globals.GetInstance().Culture);
                    lblstartTime.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblstartTime.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];

                    lblFinishTime.Location = new System.Drawing.Point(305, 95);
                    lblFinishTime.Name = "lblFinishTime";
                    lblFinishTime.Size = new System.Drawing.Size(92, 25);
                    lblFinishTime.Text = ResourceHandler.GetValue("SiteDetails.lblFinishTime", Globals.GetInstance().Culture);
                    lblFinishTime.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblFinishTime.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];

                    lblgoods.Location = new System.Drawing.Point(10, 123);
                    lblgoods.Name = "lblgoods";
                    lblgoods.Size = new System.Drawing.Size(80, 24);
                    lblgoods.Text = ResourceHandler.GetValue("SiteDetails.lblgoods", Globals.GetInstance().Culture);
                    lblgoods.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblgoods.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];

                    lblpassanger.Location = new System.Drawing.Point(10, 151);
                    lblpassanger.Name = "lblpassanger";
                    lblpassanger.Size = new System.Drawing.Size(120, 22);
                    lblpassanger.Text = ResourceHandler.GetValue("SiteDetails.lblpassanger", Globals.GetInstance().Culture);
                    lblpassanger.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblpassanger.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];

                    // Handlers are attached even though the boxes are hidden at the end of this
                    // branch. The next DrawUI call removes them again before adding its own.
                    txtstarttimeHGV.Location = new System.Drawing.Point(200, 123);
                    txtstarttimeHGV.Name = "txtstarttimeHGV";
                    txtstarttimeHGV.Size = new System.Drawing.Size(50, 22);
                    txtstarttimeHGV.TabIndex = 11;
                    txtstarttimeHGV.MaxLength = 5;
                    txtstarttimeHGV.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtstarttimeHGV.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    txtstarttimeHGV.Text = "00:00";
                    txtstarttimeHGV.LostFocus +=new EventHandler(txtstarttimeHGV_LostFocus);

                    txtFinishtimeHGV.Location = new System.Drawing.Point(305, 123);
                    txtFinishtimeHGV.Name = "txtFinishtimeHGV";
                    txtFinishtimeHGV.Size = new System.Drawing.Size(50, 22);
                    txtFinishtimeHGV.TabIndex = 12;
                    txtFinishtimeHGV.MaxLength = 5;
                    txtFinishtimeHGV.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtFinishtimeHGV.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    txtFinishtimeHGV.Text = "04:00";
                    txtFinishtimeHGV.LostFocus +=new EventHandler(txtFinishtimeHGV_LostFocus);


                    txtstarttime.Location = new System.Drawing.Point(200, 151);
                    txtstarttime.Name = "txtstarttime";
                    txtstarttime.Size = new System.Drawing.Size(50, 22);
                    txtstarttime.TabIndex = 13;
                    txtstarttime.MaxLength = 5;
                    txtstarttime.Text="01:00";
                    txtstarttime.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtstarttime.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    txtstarttime.LostFocus +=new EventHandler(txtstarttime_LostFocus);

                    txtFinishtime.Location = new System.Drawing.Point(305, 151);
                    txtFinishtime.Name = "txtFinishtime";
                    txtFinishtime.Size = new System.Drawing.Size(50, 22);
                    txtFinishtime.TabIndex = 14;
                    txtFinishtime.MaxLength = 5;
                    txtFinishtime.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtFinishtime.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    txtFinishtime.Text="05:00";
                    txtFinishtime.LostFocus +=new EventHandler(txtFinishtime_LostFocus);

                    // The maximum hours label and box take branch "0" positions and default 10:00
                    // before being hidden below.
                    lblMaxhours.Location = new System.Drawing.Point(10, 179);
                    lblMaxhours.Name = "lblMaxhours";
                    lblMaxhours.Size = new System.Drawing.Size(150, 35);
                    lblMaxhours.Text = ResourceHandler.GetValue("SiteDetails.lblMaxhours", Globals.GetInstance().Culture);
                    lblMaxhours.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    lblMaxhours.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];

                    txtMaxhours.Location = new System.Drawing.Point(200, 179);
                    txtMaxhours.Name = "txtMaxhours";
                    txtMaxhours.Size = new System.Drawing.Size(50, 22);
                    txtMaxhours.TabIndex = 15;
                    txtMaxhours.MaxLength = 5;
                    txtMaxhours.Font = new System.Drawing.Font((string)Globals.GetInstance().FontName["Content"], (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    txtMaxhours.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                    txtMaxhours.Text = "10:00";
                    txtMaxhours.LostFocus +=new EventHandler(txtMaxhours_LostFocus);

                    // Hiding comes after layout, so the hidden controls already hold branch "0"
                    // positions and texts. Every other branch sets all of these again itself, so
                    // none of them relies on that.
                    lblstartTime.Visible=false;
                    lblFinishTime.Visible=false;
                    lblgoods.Visible=false;
                    lblpassanger.Visible=false;
                    // lblrefPeriod and lblWeeks are hidden only in this branch; every other branch
                    // shows them.
                    lblrefPeriod.Visible=false;
                    lblWeeks.Visible=false;
                    lblMaxhours.Visible=false;

                    // The five time boxes are hidden. Their handlers and default texts stay in
                    // place until the next DrawUI call replaces them.
                    txtstarttimeHGV.Visible=false;
                    txtFinishtimeHGV.Visible=false;
                    txtstarttime.Visible=false;
                    txtFinishtime.Visible=false;
                    txtMaxhours.Visible=false;

                    // m_numMaxLength is hidden only in this branch; the other four branches show
                    // it and set its Value to 18 or 26.
                    m_numMaxLength.Visible=false;
                    break;
            
            }
        }
	}
}
