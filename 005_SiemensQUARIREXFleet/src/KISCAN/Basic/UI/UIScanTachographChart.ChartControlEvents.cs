/*
 * Handles events from the chart-scanning ActiveX control on the tachograph chart capture form, and
 * holds the form's setup and input helpers. ControlError reads a status code and an optional text
 * message from the control, then rebuilds the chart tabs, the six picture-box indicators, the
 * damage labels and the button states to match. m_ChartTabIndex maps each tab position to a
 * 0-based chart number, and FindPosition looks it up the other way. The -400 code takes a snapshot
 * of that map into m_AllChartTabIndex, which the -603 code later compares against. Site and
 * evaluation-month choices are passed to the control, and Save asks the control to store the
 * scanned charts.
 */
using System;
using System.Drawing; 
using System.Windows.Forms;
using System.Data;
using System.Resources;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;

using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	///     Interface that is used to Capture tachograph charts
	/// </summary>
	public partial class UIScanTachographChart : System.Windows.Forms.Form
	{
		void UIScanTachographChart_Load(object sender, System.EventArgs e)
		{
		}

		void axSVChartControl_ChartAnalyzer(object sender, AxSVCHARTCONTROLLib._DSVChartControlEvents_ChartAnalyzerEvent e)
		{
		}

		/// <summary>
		/// Dispatches on e.lErrorCode with separate if statements, so a code matches at most one
		/// branch. The trailing else belongs only to the -1100 test, so the trace logging for code
		/// 0 runs only when the code is not -1100. The meaning of e.szErrorMessage depends on the
		/// code: a list of chart numbers, a damage notice or trace text.
		/// </summary>
		void axSVChartControl_ControlError(object sender, AxSVCHARTCONTROLLib._DSVChartControlEvents_ControlErrorEvent e)
		{
			int pos = 0;

			// Codes -200 through -205 all run the same steps. Each re-selects the tab that holds
			// the current chart, looking up its position with FindPosition, and leaves iCnt at 0.
			if(e.lErrorCode == -200)   // free card 
			{ 			
				iCnt++;                 
				pos = FindPosition(iCurrentIndex,iNoOfCharts);
				tabChart.SelectedIndex = pos;								
				iCnt=0;
			}

			if(e.lErrorCode == -201)  // company card
			{          
				iCnt++;
				pos = FindPosition(iCurrentIndex,iNoOfCharts);
				tabChart.SelectedIndex = pos;
				iCnt=0;				
			}

			if(e.lErrorCode == -202)   // control card 
			{ 			
				iCnt++;                 
				pos = FindPosition(iCurrentIndex,iNoOfCharts);
				tabChart.SelectedIndex = pos;								
				iCnt=0;
			}

			if(e.lErrorCode == -203)   // workshop card 
			{ 			
				iCnt++;                 
				pos = FindPosition(iCurrentIndex,iNoOfCharts);
				tabChart.SelectedIndex = pos;								
				iCnt=0;
			}
		
			if(e.lErrorCode == -204)   // Prefab Driver Card 
			{ 			
				iCnt++;                 
				pos = FindPosition(iCurrentIndex,iNoOfCharts);
				tabChart.SelectedIndex = pos;								
				iCnt=0;
			}

			if(e.lErrorCode == -205)   // Generation 2 Driver Card 
			{ 			
				iCnt++;                 
				pos = FindPosition(iCurrentIndex,iNoOfCharts);
				tabChart.SelectedIndex = pos;								
				iCnt=0;
			}

			// Disables scanning and applying, then copies the current tab-to-chart map into
			// m_AllChartTabIndex, sized to iNoOfCharts. The -603 branch uses this copy to decide
			// which charts get an enabled image.
			if(e.lErrorCode == -400) // treat as image not captured by scanner or not in KISCAN					
			{
				cmdScan.Enabled=false;
				cmdApplyToChart.Enabled=false;
				iPrevCountOfCharts = iNoOfCharts;
				m_AllChartTabIndex = new int[iPrevCountOfCharts];
				for(int i=0;i<iPrevCountOfCharts;i++)                
					m_AllChartTabIndex[i]=m_ChartTabIndex[i];
				// Split-chart tabs are built only when the control sends a non-empty message.
				if(e.szErrorMessage !="")
					CreateChartTabsForSplitCharts(e.szErrorMessage);				
				myWindow.WindowState = FormWindowState.Maximized;
				myWindow.Show();
                cmdSave.Enabled=true;
				iCnt=0;
			}

			// Clears both the ini-check flag and the dirty flag before the main window returns to
			// its home page, so that leaving does not count as an unsaved change.
			if(e.lErrorCode == -500) // Home page already customized displaying
			{	
				m_bCheckIniForChange=false;
				myWindow.Show();  
				myWindow.SetHomePage();
				m_bDirty = false;        
			}

			if(e.lErrorCode == -501) // No change in Home Page
			{
				myWindow.Show();
			}

			// Resets every iShowChart flag, rebuilds the tabs from scratch and returns the buttons
			// to their pre-scan state: Scan and Apply are enabled and Save is disabled.
			if(e.lErrorCode == -601)  // NO charts
			{
				iShowChart1=0;
				iShowChart2=0;
				iShowChart3=0;
				iShowChart4=0;
				iShowChart5=0;
				iShowChart6=0;
				CreateChartTabs();
				cmdScan.Enabled=true;
				cmdApplyToChart.Enabled=true;                
                cmdSave.Enabled=false; 
			}

			if(e.lErrorCode == -602) //remove chart tabs if the charts are not detected , 0=1 charts 1=2chart & so on
			{
				// The message holds space-separated 1-based chart numbers, and each is turned into
				// a 0-based index before the lookup. A non-numeric token makes Convert.ToInt16
				// throw.
				string[] str = (e.szErrorMessage).Trim().Split(' ');
				// The list is walked from the end. When the numbers are in ascending order,
				// removing a later tab does not shift the positions of earlier ones. For example,
				// with "2 4" and m_ChartTabIndex {0,1,2,3}, chart 4 is removed at position 3
				// first, then chart 2 at position 1.
				for(int i = str.Length-1; i >= 0; i--)     // remove chart tabs if the charts are not detected
				{
					int index = Convert.ToInt16(str[i]);
					pos = FindPosition(index-1,iNoOfCharts);
					if(pos != -1)
					{
						tabChart.TabPages.RemoveAt(pos);
						iNoOfCharts--;
						// The tab strip width is recomputed from the remaining tab count after
						// each removal, and the height stays at 25.
						tabChart.Size = new Size(iNoOfCharts*TabSize,25);
					}
				}
						
			}

			// The message lists the 1-based numbers of the charts to keep, in tab order. Tab i is
			// renamed and mapped to that chart, and the chart's indicator is enabled only if it
			// was present in the -400 snapshot.
			if(e.lErrorCode == -603)  // create chart tabs with the duplicate charts found
			{
				string[] ChartIndexArr = e.szErrorMessage.Trim().Split(' ');	

				// The value 7 stays in any of these six slots whose chart number is not matched
				// below. Matched slots receive the tab position of their chart.
				iFirstChart = 7;
				iSecondChart = 7;
				iThirdChart = 7;
				iFourthChart = 7;	
				iFifthChart = 7;	
				iSixthChart = 7;

				// With 'N', chart k is shown in pictureBoxk. With 'Y' the order is mirrored, so
				// chart 1 is in pictureBox6 and chart 6 in pictureBox1. Any other value leaves the
				// images unchanged. Every indicator starts disabled here.
				if(m_cScanDirection.Equals('N'))
				{
					pictureBox1.Image=new Bitmap(myWindow.GetIconLocation()+"img1_disable.bmp");
					pictureBox2.Image=new Bitmap(myWindow.GetIconLocation()+"img2_disable.bmp");
					pictureBox3.Image=new Bitmap(myWindow.GetIconLocation()+"img3_disable.bmp");
					pictureBox4.Image=new Bitmap(myWindow.GetIconLocation()+"img4_disable.bmp");
					pictureBox5.Image=new Bitmap(myWindow.GetIconLocation()+"img5_disable.bmp");
					pictureBox6.Image=new Bitmap(myWindow.GetIconLocation()+"img6_disable.bmp");
				}
				else if(m_cScanDirection.Equals('Y'))
				{
					pictureBox6.Image=new Bitmap(myWindow.GetIconLocation()+"img1_disable.bmp");
					pictureBox5.Image=new Bitmap(myWindow.GetIconLocation()+"img2_disable.bmp");
					pictureBox4.Image=new Bitmap(myWindow.GetIconLocation()+"img3_disable.bmp");
					pictureBox3.Image=new Bitmap(myWindow.GetIconLocation()+"img4_disable.bmp");
					pictureBox2.Image=new Bitmap(myWindow.GetIconLocation()+"img5_disable.bmp");
					pictureBox1.Image=new Bitmap(myWindow.GetIconLocation()+"img6_disable.bmp");
				}

				for(int i=0;i<ChartIndexArr.Length;i++)
				{
					// This stores the 0-based chart number for tab i. For example, "3 5" gives
					// m_ChartTabIndex[0]=2 and [1]=4.
					m_ChartTabIndex[i] =  Convert.ToInt16(ChartIndexArr[i])-1;
					string tmp = ResourceHandler.GetValue("TCO.IDS_CHARTNAME", Globals.GetInstance().Culture);
					string txt = tmp+ChartIndexArr[i];		
					iCnt = iCnt + 2;
					// The tab is selected first so that SelectedTab refers to tab i when it is
					// renamed.
					tabChart.SelectedIndex=i;
					tabChart.SelectedTab.Name=txt;

					// The inner test succeeds only when the chart number appears in the snapshot.
					// With "3 5" and both charts in the snapshot, iThirdChart becomes 0 and
					// iFifthChart becomes 1.
					for(int j=0;j<iPrevCountOfCharts;j++)
					{
						if(Convert.ToInt32(ChartIndexArr[i]) == (m_AllChartTabIndex[j]+1))
						{
							if((m_ChartTabIndex[i]+1) == 1)
							{	
								if(m_cScanDirection.Equals('Y'))										
									pictureBox6.Image=new Bitmap(myWindow.GetIconLocation()+"img1_enable.bmp");								
								else
									pictureBox1.Image=new Bitmap(myWindow.GetIconLocation()+"img1_enable.bmp");
								iFirstChart=i; 
							}    
							if((m_ChartTabIndex[i]+1) == 2)
							{                        
								if(m_cScanDirection.Equals('Y'))										
									pictureBox5.Image=new Bitmap(myWindow.GetIconLocation()+"img2_enable.bmp");								
								else
									pictureBox2.Image=new Bitmap(myWindow.GetIconLocation()+"img2_enable.bmp");
								iSecondChart=i;
							}
							if((m_ChartTabIndex[i]+1) == 3)
							{
								if(m_cScanDirection.Equals('Y'))										
									pictureBox4.Image=new Bitmap(myWindow.GetIconLocation()+"img3_enable.bmp");								
								else
									pictureBox3.Image=new Bitmap(myWindow.GetIconLocation()+"img3_enable.bmp");
								iThirdChart=i;
							}
							if((m_ChartTabIndex[i]+1) == 4)
							{
								if(m_cScanDirection.Equals('Y'))										
									pictureBox3.Image=new Bitmap(myWindow.GetIconLocation()+"img4_enable.bmp");								
								else
									pictureBox4.Image=new Bitmap(myWindow.GetIconLocation()+"img4_enable.bmp");
								iFourthChart=i;
							}
							if((m_ChartTabIndex[i]+1) == 5)
							{
								if(m_cScanDirection.Equals('Y'))										
									pictureBox2.Image=new Bitmap(myWindow.GetIconLocation()+"img5_enable.bmp");								
								else
									pictureBox5.Image=new Bitmap(myWindow.GetIconLocation()+"img5_enable.bmp");
								iFifthChart=i;
							}
							if((m_ChartTabIndex[i]+1) == 6)
							{
								if(m_cScanDirection.Equals('Y'))										
									pictureBox1.Image=new Bitmap(myWindow.GetIconLocation()+"img6_enable.bmp");								
								else
									pictureBox6.Image=new Bitmap(myWindow.GetIconLocation()+"img6_enable.bmp");
								iSixthChart=i;
							}
						}
					}
				}				                               
                iCnt=0;
				iCurrentIndex=iPreviousIndex=0;
				iCnt++;
				// The first tab is selected again and its chart gets the "select" image instead of
				// the "enable" one, using the same direction mapping as above.
				tabChart.SelectedIndex=0;
				for(int k=0;k<iPrevCountOfCharts;k++)
				{
					if((m_ChartTabIndex[0]+1) == (m_AllChartTabIndex[k]+1))
					{
						if((m_ChartTabIndex[0]+1) == 1)
						{
							if(m_cScanDirection.Equals('Y'))								
								pictureBox6.Image=new Bitmap(myWindow.GetIconLocation()+"img1_select.bmp");								
							else
								pictureBox1.Image=new Bitmap(myWindow.GetIconLocation()+"img1_select.bmp");
						}    
						if((m_ChartTabIndex[0]+1) == 2)
						{                        
							if(m_cScanDirection.Equals('Y'))								
								pictureBox5.Image=new Bitmap(myWindow.GetIconLocation()+"img2_select.bmp");								
							else
								pictureBox2.Image=new Bitmap(myWindow.GetIconLocation()+"img2_select.bmp");
						}
						if((m_ChartTabIndex[0]+1) == 3)
						{
							if(m_cScanDirection.Equals('Y'))								
								pictureBox4.Image=new Bitmap(myWindow.GetIconLocation()+"img3_select.bmp");								
							else
								pictureBox3.Image=new Bitmap(myWindow.GetIconLocation()+"img3_select.bmp");
						}
						if((m_ChartTabIndex[0]+1) == 4)
						{
							if(m_cScanDirection.Equals('Y'))								
								pictureBox3.Image=new Bitmap(myWindow.GetIconLocation()+"img4_select.bmp");								
							else
								pictureBox4.Image=new Bitmap(myWindow.GetIconLocation()+"img4_select.bmp");
						}
						if((m_ChartTabIndex[0]+1) == 5)
						{
							if(m_cScanDirection.Equals('Y'))								
								pictureBox2.Image=new Bitmap(myWindow.GetIconLocation()+"img5_select.bmp");								
							else
								pictureBox5.Image=new Bitmap(myWindow.GetIconLocation()+"img5_select.bmp");
						}
						if((m_ChartTabIndex[0]+1) == 6)
						{
							if(m_cScanDirection.Equals('Y'))								
								pictureBox1.Image=new Bitmap(myWindow.GetIconLocation()+"img6_select.bmp");								
							else
								pictureBox6.Image=new Bitmap(myWindow.GetIconLocation()+"img6_select.bmp");
						}
					}
				}
				iCnt=0;
				// Ends with both indices holding the 0-based chart number of the first tab, not
				// the tab position. For "3 5" that is 2.
				iCurrentIndex=iPreviousIndex=m_ChartTabIndex[0];
			
			}
			// The message is read as a one-digit chart number at offset 0 and a six-character
			// notice at offsets 2 to 7. It must therefore be at least 8 characters long, or
			// Substring throws.
			if(e.lErrorCode == -1100)  // User is notified that the charts are Damaged
			{				
				int imgIndex = 0;
				string strErrorMsg = e.szErrorMessage;
				int sChartNo = Convert.ToInt32(strErrorMsg.Substring(0,1));
				string sDamageMsg = strErrorMsg.Substring(2,6);
				// The direction here is read from the registry on each call, not from
				// m_cScanDirection.
				string sScanDirection = RegistryHandler.ReadValueLM("ScanDirection", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner");
				// With "Y", chart 0 maps to label 1. Otherwise chart 0 maps to label 6, and chart
				// 2 maps to label 4. Results outside 1 to 6 match no case and leave every label
				// unchanged.
				if(sScanDirection.Equals("Y"))
				     imgIndex = 1 + sChartNo;                      
				else
				     imgIndex = 6 - sChartNo;
				
				switch(imgIndex)
                {
					case 1:             
                         ChartImgLbl1.Text = sDamageMsg;
						 break;
                    case 2:
						 ChartImgLbl2.Text = sDamageMsg;
						 break;
					case 3:
						 ChartImgLbl3.Text = sDamageMsg;
						 break;
                    case 4:
						 ChartImgLbl4.Text = sDamageMsg;
						 break;
                    case 5:
						 ChartImgLbl5.Text = sDamageMsg;
				         break;
                    case 6:
						 ChartImgLbl6.Text = sDamageMsg;
						 break;
				}
							                                           										   					
			}
			else
				if(e.lErrorCode == 0)          // For Tracing purpose
				{
					m_TLogger1.Log(e.szErrorMessage);																					
				}
		}

		/// <summary>
		/// TO find the new position after the non detected charts has been deleted
		/// </summary>
		/// <param name="tofind"></param>
		/// <param name="count"></param>
		/// <returns></returns>
		private int FindPosition(int tofind,int count)
		{
			// This is a linear search over the first count entries of m_ChartTabIndex. It returns
			// the tab position that holds chart tofind, or -1. For example, with {0,2,4} and
			// tofind 2 it returns 1.
			int i = 0;
			while(i < count)
			{
				if(tofind == m_ChartTabIndex[i])
					return i;
				i = i + 1;
			}
			return -1;
		}
		/// <summary>
		/// Load the site list
		/// </summary>
		private void GetSiteList()
		{
			// An unrecognised SiteDisplay setting leaves the sort clause empty, and the ordering
			// is left to GetSiteList.
			string strSortOrder = "";

			string strSiteDisplay = Convert.ToString(Globals.GetInstance().Settings["SiteDisplay"]).Trim();
			if (strSiteDisplay.Equals("City,Site Code order by city")) 
			{
				strSortOrder = "order by KF_CITY";
			}
			else if (strSiteDisplay.Equals("Site Name, Site code order by site name")) 
			{
				strSortOrder = "order by KF_SITE_NAME";
			}
			else if (strSiteDisplay.Equals("Site code order by site code")) 
			{
				strSortOrder = "order by KF_SITE_ID";
			}
			// m_ObjSiteArr and the combo are filled by separate calls. The selection handler
			// indexes m_ObjSiteArr with the combo's SelectedIndex, so both must list the sites in
			// the same order.
			m_ObjTachographBO.GetSiteList(ref m_ObjSiteArr,strSortOrder);
			m_strSiteCode = DBGlobals.FillSiteCombo(cbxSiteList,ref  m_SiteDS);
			// FindString returns -1 when the combo text matches no item.
			m_CurrentSiteIndex = cbxSiteList.FindString(cbxSiteList.Text.Trim());
		}

		private void LoadToolTips()
		{
			// Tooltips are attached only when the Hint setting converts to true. Each button gets
			// its own ToolTip with ShowAlways set, so the tip also appears while the form is
			// inactive.
			bool bHint = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
			if(bHint == true)
			{
				ToolTip TT = new ToolTip();
				TT.ShowAlways = true; 
				TT.SetToolTip(this.cmdScan,ResourceHandler.GetValue("TCO.IDS_BUTTONSCANTT", Globals.GetInstance().Culture)); 

				ToolTip TT1 = new ToolTip();
				TT1.ShowAlways = true; 
				TT1.SetToolTip(this.cmdApplyToChart,ResourceHandler.GetValue("TCO.IDS_BUTTONAPPLYTOCHARTTT", Globals.GetInstance().Culture)); 
			
				ToolTip TT2 = new ToolTip();
				TT2.ShowAlways = true; 
				TT2.SetToolTip(this.cmdCancel,ResourceHandler.GetValue("TCO.IDS_BUTTONCANCELTT", Globals.GetInstance().Culture)); 

				ToolTip TT3 = new ToolTip();
				TT3.ShowAlways = true; 
				TT3.SetToolTip(this.cmdSave,ResourceHandler.GetValue("TCO.IDS_BUTTONSAVETT", Globals.GetInstance().Culture)); 						
			}					
		}

		private void LoadFonts()
		{
			// Two style groups are applied: "CountryIdentifier" for the month and site fields, and
			// "ContentNavBar" for the four command buttons. Sizes are in points, and each
			// FontColour entry must hold a Color or the cast throws.
			this.lblEvaluationMonth.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"])
				, (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular
				, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblEvaluationMonth.ForeColor = (Color) Globals.GetInstance().FontColour["CountryIdentifier"];
			this.txtEvaluationMonth.Font	= new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"])
				, (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular
				, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtEvaluationMonth.ForeColor = (Color) Globals.GetInstance().FontColour["CountryIdentifier"];
			this.lblSite.Font	= new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"])
				, (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular
				, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblSite.ForeColor = (Color) Globals.GetInstance().FontColour["CountryIdentifier"];
            this.cbxSiteList.Font	= new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"])
				, (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular
				, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cbxSiteList.ForeColor = (Color) Globals.GetInstance().FontColour["CountryIdentifier"];
            this.cmdEvaluationMonth.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"])
				, (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular
				, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdEvaluationMonth.ForeColor = (Color) Globals.GetInstance().FontColour["CountryIdentifier"];
			

			this.cmdCancel.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"])
				, (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular
				, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdApplyToChart.Font	= new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"])
				, (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular
				, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdScan.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"])
				, (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular
				, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdSave.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"])
				, (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular
				, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			
			this.cmdCancel.ForeColor = (Color) Globals.GetInstance().FontColour["ContentNavBar"];
			this.cmdApplyToChart.ForeColor = (Color) Globals.GetInstance().FontColour["ContentNavBar"];
			this.cmdScan.ForeColor = (Color) Globals.GetInstance().FontColour["ContentNavBar"];
			this.cmdSave.ForeColor = (Color) Globals.GetInstance().FontColour["ContentNavBar"];
		}

		private void LoadLanguageFile()
		{
			string path = RegistryHandler.ReadValueLM("ResourcePath", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
			string filename = RegistryHandler.ReadValueLM("LanguageFileName", "SOFTWARE\\QUARIREX\\TISOffice\\Common");		
			string culture = m_ObjAppGlobals.Culture;
			// Builds "<ResourcePath>\<LanguageFileName>.<culture>.txt" from two registry values
			// and the application culture. No check is made that the file exists before it is
			// passed to the control.
			string tfilepath = path + "\\" + filename + "." + culture + ".txt";
			axSVChartControl.SetLanguageFile(tfilepath);
		}

		/// <summary>
		/// Check the Database before loading the form
		/// </summary>
		/// <returns>true: no issue: false when invalid database has been selected</returns>
		private bool CheckDB()
		{
			// The tables are checked in order, and the first failure returns false. lCount is
			// shared by every call.
			long lCount = -1;
			bool bReturn = false;

			/* Check if the Table exists*/
			bReturn = m_ObjTachographBO.HasTable("KT_SITES", ref lCount);
			if(!bReturn)
			{
				return false;
			}
				/* Check if the Table exists*/
			bReturn = m_ObjTachographBO.HasTable("KT_CHART_FAULT_DEF", ref lCount);
			// For these four tables, the count that HasTable reports must also be at least 1. The
			// other tables only have to exist.
			if((!bReturn) || (lCount < 1))
			{
				return false;
			}

			/* Check if the Table exists*/
			bReturn = m_ObjTachographBO.HasTable("KT_CHART_AUDIT_TYPES", ref lCount);
			if((!bReturn) || (lCount < 1))
			{
				return false;
			}
			/* Check if the Table exists*/
			bReturn = m_ObjTachographBO.HasTable("KT_PARAM_SETTINGS", ref lCount);
			if((!bReturn) || (lCount < 1))
			{
				return false;
			}
			/* Check if the Table exists*/
			bReturn = m_ObjTachographBO.HasTable("KT_SEQUENCE", ref lCount);
			if((!bReturn) || (lCount < 1))
			{
				return false;
			}	
			/* Check if the Table exists*/
			bReturn = m_ObjTachographBO.HasTable("KT_DRIVER", ref lCount);
			if((!bReturn) )
			{
				return false;
			}
			/* Check if the Table exists*/
			bReturn = m_ObjTachographBO.HasTable("KT_VEHICLE", ref lCount);
			if((!bReturn))
			{
				return false;
			}
			/* Check if the Table exists*/
			bReturn = m_ObjTachographBO.HasTable("KT_VEHICLE", ref lCount);
			if((!bReturn))
			{
				return false;
			}
			
			/* Check if the Table exists*/
			bReturn = m_ObjTachographBO.HasTable("KT_CHART_ACTIVITY", ref lCount);
			if((!bReturn))
			{
				return false;
			}
			/* Check if the Table exists*/
			bReturn = m_ObjTachographBO.HasTable("KT_CHART_AUDIT", ref lCount);
			if((!bReturn))
			{
				return false;
			}
			/* Check if the Table exists*/
			bReturn = m_ObjTachographBO.HasTable("KT_CHART_BREAKS", ref lCount);
			if((!bReturn))
			{
				return false;
			}
			/* Check if the Table exists*/
			bReturn = m_ObjTachographBO.HasTable("KT_CHART_CENTER", ref lCount);
			if((!bReturn))
			{
				return false;
			}

			/* Check if the Table exists*/
			bReturn = m_ObjTachographBO.HasTable("KT_CHART_DRIVER_VEHICLE", ref lCount);
			if((!bReturn))
			{
				return false;
			}
			/* Check if the Table exists*/
			bReturn = m_ObjTachographBO.HasTable("KT_CHART_FAULTS", ref lCount);
			if((!bReturn))
			{
				return false;
			}
			/* Check if the Table exists*/
			bReturn = m_ObjTachographBO.HasTable("KT_CHART_PORT_OP", ref lCount);
			if((!bReturn))
			{
				return false;
			}
			return true;
		}

		private void cmdEvaluationMonth_Click(System.Object sender, System.EventArgs e)
		{
			ChangeDate();
		}
		
		private void ChangeDate()
		{
			try
			{
				// Opens the month picker modally, seeded with the current field text. The chosen
				// month and year are then read back once the dialog closes.
				DateDialog evalMonDate = new DateDialog();
				string tmpDate = txtEvaluationMonth.Text;
				evalMonDate.SetMonth(tmpDate,1);
				evalMonDate.ShowDialog(this);
				string year = evalMonDate.GetYear().ToString();
				// The month name is looked up as the resource key "EvaluationMonth." plus the
				// dialog's month string, so the field shows the localised name followed by a comma
				// and the year.
				string strMonth = ResourceHandler.GetValue("EvaluationMonth." + evalMonDate.GetMonthString(), Globals.GetInstance().Culture) ;
				txtEvaluationMonth.Text = strMonth.Trim() + ',' + year;
				// The session value is updated only if the key already holds a value; it is never
				// created here.
				if(Globals.GetInstance().SessionInfo["EvaluationMonth"]!=null)
				{
					Globals.GetInstance().SessionInfo["EvaluationMonth"]=txtEvaluationMonth.Text;
				}

				// Keeps today's day of the month but clamps it to the length of the chosen month.
				// For example, the 31st with a 30-day month gives day 30.
				int evalDay = Math.Min(System.DateTime.Now.Day, System.DateTime.DaysInMonth(evalMonDate.GetYear(), evalMonDate.GetMonth()));
				this.m_EvaluationPeriod = new System.DateTime(evalMonDate.GetYear(),evalMonDate.GetMonth(),evalDay,0,0,0);
				evalMonDate.Dispose();
				// The date is formatted year-month-day without zero padding, so month 3 and day 5
				// are written as 3 and 5.
				string evalPeriod = String.Format("{0}-{1}-{2}", m_EvaluationPeriod.Year, m_EvaluationPeriod.Month, m_EvaluationPeriod.Day);
				axSVChartControl.EvaluationDate=evalPeriod;

			}
			catch(Exception ex)
			{
				// Any failure in the dialog or the date arithmetic is logged, and the field keeps
				// whatever it already held.
				Logger.GetInstance().Log(ex.Message,"ChangeDate",this.GetType().ToString());
			}		
		}


		private void cbxSiteList_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			try
			{
				// The session gets the site code from m_ObjSiteArr at the selected index. The
				// control gets the code that DBGlobals reads from the combo and its dataset.
				int siteCd = m_ObjSiteArr[cbxSiteList.SelectedIndex].SiteCode;
				Globals.GetInstance().SessionInfo["Site"] = siteCd;

				m_strSiteCode = DBGlobals.GetSelectedSiteCode(cbxSiteList,m_SiteDS);
				siteCd = Convert.ToInt32(m_strSiteCode);
				this.axSVChartControl.SiteCode = siteCd;	
				this.m_ObjSelectedSite = m_ObjSiteArr[cbxSiteList.SelectedIndex];
				this.m_CurrentSiteIndex = cbxSiteList.SelectedIndex;
				string strSetting = "";
				string strFormat = "";
				string orderBy = "";
				string tmpDrvName = "";
				// Only two setting texts give a driver ordering. Any other value leaves orderBy
				// empty.
				strSetting = Convert.ToString(Globals.GetInstance().Settings["DriverReferenceName"]).Trim();
				if (strSetting.Equals("Driver Code,Surname forename Order by reference"))
				{
					orderBy = "ORDER BY KF_DRV_ID_NO";
					strFormat = "Driver Code,Surname";
				}
				else if (strSetting.Equals("Name,Driver Code  Order By Surname, Forname"))
				{
					orderBy = "ORDER BY KF_SUR_NM,KF_FOR_NM";
					strFormat = "Name,Driver Code";
				}
				m_ObjTachographBO.GetDriverList(siteCd, ref m_ObjDriverArr, orderBy);

				for (int l=0; l<m_ObjDriverArr.Length; l++)
				{
					tmpDrvName = strFormat;
					tmpDrvName = tmpDrvName.Replace("DRIVER CODE",m_ObjDriverArr[l].Reference);
					tmpDrvName = tmpDrvName.Replace("SURNAME",m_ObjDriverArr[l].SurName);
					tmpDrvName = tmpDrvName.Replace("FORENAME",m_ObjDriverArr[l].ForeName);
					tmpDrvName = tmpDrvName.Replace("NAME", m_ObjDriverArr[l].SurName + ", " + m_ObjDriverArr[l].ForeName);
				}	
				// Setting the chart code to -1 clears the selected chart before the control is
				// asked to copy its charts data for the new site.
				m_ObjSelectedChart.ChartCode = -1;
				this.axSVChartControl.CopyChartsData();
				Logger.GetInstance().Log("Selecting Site", "OnSiteSelected",this.GetType().ToString());
			}
			catch (Exception ex)
			{
				// A failure is logged under the same name as the success message, and the earlier
				// assignments in the try block stay in place.
				Logger.GetInstance().Log(ex.Message,"OnSiteSelected",this.GetType().ToString());
			}
        }
		private void axSVChartControlChartDeleted(object sender, System.EventArgs e)
		{
		}

		private void axSVChartControl_ChartDeleted(object sender, System.EventArgs e)
		{
		}
		private void cmdSave_Click(object sender, System.EventArgs e)
		{
			SaveScannerCharts();
		}

		private void SaveScannerCharts()
		{
			// Saving always goes through the control. OptiScan is stopped only when bKillOptiScan
			// is set, and the flag is then cleared so the stop happens once per setting.
			axSVChartControl.SaveScannerCharts();
			if(bKillOptiScan)
			{
				axSVChartControl.KillOptiScan();
				bKillOptiScan = false;
			}
		}
	}
}
