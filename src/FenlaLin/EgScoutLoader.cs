/*
 * Reads a fixed-width SCOUT text file line by line and groups its lines into one well at a time.
 * Each well is written to Oracle tables whose names start with the dataset text, using insert
 * statements built by hand. The form's Load event resets the buffers. The Load button sets up
 * logging and the parser's login, then runs ParseSCOUT. A type 1 line starts a new well: it first
 * writes the previous well through Load_SCOUT_Data and then clears the child lists. Types 3 to 7
 * add child rows stamped with the current header refnum, and the last well is written once the
 * file ends.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;

using EgDbMgrCommon;
using static EgDbMgrCommon.CommonType;

namespace FenlaLin
{
	/// <summary>
	/// Summary description for EgScoutLoader.
	/// </summary>
	public class EgScoutLoader : cDbMgrLoader
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Created only in ThreadProc, so every Load_* method needs ThreadProc to have run first.
		/// </summary>
		private DBMgrOracle m_dbOracle;
		/// <summary>
		/// Parser for single record lines; it also turns bottom-hole offsets into a latitude and
		/// longitude.
		/// </summary>
		private EgOOSA_IO m_eEgSCOUT = new EgOOSA_IO();

		/// <summary>
		/// Single-row records for the current well, filled by Parse_Well_Header; each type 1 line
		/// overwrites them.
		/// </summary>
		private WEH_HDR_STRUCT m_weh_hdr;
		private WELL_HDR_STRUCT m_well_hdr;
		private WELL_LOC_STRUCT m_well_loc;
		private WELL_OFFSHORE_STRUCT m_well_offshore;
		private WEH_MAINT_STRUCT m_weh_maint;

		private WEH_CASCOMP_STRUCT m_weh_cascomp;
		/// <summary>
		/// Child-row buffers for the current well; each new header line clears them after the
		/// previous well has been written.
		/// </summary>
		private List<WEH_SPBHLOC_STRUCT> m_weh_spbhloc;
		private List<WEH_ABHLOC_STRUCT> m_weh_abhloc;
		private List<WEH_CASE_INFO_STRUCT> m_weh_case;
		private List<WEH_COMP_INFO_STRUCT> m_weh_comp;
		private List<WEH_DRLG_INFO_STRUCT> m_weh_drlg;
		/// <summary>
		/// Lat/lon points taken only from type 3 lines; Load_WELL_LOC uses them to work out the
		/// bottom location.
		/// </summary>
		private List<LAT_LON_STRUCT> m_lis_LatLon_spbhloc;
		private List<LAT_LON_STRUCT> m_lis_LatLon_abhloc;
		/// <summary>
		/// Set once a header has been parsed, so the final well is written after the read loop
		/// ends.
		/// </summary>
		private bool m_bLoadData;
		/// <summary>
		/// Nothing in this class sets it false, so WELL_LOC always derives its bottom coordinates
		/// here.
		/// </summary>
		private bool m_bNeedBottLoc = true;
		/// <summary>
		/// Gates every Load_* method and the refnum lookup; nothing in this class assigns it after
		/// it is declared.
		/// </summary>
		private bool bGoForward = true;

		/// <summary>
		/// Count of header lines seen in the current parse, passed to SetProgress as each well
		/// starts.
		/// </summary>
		private int nOOSA;

		#region variables for unix lib calls
		UnixLib m_EgLibWell;
		#endregion

		/// <summary>
		/// The controls set up in InitializeComponent are not declared in this class, so they come
		/// from cDbMgrLoader.
		/// </summary>
		public EgScoutLoader()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only a true disposing call releases the component container; the base class is
			// disposed in both cases.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();
			tbRecordDone.Text = "0";
			buLoad.Click += new EventHandler(buOK_Click);
			tbRecords.Text = "0";
			progressBar1.Maximum = 1;
			progressBar1.Minimum = 1;
			progressBar1.Step = 1;
			progressBar1.Value = 1;
			cb_FileProcessing.Size = new System.Drawing.Size(157, 23);
			comboBoxDS.Size = new System.Drawing.Size(216, 23);
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			ClientSize = new System.Drawing.Size(730, 349);
			Name = "EgScoutLoader";
			Text = "EgScoutLoader";
			Load += new EventHandler(EgScoutLoader_Load);
			ResumeLayout(false);
			PerformLayout();

		}

		/// <summary>
		/// Runs each time the dialog opens, so a reopened dialog starts with empty buffers.
		/// </summary>
		private void EgScoutLoader_Load(object sender, EventArgs e)
		{
			INITIALIZE();
			GetOOSARecordCount();
		}

		/// <summary>
		/// Opens the database manager with the base class's credentials before the modal dialog
		/// shows. After the dialog closes, it reports back through callback with the value 1.
		/// </summary>
		public void ThreadProc()
		{
			m_dbOracle = new DBMgrOracle(m_UID, m_PWD, m_DB);
			ShowDialog();
			if (callback != null) callback(1);

		}

		/// <summary>
		/// The logger must be set up before ParseSCOUT runs, because every Load_* method writes
		/// failed statements to m_cEgLog.
		/// </summary>
		private void buOK_Click(object sender, EventArgs e)
		{
			Setup_DbLoaderLog("SCOUT");
			m_eEgSCOUT.SetLogin(m_UID, m_PWD, m_DB);
			this.ParseSCOUT();

		}

		/// <summary>
		/// Creates any list that is still null, then empties every list and replaces all six
		/// single-row records. ParseSCOUT calls it again, so a second Load click does not carry
		/// rows over from an earlier run.
		/// </summary>
		private void INITIALIZE()
		{
			if (m_weh_spbhloc == null)
			{
				m_weh_spbhloc = new List<WEH_SPBHLOC_STRUCT>();
			}
			if (m_weh_abhloc == null)
			{
				m_weh_abhloc = new List<WEH_ABHLOC_STRUCT>();
			}
			if (m_weh_case == null)
			{
				m_weh_case = new List<WEH_CASE_INFO_STRUCT>();
			}
			if (m_weh_comp == null)
			{
				m_weh_comp = new List<WEH_COMP_INFO_STRUCT>();
			}
			if (m_weh_drlg == null)
			{
				m_weh_drlg = new List<WEH_DRLG_INFO_STRUCT>();
			}
			if (m_lis_LatLon_spbhloc == null)
			{
				m_lis_LatLon_spbhloc = new List<LAT_LON_STRUCT>();
			}
			if (m_lis_LatLon_abhloc == null)
			{
				m_lis_LatLon_abhloc = new List<LAT_LON_STRUCT>();
			}

			if (m_weh_spbhloc != null && m_weh_spbhloc.Count > 0)
			{
				m_weh_spbhloc.Clear();
			}
			if (m_weh_abhloc != null && m_weh_abhloc.Count > 0)
			{
				m_weh_abhloc.Clear();
			}
			if (m_weh_case != null && m_weh_case.Count > 0)
			{
				m_weh_case.Clear();
			}
			if (m_weh_comp != null && m_weh_comp.Count > 0)
			{
				m_weh_comp.Clear();
			}
			if (m_weh_drlg != null && m_weh_drlg.Count > 0)
			{
				m_weh_drlg.Clear();
			}
			if (m_lis_LatLon_spbhloc != null && m_lis_LatLon_spbhloc.Count > 0)
			{
				m_lis_LatLon_spbhloc.Clear();
			}
			if (m_lis_LatLon_abhloc != null && m_lis_LatLon_abhloc.Count > 0)
			{
				m_lis_LatLon_abhloc.Clear();
			}

			m_weh_hdr = new WEH_HDR_STRUCT();
			m_well_hdr = new WELL_HDR_STRUCT();
			m_well_loc = new WELL_LOC_STRUCT();
			m_well_offshore = new WELL_OFFSHORE_STRUCT();
			m_weh_maint = new WEH_MAINT_STRUCT();
			m_weh_cascomp = new WEH_CASCOMP_STRUCT();
		}

		/// <summary>
		/// Writes the maintenance row under the WEH_HDR refnum. PROSPECT_CODE is left unquoted, so
		/// it must format as a number.
		/// </summary>
		public void Load_WEH_MAINT()
		{
			if (! bGoForward) return;
			string strTmpHold = "insert into " + m_DS_Text + "_WEH_MAINT (";
			string colname = "REFNUM, REACTIV_DATE, PROSPECT_CODE, PROSPECT_NAME)";
			strTmpHold += colname + " values(";
			try
			{
				strTmpHold += m_weh_maint.REFNUM + ",";
				// A date field holding any space counts as blank and becomes NULL. For example,
				// "20030115" becomes to_date('20030115', 'yyyymmdd').
				if (m_weh_maint.REACTIV_DATE.Contains(" "))
				{
					strTmpHold += "NULL,";
				}
				else
				{
					strTmpHold += "to_date('" + m_weh_maint.REACTIV_DATE + "', 'yyyymmdd'),";
				}
				strTmpHold += m_weh_maint.PROSPECT_CODE + ",";
				strTmpHold += "'" + m_weh_maint.PROSPECT_NAME + "'";
				strTmpHold += ")";
				m_dbOracle.InsertRecordToTable(strTmpHold);

			}
			catch (System.Exception ex)
			{
				// The failed statement is logged and shown, and the method returns without
				// retrying.
				m_cEgLog.LogMsg(strTmpHold);
				MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Writes the location row under the WELL_HDR refnum; the surface coordinates are copied
		/// straight from the parsed header.
		/// </summary>
		public void Load_WELL_LOC()
		{
			if (! bGoForward) return;
			string strTmpHold = "insert into " + m_DS_Text + "_WELL_LOC (";
			string colname = "REFNUM, PRIORITY, LOCATION_TYPE, SURF_LAT27, SURF_LONG27, BOTT_LAT27, BOTT_LONG27)";
			strTmpHold += colname + " values(";
			try
			{
				strTmpHold += m_well_loc.REFNUM + ",";
				strTmpHold += m_well_loc.PRIORITY + ",";
				strTmpHold += "'" + m_well_loc.LOCATION_TYPE + "'" + ",";
				strTmpHold += m_well_loc.SURF_LAT27 + ",";
				strTmpHold += m_well_loc.SURF_LONG27 + ",";
				// The bottom location defaults to the surface point. If any type 3 line gave a
				// lat/lon, it is replaced by the value GetLatLonFromPBHLoc returns for that list.
				// With no type 3 points, bottom equals surface.
				if (m_bNeedBottLoc)
				{
					m_well_loc.BOTT_LAT27 = m_well_loc.SURF_LAT27;
					m_well_loc.BOTT_LONG27 = m_well_loc.SURF_LONG27;
					int n = m_lis_LatLon_spbhloc.Count;
					if (n > 0)
					{
						LAT_LON_STRUCT sLatLon = m_eEgSCOUT.GetLatLonFromPBHLoc(m_lis_LatLon_spbhloc);
						m_well_loc.BOTT_LAT27 = sLatLon.LAT;
						m_well_loc.BOTT_LONG27 = sLatLon.LON;
					}
				}
				strTmpHold += m_well_loc.BOTT_LAT27 + ",";
				strTmpHold += m_well_loc.BOTT_LONG27;
				strTmpHold += ")";
				m_dbOracle.InsertRecordToTable(strTmpHold);

			}
			catch (System.Exception ex)
			{
				m_cEgLog.LogMsg(strTmpHold);
				MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// An empty list is only logged to the debug log. More than one row is logged but still
		/// inserted.
		/// </summary>
		public void Load_WEH_COMP_INFO()
		{
			if (! bGoForward) return;
			int n = m_weh_comp.Count;
			if (n < 1)
			{
				m_cEgLogDbg.LogMsg("           **********");
				m_cEgLogDbg.LogMsg("Load_WEH_COMP_INFO - no record found");
				m_cEgLogDbg.LogMsg("Well ID = " + m_well_hdr.WELL_ID + ", refnum = " + m_weh_hdr.REFNUM);
				return;
			}
			if (n > 1)
			{
				m_cEgLogDbg.LogMsg("           **********");
				m_cEgLogDbg.LogMsg("Load_WEH_COMP_INFO - more than one record found");
				m_cEgLogDbg.LogMsg("Well ID = " + m_well_hdr.WELL_ID + ",  refnum = " + m_weh_hdr.REFNUM +
					",  count = " + n);
			}
			string strTmpHold = "";
			try
			{
				// One try block wraps the whole loop, so a failure on one completion skips every
				// row after it.
				for (int i = 0; i < n; i++)
				{
					strTmpHold = "insert into " + m_DS_Text + "_WEH_COMP_INFO ";
					strTmpHold += "(REFNUM,STATUS,COMP_DATE,COMP_NAME,SAND_NAME,TOP_OF_PERF, BASE_OF_PERF, INITIAL_PROD_GAS,";
					strTmpHold += " INITIAL_PROD_OIL, INITIAL_PROD_COND, INITIAL_PROD_SEDIMENT,";
					strTmpHold += " INITIAL_PROD_WATER, FLOWING_TUBING_PRESSURE, SHUT_IN_TUBING_PRESSURE,  CASING_PRESSURE,";
					strTmpHold += " GAS_OIL_RATIO,  GAS_CONDENSATE_RATIO, GRAVITY, CHOKE_SIZE";
					strTmpHold += ") ";
					strTmpHold += "values(";

					strTmpHold += m_weh_comp[i].REFNUM + ",";
					strTmpHold += "'" + m_weh_comp[i].STATUS + "',";
					if (m_weh_comp[i].COMP_DATE.Contains(" "))
					{
						strTmpHold += "NULL,";
					}
					else
					{
						strTmpHold += "to_date('" + m_weh_comp[i].COMP_DATE + "', 'yyyymmdd'),";
					}

					strTmpHold += "'" + m_weh_comp[i].COMP_NAME + "',";
					strTmpHold += "'" + m_weh_comp[i].SAND_NAME + "',";
					strTmpHold += m_weh_comp[i].TOP_OF_PERF + ",";
					strTmpHold += m_weh_comp[i].BASE_OF_PERF + ",";
					strTmpHold += m_weh_comp[i].INITIAL_PROD_GAS + ",";
					strTmpHold += m_weh_comp[i].INITIAL_PROD_OIL + ",";
					strTmpHold += m_weh_comp[i].INITIAL_PROD_COND + ",";
					strTmpHold += m_weh_comp[i].INITIAL_PROD_SEDIMENT + ",";
					strTmpHold += m_weh_comp[i].INITIAL_PROD_WATER + ",";
					strTmpHold += m_weh_comp[i].FLOWING_TUBING_PRESSURE + ",";
					strTmpHold += m_weh_comp[i].SHUT_IN_TUBING_PRESSURE + ",";
					strTmpHold += m_weh_comp[i].CASING_PRESSURE + ",";
					strTmpHold += m_weh_comp[i].GAS_OIL_RATIO + ",";
					strTmpHold += m_weh_comp[i].GAS_CONDENSATE_RATIO + ",";
					strTmpHold += m_weh_comp[i].GRAVITY + ",";
					strTmpHold += m_weh_comp[i].CHOKE_SIZE;
					strTmpHold += ")";
					m_dbOracle.InsertRecordToTable(strTmpHold);

					// Each completion also writes its CASCOMP child without a column list, so the
					// values must follow the table's column order.
					strTmpHold = "insert into " + m_DS_Text + "_WEH_CASCOMP values(";
					strTmpHold += m_weh_comp[i].CASCOMP.REFNUM + ",";
					strTmpHold += m_weh_comp[i].CASCOMP.REC_SEQ + ",";
					strTmpHold += "'" + m_weh_comp[i].CASCOMP.DATA_TYPE + "',";
					strTmpHold += "'" + m_weh_comp[i].CASCOMP.REMARK + "')";
					m_dbOracle.InsertRecordToTable(strTmpHold);
				}
			}
			catch (System.Exception ex)
			{
				m_cEgLog.LogMsg(strTmpHold);
				m_cEgLog.LogMsg(ex.ToString());
				MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Unlike the completion loader, the try block sits inside the loop here. A failed casing
		/// row is logged and the rest still load. An empty list returns without logging.
		/// </summary>
		public void Load_WEH_CASE_INFO()
		{
			if (! bGoForward) return;
			int n = m_weh_case.Count;
			if (n < 1)
			{
				return;
			}
			string strTmpHold = "";
			for (int i = 0; i < n; i++)
			{
				strTmpHold = "insert into " + m_DS_Text + "_WEH_CASE_INFO ";
				try
				{
					strTmpHold += "(REFNUM, CASING_TYPE, SIZE_AT_BASE, DEPTH_AT_TOP,";
					strTmpHold += " DEPTH_AT_BASE, PENETRATION_DEPTH, SACKS";
					strTmpHold += ") ";
					strTmpHold += "values(";
					strTmpHold += m_weh_case[i].REFNUM + ",";
					strTmpHold += "'" + m_weh_case[i].CASING_TYPE + "',";
					strTmpHold += m_weh_case[i].SIZE_AT_BASE + ",";
					strTmpHold += m_weh_case[i].DEPTH_AT_TOP + ",";
					strTmpHold += m_weh_case[i].DEPTH_AT_BASE + ",";
					strTmpHold += m_weh_case[i].PENETRATION_DEPTH + ",";
					strTmpHold += m_weh_case[i].SACKS;
					strTmpHold += ") ";
					m_dbOracle.InsertRecordToTable(strTmpHold);

					// Like the completion version, this insert has no column list and relies on
					// the CASCOMP table's column order.
					strTmpHold = "insert into " + m_DS_Text + "_WEH_CASCOMP values(";
					strTmpHold += m_weh_case[i].CASCOMP.REFNUM + ",";
					strTmpHold += m_weh_case[i].CASCOMP.REC_SEQ + ",";
					strTmpHold += "'" + m_weh_case[i].CASCOMP.DATA_TYPE + "',";
					strTmpHold += "'" + m_weh_case[i].CASCOMP.REMARK + "')";
					m_dbOracle.InsertRecordToTable(strTmpHold);


				}
				catch (System.Exception ex)
				{
					m_cEgLog.LogMsg(strTmpHold);
					m_cEgLog.LogMsg(ex.ToString());
					MessageBox.Show(ex.ToString());
				}
			}
		}

		/// <summary>
		/// Area, block extension, offset text, lease and datum values are quoted. Block numbers,
		/// offsets, water depth and elevation go in as numbers.
		/// </summary>
		public void Load_WELL_OFFSHORE()
		{

			if (! bGoForward) return;
			string strTmpHold = "insert into " + m_DS_Text + "_WELL_OFFSHORE (";
			try
			{
				strTmpHold += "REFNUM, SURF_AREA, SURF_BLOCK, SURF_BEXT, SURF_NS_OFFSET, SURF_NS_TEXT, SURF_EW_OFFSET, SURF_EW_TEXT,";
				strTmpHold += "BOTT_AREA, BOTT_BLOCK, BOTT_BEXT, LEASE_NUMBER, LEASE_TYPE, WATER_DEPTH, DRILLING_ELEVATION,";
				strTmpHold += "ELEVATION_DATUM)";
				strTmpHold += " values(";

				strTmpHold += m_well_offshore.REFNUM + ",";
				strTmpHold += "'" + m_well_offshore.SURF_AREA + "',";
				strTmpHold += m_well_offshore.SURF_BLOCK + ",";
				strTmpHold += "'" + m_well_offshore.SURF_BEXT + "',";
				strTmpHold += m_well_offshore.SURF_NS_OFFSET + ",";
				strTmpHold += "'" + m_well_offshore.SURF_NS_TEXT + "',";
				strTmpHold += m_well_offshore.SURF_EW_OFFSET + ",";
				strTmpHold += "'" + m_well_offshore.SURF_EW_TEXT + "',";

				strTmpHold += "'" + m_well_offshore.BOTT_AREA + "',";
				strTmpHold += m_well_offshore.BOTT_BLOCK + ",";
				strTmpHold += "'" + m_well_offshore.BOTT_BEXT + "',";

				strTmpHold += "'" + m_well_offshore.LEASE_NUMBER + "',";
				strTmpHold += "'" + m_well_offshore.LEASE_TYPE + "',";
				strTmpHold += m_well_offshore.WATER_DEPTH + ",";
				strTmpHold += m_well_offshore.DRILLING_ELEVATION + ",";
				strTmpHold += "'" + m_well_offshore.ELEVATION_DATUM + "'";
				strTmpHold += ")";
				m_dbOracle.InsertRecordToTable(strTmpHold);

			}
			catch (System.Exception ex)
			{
				m_cEgLog.LogMsg(strTmpHold);
				MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// The list always holds the row built from the header line, plus one row for each type 3
		/// line. So "more than one record" is logged whenever a well has type 3 lines.
		/// </summary>
		public void Load_WEH_SPBHLOC()
		{
			if (! bGoForward) return;
			string strTmpHold = "";
			int n = m_weh_spbhloc.Count;
			if (n < 1)
			{
				m_cEgLogDbg.LogMsg("           **********");
				m_cEgLogDbg.LogMsg("Load_WEH_SPBHLOC - no record found");
				m_cEgLogDbg.LogMsg("Well ID = " + m_well_hdr.WELL_ID + ", refnum = " + m_weh_hdr.REFNUM);
				return;
			}
			if (n > 1)
			{
				m_cEgLogDbg.LogMsg("           **********");
				m_cEgLogDbg.LogMsg("Load_WEH_SPBHLOC - more than one record found");
				m_cEgLogDbg.LogMsg("Well ID = " + m_well_hdr.WELL_ID + ",  refnum = " + m_weh_hdr.REFNUM +
					",  count = " + n);
			}
			for (int i = 0; i < n; i++)
			{
				// The try block is per row, so one bad row does not stop the rest.
				strTmpHold = "insert into " + m_DS_Text + "_WEH_SPBHLOC (";
				try
				{
					strTmpHold += "REFNUM, REC_SEQ, LOC_TYPE, NS_OFFSET, NS_DIR, EW_OFFSET, EW_DIR, AREA_CODE, BLK_NUM, BLK_EXT, REMARK) ";
					strTmpHold += " values(";
					strTmpHold += m_weh_spbhloc[i].REFNUM + ",";
					strTmpHold += m_weh_spbhloc[i].REC_SEQ + ",";
					strTmpHold += "'" + m_weh_spbhloc[i].LOC_TYPE + "',";
					strTmpHold += m_weh_spbhloc[i].NS_OFFSET + ",";
					strTmpHold += "'" + m_weh_spbhloc[i].NS_DIR + "',";
					strTmpHold += m_weh_spbhloc[i].EW_OFFSET + ",";
					strTmpHold += "'" + m_weh_spbhloc[i].EW_DIR + "',";
					strTmpHold += "'" + m_weh_spbhloc[i].AREA_CODE + "',";
					strTmpHold += m_weh_spbhloc[i].BLK_NUM + ",";
					strTmpHold += "'" + m_weh_spbhloc[i].BLK_EXT + "'" + ",";
					strTmpHold += "'" + m_weh_spbhloc[i].REMARK + "'";
					strTmpHold += ")";
					m_dbOracle.InsertRecordToTable(strTmpHold);

				}
				catch (System.Exception ex)
				{
					m_cEgLog.LogMsg(strTmpHold);
					MessageBox.Show(ex.ToString());
				}
			}
		}

		/// <summary>
		/// Rows come only from type 4 lines, so a well without them is logged to the debug log and
		/// skipped.
		/// </summary>
		public void Load_WEH_ABHLOC()
		{
			if (! bGoForward) return;
			string strTmpHold = "";
			int n = m_weh_abhloc.Count;
			if (n < 1)
			{
				m_cEgLogDbg.LogMsg("           **********");
				m_cEgLogDbg.LogMsg("Load_WEH_ABHLOC - no record found");
				m_cEgLogDbg.LogMsg("Well ID = " + m_well_hdr.WELL_ID + ", refnum = " + m_weh_hdr.REFNUM);
				return;
			}
			if (n > 1)
			{
				m_cEgLogDbg.LogMsg("           **********");
				m_cEgLogDbg.LogMsg("Load_WEH_ABBHLOC - more than one record found");
				m_cEgLogDbg.LogMsg("Well ID = " + m_well_hdr.WELL_ID + ",  refnum = " + m_weh_hdr.REFNUM +
					",  count = " + n);
			}
			for (int i = 0; i < n; i++)
			{
				// There is no column list, so the ten values must match the ABHLOC table's column
				// order.
				strTmpHold = "insert into " + m_DS_Text + "_WEH_ABHLOC values";
				try
				{
					strTmpHold += "(";
					strTmpHold += m_weh_abhloc[i].REFNUM + ",";
					strTmpHold += m_weh_abhloc[i].REC_SEQ + ",";
					strTmpHold += m_weh_abhloc[i].ABHL_MD + ",";
					strTmpHold += m_weh_abhloc[i].ABHL_TVD + ",";
					strTmpHold += m_weh_abhloc[i].NS_OFFSET + ",";
					strTmpHold += "'" + m_weh_abhloc[i].NS_DIR + "',";
					strTmpHold += m_weh_abhloc[i].EW_OFFSET + ",";
					strTmpHold += "'" + m_weh_abhloc[i].EW_DIR + "',";
					strTmpHold += "'" + m_weh_abhloc[i].REMARK + "',";
					strTmpHold += "'" + m_weh_abhloc[i].HOLE_ID + "'";
					strTmpHold += ")";
					m_dbOracle.InsertRecordToTable(strTmpHold);

				}
				catch (System.Exception ex)
				{
					m_cEgLog.LogMsg(strTmpHold);
					MessageBox.Show(ex.ToString());
				}
			}
		}

		/// <summary>
		/// Uses the WELL_HDR refnum, which comes from that table's own maximum and may differ from
		/// the WEH_HDR refnum.
		/// </summary>
		public void Load_WELL_HDR()
		{
			if (! bGoForward) return;
			string strTmpHold = "insert into " + m_DS_Text + "_WELL_HDR (";
			try
			{
				strTmpHold += "REFNUM, WELL_ID, WELL_TYPE, WELL_NUMBER, OPERATOR_CODE,COMP_DATE,";
				strTmpHold += "SPUD_DATE,RIGOPER,RIGNAME, FIELD_NAME) values(";
				strTmpHold += m_well_hdr.REFNUM + ",";
				strTmpHold += "'" + m_well_hdr.WELL_ID + "',";
				strTmpHold += "'" + m_well_hdr.WELL_TYPE + "',";
				strTmpHold += "'" + m_well_hdr.WELL_NUMBER + "',";
				strTmpHold += m_well_hdr.OPERATOR_CODE + ",";
				// Each of the two dates is checked on its own, so one can be NULL while the other
				// is converted.
				if (m_well_hdr.COMP_DATE.Contains(" "))
				{
					strTmpHold += "NULL,";
				}
				else
				{
					strTmpHold += "to_date('" + m_well_hdr.COMP_DATE + "', 'yyyymmdd'),";
				}
				if (m_well_hdr.SPUD_DATE.Contains(" "))
				{
					strTmpHold += "NULL,";
				}
				else
				{
					strTmpHold += "to_date('" + m_well_hdr.SPUD_DATE + "', 'yyyymmdd'),";
				}
				strTmpHold += "'" + m_well_hdr.RIGOPER + "',";
				strTmpHold += "'" + m_well_hdr.RIGNAME + "',";
				strTmpHold += "'" + m_well_hdr.FIELD_NAME + "')";
				m_dbOracle.InsertRecordToTable(strTmpHold);

			}
			catch (System.Exception ex)
			{
				m_cEgLog.LogMsg(strTmpHold);
				MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// No column list is given, so the value order here must match the WEH_HDR table's column
		/// order exactly.
		/// </summary>
		public void Load_WEH_HDR()
		{
			if (! bGoForward) return;
			string strTmpHold = "insert into " + m_DS_Text + "_WEH_HDR ";
			try
			{
				strTmpHold += "values(";

				strTmpHold += m_weh_hdr.REFNUM + ",";
				strTmpHold += "'" + m_weh_hdr.WELL_ID + "',";
				strTmpHold += m_weh_hdr.SEQNUM + ",";
				strTmpHold += "'" + m_weh_hdr.WELLKEY + "'" + ",";
				strTmpHold += "'" + m_weh_hdr.FIELD_DESC + "'" + ",";
				strTmpHold += "'" + m_weh_hdr.PERMIT_NUM + "'" + ",";
				if (m_weh_hdr.TD_DATE.Contains(" "))
				{
					strTmpHold += "NULL,";
				}
				else
				{
					strTmpHold += "to_date('" + m_weh_hdr.TD_DATE + "', 'yyyymmdd'),";
				}
				if (m_weh_hdr.SUSP_DATE.Contains(" "))
				{
					strTmpHold += "NULL,";
				}
				else
				{
					strTmpHold += "to_date('" + m_weh_hdr.SUSP_DATE + "', 'yyyymmdd'),";
				}
				// The depth fields go in unquoted, so their text form must be a valid Oracle
				// number. ParseSCOUT sets en-US culture for this.
				strTmpHold += m_weh_hdr.PROP_TVD + ",";
				strTmpHold += m_weh_hdr.ATD_OH + ",";
				strTmpHold += m_weh_hdr.ATD_ST1 + ",";
				strTmpHold += m_weh_hdr.ATD_ST2 + ",";
				strTmpHold += m_weh_hdr.ATD_ST3 + ",";
				strTmpHold += m_weh_hdr.ATD_ST4 + ",";
				strTmpHold += m_weh_hdr.ATD_ST5 + ",";
				strTmpHold += m_weh_hdr.ATD_ST6 + ",";
				strTmpHold += m_weh_hdr.PLGBK_TD + ",";
				strTmpHold += m_weh_hdr.PROP_MD + ",";
				strTmpHold += m_weh_hdr.DEEPEST_MD + ",";
				strTmpHold += m_weh_hdr.PRES_ATD + ",";
				strTmpHold += "'" + m_weh_hdr.HORIZONTAL + "'" + ",";
				strTmpHold += "'" + m_weh_hdr.SUBSALT + "'" + ",";
				strTmpHold += "'" + m_weh_hdr.EXPLORATRY + "'" + ",";
				strTmpHold += "'" + m_weh_hdr.PLUG + "'";
				strTmpHold += ")";
				m_dbOracle.InsertRecordToTable(strTmpHold);

			}
			catch (System.Exception ex)
			{
				m_cEgLog.LogMsg(strTmpHold);
				MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Each type 7 line gives one row. An empty list is logged to the debug log and skipped.
		/// </summary>
		public void Load_WEH_DRLG()
		{
			if (! bGoForward) return;
			string strTmpHold;
			int n = m_weh_drlg.Count;
			if (n < 1)
			{
				m_cEgLogDbg.LogMsg("           **********");
				m_cEgLogDbg.LogMsg("Load_WEH_DRLG - no record found");
				m_cEgLogDbg.LogMsg("Well ID = " + m_well_hdr.WELL_ID + ", refnum = " + m_weh_hdr.REFNUM);
				return;
			}
			if (n > 1)
			{
				m_cEgLogDbg.LogMsg("           **********");
				m_cEgLogDbg.LogMsg("Load_WEH_DRLG - more than one record found");
				m_cEgLogDbg.LogMsg("Well ID = " + m_well_hdr.WELL_ID + ",  refnum = " + m_weh_hdr.REFNUM +
					",  count = " + n);
			}

			for (int i = 0; i < n; i++)
			{
				strTmpHold = "insert into " + m_DS_Text + "_WEH_DRLG ";
				try
				{
					// SCOUT_DATE uses the same blank-means-NULL rule as the other date columns.
					strTmpHold += ("(REFNUM, REC_SEQ, SCOUT_DATE,ACTIVITY, PRESDEP, HOLE_IND, MUD_WT, REMARK)");
					strTmpHold += " values(";
					strTmpHold += m_weh_drlg[i].REFNUM + ",";
					strTmpHold += m_weh_drlg[i].REC_SEQ + ",";

					if (m_weh_drlg[i].SCOUT_DATE.Contains(" "))
					{
						strTmpHold += "NULL,";
					}
					else
					{
						strTmpHold += "to_date('" + m_weh_drlg[i].SCOUT_DATE + "', 'yyyymmdd'),";
					}

					strTmpHold += "'" + m_weh_drlg[i].ACTIVITY + "',";
					strTmpHold += m_weh_drlg[i].PRESDEP + ",";
					strTmpHold += "'" + m_weh_drlg[i].HOLE_IND + "'" + ",";
					strTmpHold += m_weh_drlg[i].MUD_WT + ",";
					strTmpHold += "'" + m_weh_drlg[i].REMARK + "'";
					strTmpHold += ")";
					m_dbOracle.InsertRecordToTable(strTmpHold);

				}
				catch (System.Exception ex)
				{
					m_cEgLog.LogMsg(strTmpHold);
					m_cEgLog.LogMsg(ex.ToString());
					MessageBox.Show(ex.ToString());
				}
			}
		}

		/// <summary>
		/// WEH_HDR is written first, then the other single-row tables, then the child lists. Each
		/// step catches its own errors, so one failed table does not stop the later ones.
		/// </summary>
		private void Load_SCOUT_Data()
		{
			this.Load_WEH_HDR();
			this.Load_WELL_HDR();
			this.Load_WELL_OFFSHORE();
			this.Load_WELL_LOC();
			this.Load_WEH_MAINT();
			this.Load_WEH_DRLG();
			this.Load_WEH_COMP_INFO();
			this.Load_WEH_CASE_INFO();
			this.Load_WEH_SPBHLOC();
			this.Load_WEH_ABHLOC();
		}

		/// <summary>
		/// Only one pass over the file is made. Each well is written when the next header arrives
		/// or when the file ends, so only one well's rows are held in memory at a time.
		/// </summary>
		public void ParseSCOUT()
		{
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US", false); // SQL numbers with a decimal point
			INITIALIZE();
			nOOSA = 0;
			try
			{
				using (FileStream fs = new FileStream(m_strFileName, FileMode.Open, FileAccess.Read))
				{
					// Lines of 10 characters or fewer are skipped.
					TextReader tr = new StreamReader(fs);
					string tempHold;
					while ((tempHold = tr.ReadLine()) != null) 
					{
						int iWeh;
						string strWeh;
						int nLen = tempHold.Length;
						if (tempHold.Length > 10)
						{
							string quote;
							// Apostrophes become spaces so that the quoted SQL literals built
							// later stay balanced. The line length does not change, so nLen still
							// matches the fixed-width positions.
							if (tempHold.Contains("'"))
							{
								quote = tempHold.Replace("'", " ");
								tempHold = quote;
							}
							strWeh = ParseSubString(tempHold, nLen, 6, 2, "");
							// If the type field does not parse, iWeh stays 0. Only codes 1 and 3
							// to 7 store anything, so any other line is ignored.
							int.TryParse(strWeh, out iWeh);
							if (iWeh == 1)	//Well Header
							{
								// The previous well is written before the new refnums are read.
								// That way the maximum already includes its row. For example, if
								// the table maximum is 41, this well gets 42 and the next gets 43;
								// without the earlier write, both would get 42.
								if (nOOSA > 0)
								{
									Load_SCOUT_Data();
                                    m_bLoadData = false;
									m_weh_spbhloc.Clear();
									m_weh_abhloc.Clear();
									m_weh_case.Clear();
									m_weh_comp.Clear();
									m_weh_drlg.Clear();
									// Child lines read before the first header are not cleared
									// here, because the first header skips this block.
									m_lis_LatLon_spbhloc.Clear();
                                }

								nOOSA++;
								SetProgress(nOOSA);

								//'********  SEQUENCE NUMBER  ********
								if (bGoForward)
								{
									int n;
									string tmpMax;
									tmpMax = m_dbOracle.GetMaxRefnum(Dataset + "_WEH_HDR");
									// int.Parse throws if GetMaxRefnum returns non-numeric text.
									// The outer catch then ends the whole parse.
									n = int.Parse(tmpMax) + 1;
									m_weh_hdr.REFNUM = n;

									tmpMax = m_dbOracle.GetMaxRefnum(Dataset + "_WELL_HDR");
									n = int.Parse(tmpMax) + 1;
									m_well_hdr.REFNUM = n;

									// The offshore and location rows share the WELL_HDR refnum,
									// while MAINT follows the WEH_HDR refnum.
									m_well_offshore.REFNUM = m_well_hdr.REFNUM;
									m_well_loc.REFNUM = m_well_hdr.REFNUM;
									m_weh_maint.REFNUM = m_weh_hdr.REFNUM;
								}

								WEH_SPBHLOC_STRUCT tmpGSpbhloc;
								tmpGSpbhloc = new WEH_SPBHLOC_STRUCT();
								m_eEgSCOUT.Parse_Well_Header(tempHold, ref m_weh_hdr, ref m_well_hdr,
									ref m_well_loc, ref m_well_offshore, ref m_weh_maint, ref m_weh_cascomp,
									ref tmpGSpbhloc);


								// The header line yields a bottom-hole row of its own, stamped
								// after parsing so it carries the WEH_HDR refnum.
								tmpGSpbhloc.REFNUM = m_weh_hdr.REFNUM;
								m_weh_spbhloc.Add(tmpGSpbhloc);
								m_bLoadData = true;
							}
							if (iWeh == 3)
							{
								WEH_SPBHLOC_STRUCT tmpGSpbhloc;
								tmpGSpbhloc = new WEH_SPBHLOC_STRUCT();
								tmpGSpbhloc.REFNUM = m_weh_hdr.REFNUM;
								m_eEgSCOUT.Parse_WEH_SPBHLOC(tempHold, ref tmpGSpbhloc);
								m_weh_spbhloc.Add(tmpGSpbhloc);
								LAT_LON_STRUCT tmpLatLon = new LAT_LON_STRUCT();
								// A point is kept only when ParseLatLon returns true, so type 3
								// lines without usable coordinates add a location row but no
								// lat/lon.
								if (m_eEgSCOUT.ParseLatLon(tempHold, nLen, 39, 13, 52, 13, ref tmpLatLon, ""))
									m_lis_LatLon_spbhloc.Add(tmpLatLon);
							}
							if (iWeh == 4)
							{
								WEH_ABHLOC_STRUCT tmpGAbhLoc;
								tmpGAbhLoc = new WEH_ABHLOC_STRUCT();
								tmpGAbhLoc.REFNUM = m_weh_hdr.REFNUM;
								this.m_eEgSCOUT.Parse_WEH_ABHLOC(tempHold, ref tmpGAbhLoc);
								m_weh_abhloc.Add(tmpGAbhLoc);
							}
							if (iWeh == 5)
							{
								WEH_CASE_INFO_STRUCT tmpGCaseInfo;
								tmpGCaseInfo = new WEH_CASE_INFO_STRUCT();
								tmpGCaseInfo.REFNUM = m_weh_hdr.REFNUM;
								this.m_eEgSCOUT.Parse_WEH_CASE_INFO(tempHold, ref tmpGCaseInfo);
								m_weh_case.Add(tmpGCaseInfo);
							}
							if (iWeh == 6)
							{
								WEH_COMP_INFO_STRUCT tmpGWEH_COMP_INFO = new WEH_COMP_INFO_STRUCT();
								// cascomp gets the header refnum and is filled by the parser, but
								// only tmpGWEH_COMP_INFO is added to the list.
								WEH_CASCOMP_STRUCT cascomp = new WEH_CASCOMP_STRUCT();
								tmpGWEH_COMP_INFO.REFNUM = m_weh_hdr.REFNUM;
								cascomp.REFNUM = m_weh_hdr.REFNUM;
								this.m_eEgSCOUT.Parse_WEH_COMP_INFO(tempHold, ref tmpGWEH_COMP_INFO, ref cascomp);
								m_weh_comp.Add(tmpGWEH_COMP_INFO);
							}
							if (iWeh == 7)
							{
								WEH_DRLG_INFO_STRUCT tmpGWEH_DRLG = new WEH_DRLG_INFO_STRUCT();
								tmpGWEH_DRLG.REFNUM = m_weh_hdr.REFNUM;
								this.m_eEgSCOUT.Parse_WEH_DRLG(tempHold, ref tmpGWEH_DRLG);
								m_weh_drlg.Add(tmpGWEH_DRLG);
							}

						}
					}
					tr.Close();

					// Writes the last well, which no following header line triggered. If no type 1
					// line was read, nothing is inserted.
					if (m_bLoadData) Load_SCOUT_Data();

				}
			}
			catch (System.Exception ex)
			{
				// A read or parse failure here stops the file at that point. Wells already written
				// stay in the database.
				m_cEgLog.LogMsg(ex.ToString());
				MessageBox.Show(ex.ToString());
			}
		}

	}
}
