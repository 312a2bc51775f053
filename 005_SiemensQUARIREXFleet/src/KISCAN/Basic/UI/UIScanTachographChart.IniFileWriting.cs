/*
 * Builds a scanner profile in m_Profile from three sources: local-machine registry values,
 * tachograph and chart rows loaded through m_ObjTachographBO, and color settings held by Globals.
 * WriteOptiScanIniFile fills the CONFIGURATION section, then one numbered section per tachograph
 * type and per chart specification. It then writes the SCANNER and CALIBRATION coordinates and
 * fixed "SAVE SCANNER" coordinates. It ends with a color section and a "SAVE COLORS" section.
 * ConvertToHexColor supplies the activity colors by turning an "R,G,B" setting into a "$00BBGGRR"
 * string. Each call replaces the class-level datasets dsTachoTypes and dsChartTypes, so other code
 * that uses them sees the data from the latest call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using System.Data;
using System.Resources;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// This class is used to Scan the charts and save them to databse and 
	/// send the charts to amova
	/// </summary>
	public partial class UIScanTachographChart : System.Windows.Forms.Form
	{
		#region This Function is used to Write the Ini file which holds the chart types and Chart Colors
		/// <summary>
		/// This Function is used to Write the Ini file which holds the chart types and Chart Colors
		/// </summary>
		private void WriteOptiScanIniFile()
		{
			int i;
			int J;
			string strTemp;
			// Receives the result code of each business-layer load below.
			int lSQLCODE;
			string strColorValues;

			m_TLogger1.Log("Writing Ini file");

			// Fresh datasets are created on every call, so rows from an earlier call never mix
			// with the ones loaded here.
			dsTachoTypes = new DataSet();
			dsChartTypes = new DataSet();

			// ecriture du fichier INI contenant la taille de page
			String sValue="";

			// Only the CONFIGURATION reads below are guarded by this block. Any exception from a
			// registry read, from Trim or from SetValue ends up in the catch, which treats the
			// profile as unusable.
			try
			{
				// Every value is trimmed before it is stored, so padding held in the registry
				// never reaches the profile. A read that yields no string would make Trim throw
				// into the catch below.
				sValue = RegistryHandler.ReadValueLM("PageWidth", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Configuration").Trim();
				m_Profile.SetValue("CONFIGURATION", "PageWidth", sValue);

				sValue = RegistryHandler.ReadValueLM("PageLength", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Configuration").Trim();
				m_Profile.SetValue("CONFIGURATION", "PageLength", sValue);

				sValue = RegistryHandler.ReadValueLM("Read Radius", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Configuration").Trim();
				m_Profile.SetValue("CONFIGURATION", "Read Radius", sValue);

				sValue = RegistryHandler.ReadValueLM("Resolution", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Configuration").Trim();
				m_Profile.SetValue("CONFIGURATION", "Resolution", sValue);

				sValue = RegistryHandler.ReadValueLM("Get KM", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Configuration").Trim();
				m_Profile.SetValue("CONFIGURATION", "Get KM", sValue);

				sValue = RegistryHandler.ReadValueLM("Test KM", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Configuration").Trim();
				m_Profile.SetValue("CONFIGURATION", "Test KM", sValue);

				sValue = RegistryHandler.ReadValueLM("MaxPrecision", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Configuration").Trim();
				m_Profile.SetValue("CONFIGURATION", "MaxPrecision", sValue);

				sValue = RegistryHandler.ReadValueLM("Save Calibrate", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Configuration").Trim();
				m_Profile.SetValue("CONFIGURATION", "Save Calibrate", sValue);

				sValue = RegistryHandler.ReadValueLM("Save the calibration", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Configuration").Trim();
				m_Profile.SetValue("CONFIGURATION", "Save the calibration", sValue);

				sValue = RegistryHandler.ReadValueLM("DebugScanner", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Configuration").Trim();
				m_Profile.SetValue("CONFIGURATION", "DebugScanner", sValue);

				sValue = RegistryHandler.ReadValueLM("GraphicAngCorrection", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Configuration").Trim();
				m_Profile.SetValue("CONFIGURATION", "GraphicAngCorrection", sValue);

				sValue = RegistryHandler.ReadValueLM("DefaultAngularCorrection", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Configuration").Trim();
				m_Profile.SetValue("CONFIGURATION", "DefaultAngularCorrection", sValue);
				sValue = RegistryHandler.ReadValueLM("MaxAngularCorrection", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Configuration").Trim();
				m_Profile.SetValue("CONFIGURATION", "MaxAngularCorrection", sValue);

				sValue = RegistryHandler.ReadValueLM("InvertVanilla", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Configuration").Trim();
				m_Profile.SetValue("CONFIGURATION", "InvertVanilla", sValue);

				sValue = RegistryHandler.ReadValueLM("SelectSource", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Configuration").Trim();
				m_Profile.SetValue("CONFIGURATION", "SelectSource", sValue);


				sValue = RegistryHandler.ReadValueLM("MultiActivityChange", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Configuration").Trim();
				m_Profile.SetValue("CONFIGURATION", "MultiActivityChange", sValue);

				sValue = RegistryHandler.ReadValueLM("SleepTempoScan", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Configuration").Trim();
				m_Profile.SetValue("CONFIGURATION", "SleepTempoScan", sValue);

				// Threshold and MemoryTransfer are read from the parent Scanner key, not from its
				// Configuration subkey like the values above.
				sValue = RegistryHandler.ReadValueLM("Threshold", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner").Trim();
				m_Profile.SetValue("CONFIGURATION", "Threshold", sValue);

				sValue = RegistryHandler.ReadValueLM("MemoryTransfer", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner").Trim();
				// The profile key is written as "Memorytransfer", while the registry value is read
				// as "MemoryTransfer".
				m_Profile.SetValue("CONFIGURATION", "Memorytransfer", sValue);

			}
			catch (Exception ex)
			{
				// The full exception text is logged before the localized stop message is shown,
				// because the message box itself gives no detail.
				m_TLogger1.Log(ex.ToString());
				MessageBox.Show(
					ResourceHandler.GetValue("TCO.IDS_SCANNERINIFILECHANGES",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("TCO.IDS_APPLICATION_NAME",Globals.GetInstance().Culture),
					MessageBoxButtons.OK,MessageBoxIcon.Stop);
				// Asks the application to close after the user acknowledges the message.
				Application.Exit();
			}

			// A fixed value, written regardless of registry or database content.
			m_Profile.SetValue("CONFIGURATION", "Tachograph", "2*0");

			// Fills dsTachoTypes through the ref parameter.
			lSQLCODE = m_ObjTachographBO.GetTachographTypeSettings(ref dsTachoTypes);

			// The count comes from the table named KT_TACHOGRAPH_TYPES, but the loop below reads
			// Tables[0]. Both must be the same table for the count and the sections to agree.
			strTemp = System.Convert.ToString(dsTachoTypes.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count);
			m_Profile.SetValue("CONFIGURATION", "Tachograph number", strTemp);

			int nNoRows = 0;
            nNoRows = dsTachoTypes.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count;
			// Sections are numbered from 1. With three rows, "Tachograph number" is "3" and rows
			// 0, 1 and 2 become sections "TACHOGRAPH 1", "TACHOGRAPH 2" and "TACHOGRAPH 3".
			for (i = 0; i < nNoRows; i++)
			{
				// J walks the columns in order from 0 to 11 and is reset for each row. The key
				// written for each value therefore depends on the column order returned by
				// GetTachographTypeSettings.
				J = 0;
				m_Profile.SetValue("TACHOGRAPH " + System.Convert.ToString(i + 1), "Name", dsTachoTypes.Tables[0].Rows[i][J++].ToString());
				m_Profile.SetValue("TACHOGRAPH " + System.Convert.ToString(i + 1), "MinJKm", dsTachoTypes.Tables[0].Rows[i][J++].ToString());
				m_Profile.SetValue("TACHOGRAPH " + System.Convert.ToString(i + 1), "MaxJKm", dsTachoTypes.Tables[0].Rows[i][J++].ToString());
				m_Profile.SetValue("TACHOGRAPH " + System.Convert.ToString(i + 1), "MinJ", dsTachoTypes.Tables[0].Rows[i][J++].ToString());
				m_Profile.SetValue("TACHOGRAPH " + System.Convert.ToString(i + 1), "MaxJ", dsTachoTypes.Tables[0].Rows[i][J++].ToString());
				m_Profile.SetValue("TACHOGRAPH " + System.Convert.ToString(i + 1), "MinJConso", dsTachoTypes.Tables[0].Rows[i][J++].ToString());
				m_Profile.SetValue("TACHOGRAPH " + System.Convert.ToString(i + 1), "MaxJConso", dsTachoTypes.Tables[0].Rows[i][J++].ToString());
				m_Profile.SetValue("TACHOGRAPH " + System.Convert.ToString(i + 1), "Conso", dsTachoTypes.Tables[0].Rows[i][J++].ToString());
				// The last four columns (indexes 8 to 11) get their key names from ReadFromOptTxt,
				// taken in descending order 7, 6, 5, 4.
				m_Profile.SetValue("TACHOGRAPH " + System.Convert.ToString(i + 1), ReadFromOptTxt(7), dsTachoTypes.Tables[0].Rows[i][J++].ToString());
                m_Profile.SetValue("TACHOGRAPH " + System.Convert.ToString(i + 1), ReadFromOptTxt(6), dsTachoTypes.Tables[0].Rows[i][J++].ToString());
                m_Profile.SetValue("TACHOGRAPH " + System.Convert.ToString(i + 1), ReadFromOptTxt(5), dsTachoTypes.Tables[0].Rows[i][J++].ToString());
                m_Profile.SetValue("TACHOGRAPH " + System.Convert.ToString(i + 1), ReadFromOptTxt(4), dsTachoTypes.Tables[0].Rows[i][J++].ToString());
			}

			// lecture des types de feuille
			dsChartTypes.Clear();
			// Fills dsChartTypes through the ref parameter after it has been cleared.
			lSQLCODE = m_ObjTachographBO.GetChartTypeSettings(ref dsChartTypes);
			// One is subtracted because the loop below skips row 0. With five rows the count
			// written is "4", and rows 1 to 4 become "chart spec 1" to "chart spec 4". An empty
			// table gives "-1" and no sections.
			strTemp = (dsChartTypes.Tables["KT_CHART_SPECIFICATION_MASTER"].Rows.Count-1).ToString();

			m_Profile.SetValue("CONFIGURATION", "Number of chart specs", strTemp);

			// NewSleepTempo has its own guard so that a failed read does not stop the method. The
			// catch logs the error and stores "0" instead.
			try
			{
				sValue = RegistryHandler.ReadValueLM("NewSleepTempo", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Configuration").Trim();
				m_Profile.SetValue("CONFIGURATION", "NewSleepTempo", sValue);
			}
			catch (Exception ex)
			{
				m_TLogger1.Log(ex.ToString());
				m_Profile.SetValue("CONFIGURATION", "NewSleepTempo", "0");
			}

			//Start with 1 because the query retrieves an extra non existing one at first position
			nNoRows = dsChartTypes.Tables["KT_CHART_SPECIFICATION_MASTER"].Rows.Count;
			// The section number is the row index itself, so row 1 is "chart spec 1". Each row
			// supplies 13 columns, read in order 0 to 12.
			for (i = 1; i < nNoRows; i++)
			{
				J = 0;
				m_Profile.SetValue("chart spec " + System.Convert.ToString(i), "Name", dsChartTypes.Tables[0].Rows[i][J++].ToString());
				m_Profile.SetValue("chart spec " + System.Convert.ToString(i), "LNW", dsChartTypes.Tables[0].Rows[i][J++].ToString());
				m_Profile.SetValue("chart spec " + System.Convert.ToString(i), "MNW", dsChartTypes.Tables[0].Rows[i][J++].ToString());
				m_Profile.SetValue("chart spec " + System.Convert.ToString(i), "LNE", dsChartTypes.Tables[0].Rows[i][J++].ToString());
				m_Profile.SetValue("chart spec " + System.Convert.ToString(i), "MNE", dsChartTypes.Tables[0].Rows[i][J++].ToString());
				m_Profile.SetValue("chart spec " + System.Convert.ToString(i), "LSW", dsChartTypes.Tables[0].Rows[i][J++].ToString());
				m_Profile.SetValue("chart spec " + System.Convert.ToString(i), "MSW", dsChartTypes.Tables[0].Rows[i][J++].ToString());
				m_Profile.SetValue("chart spec " + System.Convert.ToString(i), "LSE", dsChartTypes.Tables[0].Rows[i][J++].ToString());
				m_Profile.SetValue("chart spec " + System.Convert.ToString(i), "MSE", dsChartTypes.Tables[0].Rows[i][J++].ToString());
				m_Profile.SetValue("chart spec " + System.Convert.ToString(i), "CN", dsChartTypes.Tables[0].Rows[i][J++].ToString());
				m_Profile.SetValue("chart spec " + System.Convert.ToString(i), "CE", dsChartTypes.Tables[0].Rows[i][J++].ToString());
				m_Profile.SetValue("chart spec " + System.Convert.ToString(i), "CW", dsChartTypes.Tables[0].Rows[i][J++].ToString());
                m_Profile.SetValue("chart spec " + System.Convert.ToString(i), "CS", dsChartTypes.Tables[0].Rows[i][J++].ToString());
			}

			// lecture du positionnement des X1, X2, Y1, Y2
			sValue = RegistryHandler.ReadValueLM("X1", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner").Trim();
			// These SCANNER reads, and the CALIBRATION reads further down, are outside any try. An
			// exception here therefore propagates to the caller, and the profile is left partly
			// written.
			m_Profile.SetValue("SCANNER", "X1", sValue);

			sValue = RegistryHandler.ReadValueLM("Y1", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner").Trim();
			m_Profile.SetValue("SCANNER", "Y1", sValue);

			sValue = RegistryHandler.ReadValueLM("X2", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner").Trim();
			m_Profile.SetValue("SCANNER", "X2", sValue);

			sValue = RegistryHandler.ReadValueLM("Y2", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner").Trim();
            m_Profile.SetValue("SCANNER", "Y2", sValue);

            sValue = RegistryHandler.ReadValueLM("X3", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner").Trim();
            m_Profile.SetValue("SCANNER", "X3", sValue);

            sValue = RegistryHandler.ReadValueLM("Y3", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner").Trim();
            m_Profile.SetValue("SCANNER", "Y3", sValue);

            sValue = RegistryHandler.ReadValueLM("X4", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner").Trim();
            m_Profile.SetValue("SCANNER", "X4", sValue);

            sValue = RegistryHandler.ReadValueLM("Y4", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner").Trim();
            m_Profile.SetValue("SCANNER", "Y4", sValue);

            sValue = RegistryHandler.ReadValueLM("X5", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner").Trim();
            m_Profile.SetValue("SCANNER", "X5", sValue);

            sValue = RegistryHandler.ReadValueLM("Y5", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner").Trim();
            m_Profile.SetValue("SCANNER", "Y5", sValue);

            sValue = RegistryHandler.ReadValueLM("X6", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner").Trim();
            m_Profile.SetValue("SCANNER", "X6", sValue);

            sValue = RegistryHandler.ReadValueLM("Y6", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner").Trim();
            m_Profile.SetValue("SCANNER", "Y6", sValue);

			// The six "SAVE SCANNER" points are constants and are written on every call, whatever
			// the registry holds for the SCANNER section above.
			m_Profile.SetValue("SAVE SCANNER", "X1", "5740");
			m_Profile.SetValue("SAVE SCANNER", "Y1", "4750");
			m_Profile.SetValue("SAVE SCANNER", "X2", "15799");
			m_Profile.SetValue("SAVE SCANNER", "Y2", "4813");
            m_Profile.SetValue("SAVE SCANNER", "X3", "5728");
            m_Profile.SetValue("SAVE SCANNER", "Y3", "14872");
            m_Profile.SetValue("SAVE SCANNER", "X4", "15824");
            m_Profile.SetValue("SAVE SCANNER", "Y4", "14884");
            m_Profile.SetValue("SAVE SCANNER", "X5", "5728");
            m_Profile.SetValue("SAVE SCANNER", "Y5", "24968");
            m_Profile.SetValue("SAVE SCANNER", "X6", "15786");
            m_Profile.SetValue("SAVE SCANNER", "Y6", "24981");

            sValue = RegistryHandler.ReadValueLM("X1", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration").Trim();
            // Same six X/Y points as the SCANNER section, but read from the Calibration subkey.
            m_Profile.SetValue("CALIBRATION", "X1", sValue);

            sValue = RegistryHandler.ReadValueLM("Y1", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration").Trim();
            m_Profile.SetValue("CALIBRATION", "Y1", sValue);

            sValue = RegistryHandler.ReadValueLM("X2", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration").Trim();
            m_Profile.SetValue("CALIBRATION", "X2", sValue);

            sValue = RegistryHandler.ReadValueLM("Y2", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration").Trim();
            m_Profile.SetValue("CALIBRATION", "Y2", sValue);

            sValue = RegistryHandler.ReadValueLM("X3", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration").Trim();
            m_Profile.SetValue("CALIBRATION", "X3", sValue);

            sValue = RegistryHandler.ReadValueLM("Y3", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration").Trim();
            m_Profile.SetValue("CALIBRATION", "Y3", sValue);

            sValue = RegistryHandler.ReadValueLM("X4", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration").Trim();
            m_Profile.SetValue("CALIBRATION", "X4", sValue);

            sValue = RegistryHandler.ReadValueLM("Y4", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration").Trim();
            m_Profile.SetValue("CALIBRATION", "Y4", sValue);

            sValue = RegistryHandler.ReadValueLM("X5", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration").Trim();
            m_Profile.SetValue("CALIBRATION", "X5", sValue);

            sValue = RegistryHandler.ReadValueLM("Y5", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration").Trim();
            m_Profile.SetValue("CALIBRATION", "Y5", sValue);

            sValue = RegistryHandler.ReadValueLM("X6", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration").Trim();
            m_Profile.SetValue("CALIBRATION", "X6", sValue);

            sValue = RegistryHandler.ReadValueLM("Y6", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration").Trim();
            m_Profile.SetValue("CALIBRATION", "Y6", sValue);

			// The color section's name comes from ReadFromOptTxt(136). The values here are fixed
			// strings and are written exactly as given, including the leading "=" on Trait.
			m_Profile.SetValue(ReadFromOptTxt(136), "Trait", "=$999999");
			m_Profile.SetValue(ReadFromOptTxt(136), "Fond", "$FFFFFF");
			m_Profile.SetValue(ReadFromOptTxt(136), "Tour", "$00FF00");
			m_Profile.SetValue(ReadFromOptTxt(136), "CalActif", "$FF0000");
			m_Profile.SetValue(ReadFromOptTxt(136), "CalTrait", "$0000FF");
			m_Profile.SetValue(ReadFromOptTxt(136), "ManuRep", "$0000FF");
			m_Profile.SetValue(ReadFromOptTxt(136), "Conso", "$00FF00");
			// Fixed black entry, keyed by ReadFromOptTxt(131), the same key used in "SAVE COLORS"
			// below.
			m_Profile.SetValue(ReadFromOptTxt(136), ReadFromOptTxt(131), "$000000");
			// Reused for all four activity colors. Each ConvertToHexColor call assigns the whole
			// string, so no earlier value carries over.
			String sHexColor="";
			
			// Driving Colour
			strColorValues = Globals.GetInstance().Settings["AbbrForDriving"].ToString();
			// The setting must hold "R,G,B" text. For example, "255,0,0" becomes "$000000FF". The
			// settings keys are used exactly as spelled, including "AddrForActiveTime" below.
			ConvertToHexColor(strColorValues, ref sHexColor);
			// Keys 135 down to 132 are paired with driving, active, passive and resting time in
			// that order. The same keys appear in "SAVE COLORS" with constant colors.
			m_Profile.SetValue(ReadFromOptTxt(136), ReadFromOptTxt(135), sHexColor);

			// ActiveTime Colour
			strColorValues = Globals.GetInstance().Settings["AddrForActiveTime"].ToString();
			ConvertToHexColor(strColorValues, ref sHexColor);
			m_Profile.SetValue(ReadFromOptTxt(136), ReadFromOptTxt(134), sHexColor);

			// PassiveTime Colour
			strColorValues = Globals.GetInstance().Settings["AbbrForPassiveTime"].ToString();
			ConvertToHexColor(strColorValues, ref sHexColor);
			m_Profile.SetValue(ReadFromOptTxt(136), ReadFromOptTxt(133), sHexColor);

			// RestingTime Colour
			strColorValues = Globals.GetInstance().Settings["AbbrForRestingTime"].ToString();
			ConvertToHexColor(strColorValues, ref sHexColor);
			m_Profile.SetValue(ReadFromOptTxt(136), ReadFromOptTxt(132), sHexColor);

			// These fixed entries use the eight-digit "$00RRGGBB"-style form, the same shape that
			// ConvertToHexColor produces.
			m_Profile.SetValue(ReadFromOptTxt(136), "Line", "$00C0C0C0");
			m_Profile.SetValue(ReadFromOptTxt(136), "Background", "$00FFFFFF");
			m_Profile.SetValue(ReadFromOptTxt(136), "Around", "$00008000");
			m_Profile.SetValue(ReadFromOptTxt(136), "Cons.", "$00008000");

			// "SAVE COLORS" repeats the color keys with constant values only. Unlike the live
			// color section, it does not read the Globals settings.
			m_Profile.SetValue("SAVE COLORS", "Trait", "=$999999");
			m_Profile.SetValue("SAVE COLORS", "Fond", "$FFFFFF");
			m_Profile.SetValue("SAVE COLORS", "Tour", "$00FF00");
			m_Profile.SetValue("SAVE COLORS", "CalActif", "$FF0000");
			m_Profile.SetValue("SAVE COLORS", "CalTrait", "$0000FF");
			m_Profile.SetValue("SAVE COLORS", "ManuRep", "$0000FF");
			m_Profile.SetValue("SAVE COLORS", "Conso", "$00FF00");
			m_Profile.SetValue("SAVE COLORS", ReadFromOptTxt(131), "$000000");
			m_Profile.SetValue("SAVE COLORS", ReadFromOptTxt(132), "$00FF00");
			m_Profile.SetValue("SAVE COLORS", ReadFromOptTxt(133), "$0000FF");
			m_Profile.SetValue("SAVE COLORS", ReadFromOptTxt(134), "$FF0000");
			m_Profile.SetValue("SAVE COLORS", ReadFromOptTxt(135), "$FF00FF");
			// Logged only when no exception has escaped. The unguarded reads above would skip this
			// line.
			m_TLogger1.Log("Writing Ini file successful");

		}

		#endregion

		/// <summary>
		/// This function converts RGB Color values to Hex Color
		/// </summary>
		/// <param name="strColorValues">RGB Color values as ','(Comma) seperated</param>
		/// <param name="strFinalHexClr">returns Converted Hex Color</param>
		private void ConvertToHexColor(string strColorValues,ref string strFinalHexClr)
		{
			String[] arrColorvalues = new String[3];
			int intR,intG,intB;
			String strHexR="",strHexG="",strHexB="";

			// The text must hold at least three comma-separated parts, or the indexing below
			// throws IndexOutOfRangeException. Extra parts are ignored.
			arrColorvalues = strColorValues.Split(',');

			// Convert.ToInt32 throws FormatException on empty or non-numeric parts. It accepts
			// surrounding spaces, so "255, 128, 0" parses.
			intR = Convert.ToInt32(arrColorvalues[0]);
			intG = Convert.ToInt32(arrColorvalues[1]);
			intB = Convert.ToInt32(arrColorvalues[2]);

			// Pads single hex digits to two characters, so 10 becomes "0A" and 0 becomes "00".
			// Values from 0 to 255 always give exactly two digits.
			if(intR<16)
				strHexR = "0";
			strHexR += intR.ToString("X");

			if(intG<16)
				strHexG = "0";
			strHexG += intG.ToString("X");

			if(intB<16)
				strHexB = "0";
			strHexB += intB.ToString("X"); 

			// Components are written in blue, green, red order after a "$00" prefix. For example,
			// "255,128,0" gives R "FF", G "80" and B "00", so the result is "$000080FF".
			strFinalHexClr = "$00";
			strFinalHexClr += strHexB+strHexG+strHexR;
		}
	}
}
