/*
 * Reads a fixed-width OOSA text file line by line and inserts each well it describes into a set of
 * Oracle tables whose names start with the dataset text. ThreadProc opens the database and shows
 * the form modally. The Load button then runs ParseOOSA, which buffers one well at a time in the
 * header structs and child lists. That buffer is written through Load_SCOUT_Data when the next
 * type-1 header line arrives, and once more at end of file. Refnums come from the current table
 * maximums plus one and are copied into that well's rows, and INITIALIZE empties the buffer
 * between wells.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Collections.Generic;
using EgDbMgrCommon;

namespace FenlaLin
{
    /// <summary>
    /// Form-based loader on cDbMgrLoader. It uses m_UID, m_PWD, m_DB, m_DS_Text, Dataset,
    /// m_strFileName, the two logs and SetProgress, and adds the OOSA parsing and insert steps.
    /// </summary>
    public class EgOOSALoader : EgDbMgrCommon.cDbMgrLoader
    {

        /// <summary>
        /// Oracle wrapper created in ThreadProc. Every insert and refnum query goes through it, so
        /// ParseOOSA and the Load_* methods need ThreadProc to have run first.
        /// </summary>
        private DBMgrOracle m_dbOracle = null;
        /// <summary>
        /// When true, Load_WELL_LOC fills the bottom coordinates itself: it uses the surface values
        /// by default and replaces them with the PBH lat/lon result when type-3 lines supplied any
        /// pairs.
        /// </summary>
        private bool m_bNeedBottLoc = true;
        /// <summary>
        /// Gate checked at the top of each Load_* method and before the refnum lookup in ParseOOSA.
        /// When false, nothing is inserted and no refnums are assigned, but lines are still parsed
        /// into the buffer.
        /// </summary>
        private bool bGoForward = true;

        /// <summary>
        /// Line parser and lat/lon helper; ThreadProc gives it the same login as the Oracle
        /// wrapper.
        /// </summary>
        EgOOSA_IO m_eEgOOSA = new EgOOSA_IO();

        /// <summary>
        /// Single-record part of the well buffer, filled from the type-1 header line and replaced
        /// with fresh instances by INITIALIZE after each flush.
        /// </summary>
        private CommonType.WEH_HDR_STRUCT m_weh_hdr = new CommonType.WEH_HDR_STRUCT();
        private CommonType.WELL_HDR_STRUCT m_well_hdr = new CommonType.WELL_HDR_STRUCT();
        private CommonType.WELL_LOC_STRUCT m_well_loc = new CommonType.WELL_LOC_STRUCT();
        private CommonType.WELL_OFFSHORE_STRUCT m_well_offshore = new CommonType.WELL_OFFSHORE_STRUCT();
        private CommonType.WEH_MAINT_STRUCT m_weh_maint = new CommonType.WEH_MAINT_STRUCT();
        private CommonType.WEH_CASCOMP_STRUCT m_weh_cascomp = new CommonType.WEH_CASCOMP_STRUCT();
        /// <summary>
        /// Child-record lists of the buffered well, one entry per matching line. They are created
        /// on the first INITIALIZE and are cleared, not reallocated, between wells.
        /// </summary>
        private List<CommonType.WEH_SPBHLOC_STRUCT> m_weh_spbhloc = null;
        private List<CommonType.WEH_ABHLOC_STRUCT> m_weh_abhloc = null;
        private List<CommonType.WEH_CASE_INFO_STRUCT> m_weh_case = null;
        private List<CommonType.WEH_COMP_INFO_STRUCT> m_weh_comp = null;
        private List<CommonType.WEH_DRLG_INFO_STRUCT> m_weh_drlg = null;
        /// <summary>
        /// Lat/lon pairs parsed from type-3 lines; Load_WELL_LOC uses them to derive the bottom
        /// location.
        /// </summary>
        private List<CommonType.LAT_LON_STRUCT> m_lis_LatLon_spbhloc = null;
        private List<CommonType.LAT_LON_STRUCT> m_lis_LatLon_abhloc = null;


        /// <summary>
        /// Number of type-1 headers seen in the current ParseOOSA run. It drives the progress bar
        /// and, when above zero, shows that a well is already buffered and must be flushed before
        /// the next header is parsed.
        /// </summary>
        int nOOSA;
        /// <summary>
        /// Set true once a header has been parsed into the buffer, and false right after an in-loop
        /// flush. ParseOOSA checks it at end of file to decide whether the last well is written.
        /// </summary>
        public bool m_bLoadData;

        EgDbMgrCommon.UnixLib       m_EgLibWell;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Wires the designer layout and event handlers only; the database connection is not
        /// created until ThreadProc.
        /// </summary>
        public EgOOSALoader()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs the loader: builds the Oracle wrapper and the parser login from the stored
        /// credentials, sets up the OOSA log, then blocks in the modal dialog while the user loads
        /// files.
        /// </summary>
        public void ThreadProc()
        {
            m_dbOracle = new DBMgrOracle(m_UID, m_PWD, m_DB);
            m_eEgOOSA.SetLogin(m_UID, m_PWD, m_DB);

            Setup_DbLoaderLog("OOSA");

            // ShowDialog returns only when the form closes, so the callback fires after every load
            // started from the dialog has finished.
            this.ShowDialog();

            if (this.callback != null)
                this.callback(1); // Notify WellServices that batch is completed
        }

        /// <summary>
        /// Wired to buLoad in InitializeComponent. Parsing and inserting run synchronously on the
        /// dialog's thread, so the form handles no other input until the whole file is processed.
        /// </summary>
        private void buOK_Click(object sender, EventArgs e)
        {
            ParseOOSA();
        }

        private void buCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Resets the well buffer. Lists are created on the first call and emptied afterwards. The
        /// single-record structs are replaced with new instances so no field carries over from the
        /// previous well.
        /// </summary>
        private void INITIALIZE()
        {
            if (m_weh_spbhloc == null)
            {
                m_weh_spbhloc = new List<CommonType.WEH_SPBHLOC_STRUCT>();
            }
            if (m_weh_abhloc == null)
            {
                m_weh_abhloc = new List<CommonType.WEH_ABHLOC_STRUCT>();
            }
            if (m_weh_case == null)
            {
                m_weh_case = new List<CommonType.WEH_CASE_INFO_STRUCT>();
            }
            if (m_weh_comp == null)
            {
                m_weh_comp = new List<CommonType.WEH_COMP_INFO_STRUCT>();
            }
            if (m_weh_drlg == null)
            {
                m_weh_drlg = new List<CommonType.WEH_DRLG_INFO_STRUCT>();
            }
            if (m_lis_LatLon_spbhloc == null)
            {
                m_lis_LatLon_spbhloc = new List<CommonType.LAT_LON_STRUCT>();
            }
            if (m_lis_LatLon_abhloc == null)
            {
                m_lis_LatLon_abhloc = new List<CommonType.LAT_LON_STRUCT>();
            }

            // release the current buffer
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

            // erase single structures
            m_weh_hdr = new CommonType.WEH_HDR_STRUCT();
            m_well_hdr = new CommonType.WELL_HDR_STRUCT();
            m_well_loc = new CommonType.WELL_LOC_STRUCT();
            m_well_offshore = new CommonType.WELL_OFFSHORE_STRUCT();
            m_weh_maint = new CommonType.WEH_MAINT_STRUCT();
            m_weh_cascomp = new CommonType.WEH_CASCOMP_STRUCT();


        }


        /// <summary>
        /// Form Load handler: it prepares an empty buffer so every list exists before any Load_*
        /// call, then requests the record count.
        /// </summary>
        private void EgOOSALoader_Load(object sender, EventArgs e)
        {
            INITIALIZE();

            // need total number of SCOUT records for progress bar
            GetOOSARecordCount();
        }

        // ********************************************************************
        // function to update load tables
        // ********************************************************************
        public void Load_WEH_MAINT()
        {
            // Every Load_* method starts with this gate; the structs it reads are the ones
            // ParseOOSA filled for the current well.
            if (bGoForward == false)
                return;

            string strSQL;
            // Table name is the dataset text plus a fixed suffix, so the same loader writes into
            // whichever table set m_DS_Text names.
            strSQL = "insert into " + m_DS_Text + "_WEH_MAINT (";
            try
            {
                strSQL = strSQL + "REFNUM, REACTIV_DATE, PROSPECT_CODE, PROSPECT_NAME)";
                strSQL = strSQL + " values(";
                strSQL = strSQL + m_weh_maint.REFNUM + ",";
                // Dates arrive as yyyymmdd text. Any space in the field marks it as blank or
                // partial, and the column gets NULL instead of a to_date call; an eight-digit
                // value with no space goes to to_date with the yyyymmdd mask.
                if (m_weh_maint.REACTIV_DATE.Contains(" ") == true)
                    strSQL = strSQL + "NULL,";
                else
                    strSQL = strSQL + "to_date('" + m_weh_maint.REACTIV_DATE + "', 'yyyymmdd'),";
                // Numeric fields are appended unquoted, so their text form must be a valid SQL
                // number. ParseOOSA sets the en-US culture so decimals print with a point.
                strSQL = strSQL + m_weh_maint.PROSPECT_CODE + ",";
                // String fields are wrapped in single quotes. ParseOOSA has already replaced every
                // apostrophe in the line with a space, which keeps these literals closed.
                strSQL = strSQL + "'" + m_weh_maint.PROSPECT_NAME + "'";
                strSQL = strSQL + ")";
                m_dbOracle.InsertRecordToTable(strSQL);
            }
            catch (Exception exp)
            {
                // The failing statement goes to the log and the exception to a message box. The
                // exception is not rethrown, so Load_SCOUT_Data continues with the next table.
                m_cEgLog.LogMsg(strSQL, 0);
                MessageBox.Show(exp.ToString());
            }
        }

        /// <summary>
        /// Writes the single location row for the well, deriving the bottom coordinates before the
        /// statement is finished.
        /// </summary>
        public void Load_WELL_LOC()
        {
            if (bGoForward == false)
                return;
            string strSQL;
            strSQL = "insert into " + m_DS_Text + "_WELL_LOC (";
            try
            {
                strSQL = strSQL + "REFNUM, PRIORITY, LOCATION_TYPE, SURF_LAT27, SURF_LONG27, BOTT_LAT27, BOTT_LONG27)";
                strSQL = strSQL + " values(";
                strSQL = strSQL + m_well_loc.REFNUM + ",";
                strSQL = strSQL + m_well_loc.PRIORITY + ",";
                strSQL = strSQL + "'" + m_well_loc.LOCATION_TYPE + "',";
                strSQL = strSQL + m_well_loc.SURF_LAT27 + ",";
                strSQL = strSQL + m_well_loc.SURF_LONG27 + ",";
                if (m_bNeedBottLoc == true)
                {
                    // Bottom defaults to the surface position, so a well with no accepted type-3
                    // lat/lon pair gets identical surface and bottom coordinates.
                    m_well_loc.BOTT_LAT27 = m_well_loc.SURF_LAT27;
                    m_well_loc.BOTT_LONG27 = m_well_loc.SURF_LONG27;

                    // This list holds only the pairs that ParseLatLon accepted. When it has at
                    // least one entry, the helper's result replaces the surface defaults.
                    int nLatLonCount = m_lis_LatLon_spbhloc.Count;
                    if (nLatLonCount > 0)
                    {
                        // GetLatLonFromPBHLoc reduces the whole list to one pair. These
                        // assignments also change m_well_loc itself, so the buffer holds the
                        // derived bottom values until INITIALIZE.
                        CommonType.LAT_LON_STRUCT sLatLon = m_eEgOOSA.GetLatLonFromPBHLoc(m_lis_LatLon_spbhloc);
                        m_well_loc.BOTT_LAT27 = sLatLon.LAT;
                        m_well_loc.BOTT_LONG27 = sLatLon.LON;
                    }
                }
                // When m_bNeedBottLoc is true, the derived values are written here; otherwise
                // whatever the header parse stored is written.
                strSQL = strSQL + m_well_loc.BOTT_LAT27 + ",";
                strSQL = strSQL + m_well_loc.BOTT_LONG27 ;
                strSQL = strSQL + ")";
                m_dbOracle.InsertRecordToTable(strSQL);
            }
            catch (Exception exp)
            {
                m_cEgLog.LogMsg(strSQL, 0);
                MessageBox.Show(exp.ToString());
            }
        }

        /// <summary>
        /// Inserts each completion record and, after each one, its companion WEH_CASCOMP row taken
        /// from the record's nested CASCOMP.
        /// </summary>
        public void Load_WEH_COMP_INFO()
        {
            if (bGoForward == false)
                return;
            string strSQL;
            int nCompCount = m_weh_comp.Count;
 
            // An empty list is only noted in the debug log. More than one record is noted too, but
            // all of them are still inserted.
            if (nCompCount < 1)
            {
                m_cEgLogDbg.LogMsg("           **********", 0);
                m_cEgLogDbg.LogMsg("Load_WEH_COMP_INFO - no record found", 0);
                m_cEgLogDbg.LogMsg("Well ID = " + m_well_hdr.WELL_ID + ", refnum = " + m_weh_hdr.REFNUM.ToString(),
                    0);
                return;
            }
 
            if (nCompCount > 1)
            {
                m_cEgLogDbg.LogMsg("           **********", 0);
                m_cEgLogDbg.LogMsg("Load_WEH_COMP_INFO - more than one record found", 0);
                m_cEgLogDbg.LogMsg("Well ID = " + m_well_hdr.WELL_ID + ",  refnum = " + m_weh_hdr.REFNUM.ToString() + ",  count = " + nCompCount.ToString(),
                    0);
            }

            // Pre-assigned so the catch block can log it; C# requires a definitely assigned value
            // there because the first real assignment is inside the loop.
            strSQL = "";
            // One try wraps the whole loop, so an exception stops the remaining completions.
            // Load_WEH_CASE_INFO instead catches per record and moves on.
            try
            {
                // Each iteration builds its statement from scratch, because strSQL is reassigned
                // rather than appended.
                for (int i = 0; i < nCompCount; i++)
                {
                    strSQL = "insert into " + m_DS_Text + "_WEH_COMP_INFO ";
                    strSQL = strSQL + "(REFNUM,STATUS,COMP_DATE,COMP_NAME,SAND_NAME,TOP_OF_PERF, BASE_OF_PERF, INITIAL_PROD_GAS,";
                    strSQL = strSQL + " INITIAL_PROD_OIL, INITIAL_PROD_COND, INITIAL_PROD_SEDIMENT,";
                    strSQL = strSQL + " INITIAL_PROD_WATER, FLOWING_TUBING_PRESSURE, SHUT_IN_TUBING_PRESSURE,  CASING_PRESSURE,";
                    strSQL = strSQL + " GAS_OIL_RATIO,  GAS_CONDENSATE_RATIO, GRAVITY, CHOKE_SIZE";
                    strSQL = strSQL + ") ";
                    strSQL = strSQL + "values(";
                    strSQL = strSQL + m_weh_comp[i].REFNUM + ",";
                    strSQL = strSQL + "'" + m_weh_comp[i].STATUS + "',";
                    if (m_weh_comp[i].COMP_DATE.Contains(" ") == true)
                        strSQL = strSQL + "NULL,";
                    else
                        strSQL = strSQL + "to_date('" + m_weh_comp[i].COMP_DATE + "', 'yyyymmdd'),";
                    strSQL = strSQL + "'" + m_weh_comp[i].COMP_NAME + "',";
                    strSQL = strSQL + "'" + m_weh_comp[i].SAND_NAME + "',";
                    strSQL = strSQL + m_weh_comp[i].TOP_OF_PERF + ",";
                    strSQL = strSQL + m_weh_comp[i].BASE_OF_PERF + ",";
                    strSQL = strSQL + m_weh_comp[i].INITIAL_PROD_GAS + ",";
                    strSQL = strSQL + m_weh_comp[i].INITIAL_PROD_OIL + ",";
                    strSQL = strSQL + m_weh_comp[i].INITIAL_PROD_COND + ",";
                    strSQL = strSQL + m_weh_comp[i].INITIAL_PROD_SEDIMENT + ",";
                    strSQL = strSQL + m_weh_comp[i].INITIAL_PROD_WATER + ",";
                    strSQL = strSQL + m_weh_comp[i].FLOWING_TUBING_PRESSURE + ",";
                    strSQL = strSQL + m_weh_comp[i].SHUT_IN_TUBING_PRESSURE + ",";
                    strSQL = strSQL + m_weh_comp[i].CASING_PRESSURE + ",";
                    strSQL = strSQL + m_weh_comp[i].GAS_OIL_RATIO + ",";
                    strSQL = strSQL + m_weh_comp[i].GAS_CONDENSATE_RATIO + ",";
                    strSQL = strSQL + m_weh_comp[i].GRAVITY + ",";
                    strSQL = strSQL + m_weh_comp[i].CHOKE_SIZE;
                    strSQL = strSQL + ")";
                    m_dbOracle.InsertRecordToTable(strSQL);


                    // This insert lists no columns, so the four values must follow the WEH_CASCOMP
                    // column order exactly.
                    strSQL = "insert into " + m_DS_Text + "_WEH_CASCOMP values(";
                    strSQL = strSQL + m_weh_comp[i].CASCOMP.REFNUM + ",";
                    strSQL = strSQL + m_weh_comp[i].CASCOMP.REC_SEQ + ",";
                    strSQL = strSQL + "'" + m_weh_comp[i].CASCOMP.DATA_TYPE + "',";
                    strSQL = strSQL + "'" + m_weh_comp[i].CASCOMP.REMARK + "')";
                    m_dbOracle.InsertRecordToTable(strSQL);

                }
            }
            catch (Exception exp)
            {
                m_cEgLog.LogMsg(strSQL, 0);
                m_cEgLog.LogMsg(exp.ToString(), 0);

                MessageBox.Show(exp.ToString());
            }

        }

        /// <summary>
        /// Inserts each casing record plus its WEH_CASCOMP row. An empty list returns without a
        /// debug log entry, unlike the other list loaders.
        /// </summary>
        public void Load_WEH_CASE_INFO()
        {
            if (bGoForward == false)
                return;
            string strSQL;
            int nCaseCount = m_weh_case.Count;
            if (nCaseCount < 1)
                return;
 
            for (int i = 0; i < nCaseCount; i++)
            {
                strSQL = "insert into " + m_DS_Text + "_WEH_CASE_INFO ";
                // The try sits inside the loop: a failed casing or cascomp insert is logged and
                // shown, and the next record is still attempted.
                try
                {
                    strSQL = strSQL + "(REFNUM, CASING_TYPE, SIZE_AT_BASE, DEPTH_AT_TOP,";
                    strSQL = strSQL + " DEPTH_AT_BASE, PENETRATION_DEPTH, SACKS";
                    strSQL = strSQL + ") ";
                    strSQL = strSQL + "values(";
                    strSQL = strSQL + m_weh_case[i].REFNUM + ",";
                    strSQL = strSQL + "'" + m_weh_case[i].CASING_TYPE + "',";
                    strSQL = strSQL + m_weh_case[i].SIZE_AT_BASE + ",";
                    strSQL = strSQL + m_weh_case[i].DEPTH_AT_TOP + ",";
                    strSQL = strSQL + m_weh_case[i].DEPTH_AT_BASE + ",";
                    strSQL = strSQL + m_weh_case[i].PENETRATION_DEPTH + ",";
                    strSQL = strSQL + m_weh_case[i].SACKS;
                    strSQL = strSQL + ") ";
                    m_dbOracle.InsertRecordToTable(strSQL);

                    strSQL = "insert into " + m_DS_Text + "_WEH_CASCOMP values(";
                    strSQL = strSQL + m_weh_case[i].CASCOMP.REFNUM + ",";
                    strSQL = strSQL + m_weh_case[i].CASCOMP.REC_SEQ + ",";
                    strSQL = strSQL + "'" + m_weh_case[i].CASCOMP.DATA_TYPE + "',";
                    strSQL = strSQL + "'" + m_weh_case[i].CASCOMP.REMARK + "')";
                    m_dbOracle.InsertRecordToTable(strSQL);
                }
                catch (Exception exp)
                {
                    m_cEgLog.LogMsg(strSQL, 0);
                    m_cEgLog.LogMsg(exp.ToString(), 0);

                    MessageBox.Show(exp.ToString());
                }
            }
        }

        /// <summary>
        /// Writes the single offshore row. Block numbers, offsets, water depth and elevation go in
        /// unquoted; the text columns are quoted.
        /// </summary>
        public void Load_WELL_OFFSHORE()
        {
            if (bGoForward == false)
                return;
            string strSQL;
            strSQL = "insert into " + m_DS_Text + "_WELL_OFFSHORE (";
            try
            {
                strSQL = strSQL + "REFNUM, SURF_AREA, SURF_BLOCK, SURF_BEXT, SURF_NS_OFFSET, SURF_NS_TEXT, SURF_EW_OFFSET, SURF_EW_TEXT,";
                strSQL = strSQL + "BOTT_AREA, BOTT_BLOCK, BOTT_BEXT, LEASE_NUMBER, LEASE_TYPE, WATER_DEPTH, DRILLING_ELEVATION,";
                strSQL = strSQL + "ELEVATION_DATUM)";
                strSQL = strSQL + " values(";
                strSQL = strSQL + m_well_offshore.REFNUM + ",";
                strSQL = strSQL + "'" + m_well_offshore.SURF_AREA + "',";
                strSQL = strSQL + m_well_offshore.SURF_BLOCK + ",";
                strSQL = strSQL + "'" + m_well_offshore.SURF_BEXT + "',";
                strSQL = strSQL + m_well_offshore.SURF_NS_OFFSET + ",";
                strSQL = strSQL + "'" + m_well_offshore.SURF_NS_TEXT + "',";
                strSQL = strSQL + m_well_offshore.SURF_EW_OFFSET + ",";
                strSQL = strSQL + "'" + m_well_offshore.SURF_EW_TEXT + "',";
                strSQL = strSQL + "'" + m_well_offshore.BOTT_AREA + "',";
                strSQL = strSQL + m_well_offshore.BOTT_BLOCK + ",";
                strSQL = strSQL + "'" + m_well_offshore.BOTT_BEXT + "',";
                strSQL = strSQL + "'" + m_well_offshore.LEASE_NUMBER + "',";
                strSQL = strSQL + "'" + m_well_offshore.LEASE_TYPE + "',";
                strSQL = strSQL + m_well_offshore.WATER_DEPTH + ",";
                strSQL = strSQL + m_well_offshore.DRILLING_ELEVATION + ",";
                strSQL = strSQL + "'" + m_well_offshore.ELEVATION_DATUM + "'";
                strSQL = strSQL + ")";
                m_dbOracle.InsertRecordToTable(strSQL);
            }
            catch (Exception exp)
            {
                m_cEgLog.LogMsg(strSQL, 0);
                MessageBox.Show(exp.ToString());
            }
        }


        /// <summary>
        /// Inserts one row per SPBHLOC entry. ParseOOSA adds one entry from every header line, so a
        /// well with a single type-3 line already has two entries and triggers the more-than-one
        /// debug note.
        /// </summary>
        public void Load_WEH_SPBHLOC()
        {
            if (bGoForward == false)
                return;

            int nSpbhLocCount = m_weh_spbhloc.Count;
            if (nSpbhLocCount < 1)
            {
                m_cEgLogDbg.LogMsg("           **********", 0);
                m_cEgLogDbg.LogMsg("Load_WEH_SPBHLOC - no record found", 0);
                m_cEgLogDbg.LogMsg("Well ID = " + m_well_hdr.WELL_ID + ", refnum = " + m_weh_hdr.REFNUM.ToString(),
                    0);
                return;
            }
 
            if (nSpbhLocCount > 1)
            {
                m_cEgLogDbg.LogMsg("           **********", 0);
                m_cEgLogDbg.LogMsg("Load_WEH_SPBHLOC - more than one record found", 0);
                m_cEgLogDbg.LogMsg("Well ID = " + m_well_hdr.WELL_ID + ",  refnum = " + m_weh_hdr.REFNUM.ToString() + ",  count = " + nSpbhLocCount.ToString(),
                    0);
            }

            string strSQL;
            // One try per record: a failed insert is logged and shown, then the loop goes on.
            for (int i = 0; i < nSpbhLocCount; i++)
            {
                strSQL = "insert into " + m_DS_Text + "_WEH_SPBHLOC (";
                try
                {
                    strSQL = strSQL + "REFNUM, REC_SEQ, LOC_TYPE, NS_OFFSET, NS_DIR, EW_OFFSET, EW_DIR, AREA_CODE, BLK_NUM, BLK_EXT, REMARK) ";
                    strSQL = strSQL + " values(";
                    strSQL = strSQL + m_weh_spbhloc[i].REFNUM + ",";
                    strSQL = strSQL + m_weh_spbhloc[i].REC_SEQ + ",";
                    strSQL = strSQL + "'" + m_weh_spbhloc[i].LOC_TYPE + "',";
                    strSQL = strSQL + m_weh_spbhloc[i].NS_OFFSET + ",";
                    strSQL = strSQL + "'" + m_weh_spbhloc[i].NS_DIR + "',";
                    strSQL = strSQL + m_weh_spbhloc[i].EW_OFFSET + ",";
                    strSQL = strSQL + "'" + m_weh_spbhloc[i].EW_DIR + "',";
                    strSQL = strSQL + "'" + m_weh_spbhloc[i].AREA_CODE + "',";
                    strSQL = strSQL + m_weh_spbhloc[i].BLK_NUM + ",";
                    strSQL = strSQL + "'" + m_weh_spbhloc[i].BLK_EXT + "',";
                    strSQL = strSQL + "'" + m_weh_spbhloc[i].REMARK + "'";
                    strSQL = strSQL + ")";

                    m_dbOracle.InsertRecordToTable(strSQL);
                }
                catch (Exception exp)
                {
                    m_cEgLog.LogMsg(strSQL, 0);
                    MessageBox.Show(exp.ToString());
                }
            }
        }


        /// <summary>
        /// Inserts one row per ABHLOC entry from type-4 lines. It keeps the same empty and
        /// multiple-record debug notes as the other list loaders.
        /// </summary>
        public void Load_WEH_ABHLOC()
        {
            if (bGoForward == false)
                return;

            int nAbhLocCount = m_weh_abhloc.Count;
            if (nAbhLocCount < 1)
            {
                m_cEgLogDbg.LogMsg("           **********", 0);
                m_cEgLogDbg.LogMsg("Load_WEH_ABHLOC - no record found", 0);
                m_cEgLogDbg.LogMsg("Well ID = " + m_well_hdr.WELL_ID + ", refnum = " + m_weh_hdr.REFNUM.ToString(),
                    0);
               return;
            }
 
            if (nAbhLocCount > 1)
            {
                m_cEgLogDbg.LogMsg("           **********", 0);
                m_cEgLogDbg.LogMsg("Load_WEH_ABBHLOC - more than one record found", 0);
                m_cEgLogDbg.LogMsg("Well ID = " + m_well_hdr.WELL_ID + ",  refnum = " + m_weh_hdr.REFNUM.ToString() + ",  count = " + nAbhLocCount.ToString(),
                    0);
            }

            string strSQL;
            for (int i = 0; i < nAbhLocCount; i++)
            {
                // Positional insert with no column list, so the ten values must follow the
                // WEH_ABHLOC column order.
                strSQL = "insert into " + m_DS_Text + "_WEH_ABHLOC values";
                try
                {
                    strSQL = strSQL + "(";
                    strSQL = strSQL + m_weh_abhloc[i].REFNUM + ",";
                    strSQL = strSQL + m_weh_abhloc[i].REC_SEQ + ",";
                    strSQL = strSQL + m_weh_abhloc[i].ABHL_MD + ",";
                    strSQL = strSQL + m_weh_abhloc[i].ABHL_TVD + ",";
                    strSQL = strSQL + m_weh_abhloc[i].NS_OFFSET + ",";
                    strSQL = strSQL + "'" + m_weh_abhloc[i].NS_DIR + "',";
                    strSQL = strSQL + m_weh_abhloc[i].EW_OFFSET + ",";
                    strSQL = strSQL + "'" + m_weh_abhloc[i].EW_DIR + "',";
                    strSQL = strSQL + "'" + m_weh_abhloc[i].REMARK + "',";
                    strSQL = strSQL + "'" + m_weh_abhloc[i].HOLE_ID + "'";
                    strSQL = strSQL + ")";
                    m_dbOracle.InsertRecordToTable(strSQL);
                }
                catch (Exception exp)
                {
                    m_cEgLog.LogMsg(strSQL, 0);
                    MessageBox.Show(exp.ToString());
                }
            }

        }

        /// <summary>
        /// Writes the WELL_HDR row. Its REFNUM comes from the WELL_HDR maximum and can differ from
        /// the WEH_HDR refnum that the child rows carry.
        /// </summary>
        public void Load_WELL_HDR()
        {
            if (bGoForward == false)
                return;
            string strSQL;
            strSQL = "insert into " + m_DS_Text + "_WELL_HDR (";
            try
            {
                strSQL = strSQL + "REFNUM, WELL_ID, WELL_TYPE, WELL_NUMBER, OPERATOR_CODE,COMP_DATE,";
                strSQL = strSQL + "SPUD_DATE,RIGOPER,RIGNAME, FIELD_NAME) values(";
                strSQL = strSQL + m_well_hdr.REFNUM + ",";
                strSQL = strSQL + "'" + m_well_hdr.WELL_ID + "',";
                strSQL = strSQL + "'" + m_well_hdr.WELL_TYPE + "',";
                strSQL = strSQL + "'" + m_well_hdr.WELL_NUMBER + "',";
                strSQL = strSQL + m_well_hdr.OPERATOR_CODE + ",";
                // Completion and spud dates each follow the space-means-NULL rule.
                if (m_well_hdr.COMP_DATE.Contains(" ") == true)
                    strSQL = strSQL + "NULL,";
                else
                    strSQL = strSQL + "to_date('" + m_well_hdr.COMP_DATE + "', 'yyyymmdd'),";

                if (m_well_hdr.SPUD_DATE.Contains(" ") == true)
                    strSQL = strSQL + "NULL,";
                else
                    strSQL = strSQL + "to_date('" + m_well_hdr.SPUD_DATE + "', 'yyyymmdd'),";
                strSQL = strSQL + "'" + m_well_hdr.RIGOPER + "',";
                strSQL = strSQL + "'" + m_well_hdr.RIGNAME + "',";
                strSQL = strSQL + "'" + m_well_hdr.FIELD_NAME + "')";

                m_dbOracle.InsertRecordToTable(strSQL);
            }
            catch (Exception exp)
            {
                m_cEgLog.LogMsg(strSQL, 0);
                MessageBox.Show(exp.ToString());
            }
        }

        /// <summary>
        /// Writes the WEH_HDR row positionally, so the 24 values must match the table's column
        /// order.
        /// </summary>
        public void Load_WEH_HDR()
        {
            if (bGoForward == false)
                return;
            string strSQL;

            strSQL = "insert into " + m_DS_Text + "_WEH_HDR ";
            try
            {
                strSQL = strSQL + "values(";
                strSQL = strSQL + m_weh_hdr.REFNUM + ",";
                strSQL = strSQL + "'" + m_weh_hdr.WELL_ID + "',";
                strSQL = strSQL + m_weh_hdr.SEQNUM + ",";
                strSQL = strSQL + "'" + m_weh_hdr.WELLKEY + "',";
                strSQL = strSQL + "'" + m_weh_hdr.FIELD_DESC + "',";
                strSQL = strSQL + "'" + m_weh_hdr.PERMIT_NUM + "',";
                if (m_weh_hdr.TD_DATE.Contains(" ") == true)
                    strSQL = strSQL + "NULL,";
                else
                    strSQL = strSQL + "to_date('" + m_weh_hdr.TD_DATE + "', 'yyyymmdd'),";
                if (m_weh_hdr.SUSP_DATE.Contains(" ") == true)
                    strSQL = strSQL + "NULL,";
                else
                    strSQL = strSQL + "to_date('" + m_weh_hdr.SUSP_DATE + "', 'yyyymmdd'),";
                strSQL = strSQL + m_weh_hdr.PROP_TVD + ",";
                strSQL = strSQL + m_weh_hdr.ATD_OH + ",";
                strSQL = strSQL + m_weh_hdr.ATD_ST1 + ",";
                strSQL = strSQL + m_weh_hdr.ATD_ST2 + ",";
                strSQL = strSQL + m_weh_hdr.ATD_ST3 + ",";
                strSQL = strSQL + m_weh_hdr.ATD_ST4 + ",";
                strSQL = strSQL + m_weh_hdr.ATD_ST5 + ",";
                strSQL = strSQL + m_weh_hdr.ATD_ST6 + ",";
                strSQL = strSQL + m_weh_hdr.PLGBK_TD + ",";
                strSQL = strSQL + m_weh_hdr.PROP_MD + ",";
                strSQL = strSQL + m_weh_hdr.DEEPEST_MD + ",";
                strSQL = strSQL + m_weh_hdr.PRES_ATD + ",";
                strSQL = strSQL + "'" + m_weh_hdr.HORIZONTAL + "',";
                strSQL = strSQL + "'" + m_weh_hdr.SUBSALT + "',";
                strSQL = strSQL + "'" + m_weh_hdr.EXPLORATRY + "',";
                strSQL = strSQL + "'" + m_weh_hdr.PLUG + "'";
                strSQL = strSQL + ")";
                m_dbOracle.InsertRecordToTable(strSQL);
            }
            catch (Exception exp)
            {
                m_cEgLog.LogMsg(strSQL, 0);
                MessageBox.Show(exp.ToString());
            }
        }

        /// <summary>
        /// Inserts one row per drilling record from type-7 lines. Each row has its own try, so one
        /// bad record does not stop the rest.
        /// </summary>
        public void Load_WEH_DRLG()
        {
            if (bGoForward == false)
                return;
            string strSQL;

            int nDrlgCount = m_weh_drlg.Count;
            if (nDrlgCount < 1)
            {
                m_cEgLogDbg.LogMsg("           **********", 0);
                m_cEgLogDbg.LogMsg("Load_WEH_DRLG - no record found", 0);
                m_cEgLogDbg.LogMsg("Well ID = " + m_well_hdr.WELL_ID + ", refnum = " + m_weh_hdr.REFNUM.ToString(),
                    0);
                return;
            }

            if (nDrlgCount > 1)
            {
                m_cEgLogDbg.LogMsg("           **********", 0);
                m_cEgLogDbg.LogMsg("Load_WEH_DRLG - more than one record found", 0);
                m_cEgLogDbg.LogMsg("Well ID = " + m_well_hdr.WELL_ID + ",  refnum = " + m_weh_hdr.REFNUM.ToString() + ",  count = " + nDrlgCount.ToString(),
                    0);
            }
 
            for (int i = 0; i < nDrlgCount; i++)
            {
                strSQL = "insert into " + m_DS_Text + "_WEH_DRLG ";
                try
                {
                    strSQL = strSQL + "(REFNUM, REC_SEQ, SCOUT_DATE,ACTIVITY, PRESDEP, HOLE_IND, MUD_WT, REMARK)";
                    strSQL = strSQL + " values(";
                    strSQL = strSQL + m_weh_drlg[i].REFNUM + ",";
                    strSQL = strSQL + m_weh_drlg[i].REC_SEQ + ",";
                    // Scout date follows the space-means-NULL rule.
                    if (m_weh_drlg[i].SCOUT_DATE.Contains(" ") == true)
                        strSQL = strSQL + "NULL,";
                    else
                        strSQL = strSQL + "to_date('" + m_weh_drlg[i].SCOUT_DATE + "', 'yyyymmdd'),";
                    strSQL = strSQL + "'" + m_weh_drlg[i].ACTIVITY + "',";
                    strSQL = strSQL + m_weh_drlg[i].PRESDEP + ",";
                    strSQL = strSQL + "'" + m_weh_drlg[i].HOLE_IND + "',";
                    strSQL = strSQL + m_weh_drlg[i].MUD_WT + ",";
                    strSQL = strSQL + "'" + m_weh_drlg[i].REMARK + "'";
                    strSQL = strSQL + ")";
                    m_dbOracle.InsertRecordToTable(strSQL);
                }
                catch (Exception exp)
                {
                    m_cEgLog.LogMsg(strSQL, 0);
                    m_cEgLog.LogMsg(exp.ToString(), 0);
                    MessageBox.Show(exp.ToString());
                }
            }


        }

        /// <summary>
        /// Flushes the buffered well through ten Load_* calls. Each call catches its own errors, so
        /// a failed table does not stop the ones after it.
        /// </summary>
        private void Load_SCOUT_Data()
        {
            // parse and write to DB in this sequence
            Load_WEH_HDR();
            Load_WELL_HDR();
            Load_WELL_OFFSHORE();
            Load_WELL_LOC();
            Load_WEH_MAINT();
            Load_WEH_DRLG();
            Load_WEH_COMP_INFO();
            Load_WEH_CASE_INFO();
            Load_WEH_SPBHLOC();
            Load_WEH_ABHLOC();
        }

        /// <summary>
        /// Runs one full load of m_strFileName, turning each header and its following child lines
        /// into one buffered well.
        /// </summary>
        public void ParseOOSA()
        {
            // Setting this on the current thread also covers the Load_* calls, which run on the
            // same thread. Under a culture with a decimal comma, 12.5 would print as 12,5 and
            // split into two SQL values.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US", false); // SQL numbers with a decimal point
            // Starts from empty lists, fresh structs and a zero header count, so nothing buffered
            // in a previous run is written with the first well.
            INITIALIZE();
            nOOSA = 0;

            try
            {
                // FileMode.Open throws if the file is missing. The outer catch logs and shows that
                // error, and nothing is inserted.
                using (FileStream fsSource = new FileStream(m_strFileName, FileMode.Open, FileAccess.Read))
                {
                    TextReader tr = new StreamReader(fsSource);
                    String strLine;
                    // Each line is a fixed-width record whose type code decides which buffer it
                    // fills.
                    while ((strLine = tr.ReadLine()) != null)
                    {
                        int nRecType;
                        int nLineLen = strLine.Length;
                        // Lines of ten characters or fewer, including empty ones, are skipped.
                        if (strLine.Length > 10)
                        {
                            // eliminate embedded apostrophes
                            string strNoApostr;
                            // Apostrophes become spaces of the same width. This keeps the
                            // fixed-width column positions and nLineLen correct while no quote
                            // reaches the SQL literals.
                            if (strLine.Contains("'") == true)
                            {
                                strNoApostr = strLine.Replace("'", " ");
                                strLine = strNoApostr;
                            }
                            // Reads the two-character record type through ParseSubString with
                            // arguments 6 and 2 and an empty default.
                            string strRecType = ParseSubString(strLine, nLineLen, 6, 2, "");
                            // TryParse leaves 0 when the field is not a number. 0 matches no
                            // branch, so such lines are ignored; a code like 01 parses to 1. Types
                            // other than 1, 3, 4, 5, 6 and 7 are ignored as well.
                            int.TryParse(strRecType, out nRecType);
                            if (nRecType == 1)
                            {
                                // A header starts a new well, so any well already buffered is
                                // written first and the buffer is cleared. This must come before
                                // the refnum lookup below, so the new maximums include the rows
                                // just inserted.
                                if (nOOSA > 0)
                                {
                                    Load_SCOUT_Data();
                                    m_bLoadData = false;
                                    INITIALIZE();
                                }
                                // The counter rises before the progress update, so the bar shows
                                // the number of headers reached, this one included.
                                nOOSA = nOOSA + 1;
                                SetProgress(nOOSA);


                                if (bGoForward == true)
                                {
                                    int nMax;
                                    // need to go to database
                                    nMax = int.Parse(m_dbOracle.GetMaxRefnum(Dataset + "_WEH_HDR"));
                                    // Refnum is the current table maximum plus one: with a WEH_HDR
                                    // maximum of 41 and a WELL_HDR maximum of 17, the well gets 42
                                    // and 18. int.Parse throws on a non-numeric result, and that
                                    // exception ends the whole run through the outer catch.
                                    m_weh_hdr.REFNUM = nMax + 1;

                                    nMax = int.Parse(m_dbOracle.GetMaxRefnum(Dataset + "_WELL_HDR"));
                                    m_well_hdr.REFNUM = nMax + 1;

                                    // Offshore and location rows share the WELL_HDR refnum. The
                                    // maintenance row and all child records use the WEH_HDR
                                    // refnum.
                                    m_well_offshore.REFNUM = m_well_hdr.REFNUM;
                                    m_well_loc.REFNUM = m_well_hdr.REFNUM;
                                    m_weh_maint.REFNUM = m_weh_hdr.REFNUM;
                                }


                                // The header line fills all the single-record structs in one call,
                                // and also yields one SPBHLOC entry in tmpInfo.
                                CommonType.WEH_SPBHLOC_STRUCT tmpInfo = new CommonType.WEH_SPBHLOC_STRUCT();
                                m_eEgOOSA.Parse_Well_Header(strLine, ref m_weh_hdr, ref m_well_hdr, ref m_well_loc, ref m_well_offshore,
                                    ref m_weh_maint, ref m_weh_cascomp, ref tmpInfo);
                                // Set after parsing so the entry carries this well's WEH_HDR
                                // refnum, whatever the parser left in it.
                                tmpInfo.REFNUM = m_weh_hdr.REFNUM;
                                m_weh_spbhloc.Add(tmpInfo);
                                m_bLoadData = true;

                            }
                            // Child lines copy the current WEH_HDR refnum, so each one belongs to
                            // the most recent header before it.
                            if (nRecType == 3)          // SPBHLOC
                            {
                                CommonType.WEH_SPBHLOC_STRUCT tmpSpbhloc = new CommonType.WEH_SPBHLOC_STRUCT();
                                tmpSpbhloc.REFNUM = m_weh_hdr.REFNUM;
                                m_eEgOOSA.Parse_WEH_SPBHLOC(strLine, ref tmpSpbhloc);
                                m_weh_spbhloc.Add(tmpSpbhloc);
                                CommonType.LAT_LON_STRUCT tmpLatLon = new CommonType.LAT_LON_STRUCT();
                                // The pair is kept only when ParseLatLon reports success;
                                // Load_WELL_LOC later derives the bottom location from these
                                // pairs.
                                if (m_eEgOOSA.ParseLatLon(strLine, nLineLen, 39, 13, 52, 13, ref tmpLatLon, ""))
                                    m_lis_LatLon_spbhloc.Add(tmpLatLon);
                            }
                            if (nRecType == 4)          // ABHLOC
                            {
                                CommonType.WEH_ABHLOC_STRUCT tmpAbhloc = new CommonType.WEH_ABHLOC_STRUCT();
                                tmpAbhloc.REFNUM = m_weh_hdr.REFNUM;
                                m_eEgOOSA.Parse_WEH_ABHLOC(strLine, ref tmpAbhloc);
                                m_weh_abhloc.Add(tmpAbhloc);
                            }

                            if (nRecType == 5)      // CASING INFO
                            {
                                CommonType.WEH_CASE_INFO_STRUCT TmpCasInfo = new CommonType.WEH_CASE_INFO_STRUCT();
                                TmpCasInfo.REFNUM = m_weh_hdr.REFNUM;
                                m_eEgOOSA.Parse_WEH_CASE_INFO(strLine, ref TmpCasInfo);
                                m_weh_case.Add(TmpCasInfo);
                            }

                            // Both structs get the well's WEH_HDR refnum before
                            // Parse_WEH_COMP_INFO fills the remaining fields.
                            if (nRecType == 6)      // COMPLETION INFORMATION
                            {
                                CommonType.WEH_COMP_INFO_STRUCT TmpCompInfo = new CommonType.WEH_COMP_INFO_STRUCT();
                                CommonType.WEH_CASCOMP_STRUCT TmpWellComp = new CommonType.WEH_CASCOMP_STRUCT();

                                TmpCompInfo.REFNUM = m_weh_hdr.REFNUM;
                                TmpWellComp.REFNUM = m_weh_hdr.REFNUM;

                                m_eEgOOSA.Parse_WEH_COMP_INFO(strLine, ref TmpCompInfo, ref TmpWellComp);
                                m_weh_comp.Add(TmpCompInfo);
                            }
                            if (nRecType == 7)          // DRILLING INFORMATION
                            {
                                CommonType.WEH_DRLG_INFO_STRUCT TmpDrlgInfo = new CommonType.WEH_DRLG_INFO_STRUCT();
                                TmpDrlgInfo.REFNUM = m_weh_hdr.REFNUM;
                                m_eEgOOSA.Parse_WEH_DRLG(strLine, ref TmpDrlgInfo);
                                m_weh_drlg.Add(TmpDrlgInfo);
                            }
                        }
                    }
                    // The last well has no following header to trigger its flush, so it is written
                    // here when a header was parsed.
                    tr.Close();

                    // write data buffer
                    if (m_bLoadData == true)
                        Load_SCOUT_Data();
                }
            }
            catch (Exception exp)
            {
                // Any exception escaping the loop, whether from file access, refnum parsing or a
                // parser call, stops the reading. A well still in the buffer at that point is not
                // written.
                m_cEgLog.LogMsg(exp.ToString(), 0);
                MessageBox.Show(exp.ToString());
            }
        }

        /// <summary>
        /// Wired to buttonCreateDS in InitializeComponent; the handler body is empty.
        /// </summary>
        private void buttonCreateDS_Click_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Form disposal: releases the components container when disposing, then lets the base form
        /// clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: sets the progress bar range to 1..1, resizes two controls, and hooks
        /// buttonCreateDS, buLoad and the form Load event to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();

            this.progressBar1.Maximum = 1;
            this.progressBar1.Minimum = 1;
            this.progressBar1.Step = 1;
            this.progressBar1.Value = 1;

            this.cb_FileProcessing.Size = new System.Drawing.Size(157, 23);

            this.comboBoxDS.Size = new System.Drawing.Size(216, 23);

            this.buttonCreateDS.Click += new System.EventHandler(this.buttonCreateDS_Click_1);

            this.buLoad.Click += new System.EventHandler(this.buOK_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(733, 422);
            this.Name = "EgOOSALoader";
            this.Text = "EgOOSALoader";
            this.Load += new System.EventHandler(this.EgOOSALoader_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


    }
}
