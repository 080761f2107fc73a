/*
 * Loads a comma-separated paleontology text file into an Oracle dataset, using a form built on the
 * shared loader base. The browse button checks the header line, counts wells and records the file
 * name in m_fileInfo. Load_PaleoData later reads that same file, so browsing comes before loading.
 * The load button reads the current highest REFNUM and starts Load_PaleoData on a worker thread.
 * That thread gathers consecutive lines that share a well ID into m_strPaleoDataList and passes
 * each group to Write_Paleo_Data, which adds or reuses a _WTOP_CNTL row for the well and inserts
 * one _WTOP_DATA row per line.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using EgDbMgrCommon.EgUtility;
using EgDbMgrCommon.EgDbUtility;

// PDI's International Paleontological Data by Well Identifier

namespace FenlaLin
{
    public class EgPaleoLoader : EgDbMgrCommon.cDbMgrLoader
    {
        #region Internal Data Structure
        /// <summary>
        /// Row for the well catalog table. PrepareSQLforCNTL reads only REFNUM, WELL_ID and
        /// FILE_ID, and writes fixed values for the other columns.
        /// </summary>
        private struct PALEO_CNTL_STRUCT
        {
            public int REFNUM;
            public String WELL_ID;
            public String FILE_ID;
            public int ENTRY_DATE;
            public int REVISION_DATE;
            public String LAST_REV_BY;
            public char DEPTH_UNIT;
            public char ACT;
        }
        /// <summary>
        /// One depth entry for a well, filled from fields 2 to 7 of a data line and written by
        /// PrepareSQLforDATA. Its REFNUM ties it to the catalog row.
        /// </summary>
        private struct PALEO_DATA_STRUCT
        {
            public int REFNUM; 
            public String NAME;
            public String  ECOZONE;	
            public int TOP_MDEPTH;
            public float TOP_TIME;			 
	        public String COMM;
	        public String COMPANY_SOURCE;
        }
        #endregion
        // Local data
        List<string> m_strPaleoDataList;
        /// <summary>
        /// Highest REFNUM handed out so far. buLoad_Click_Paleo seeds it from the table, and
        /// Write_Paleo_Data raises it by one for each well that gets a new catalog row.
        /// </summary>
        int m_iMaxRefnum;

        /// <summary>
        /// Today's date from the utility. It is spliced into to_date(..., 'yyyymmdd') for
        /// ENTRY_DATE and REVISION_DATE, so it has to be in that form.
        /// </summary>
        protected string m_Todate;

        private System.ComponentModel.IContainer components = null;
        //---------------------------RELATED TO DISPLAY CONTROL-----------------------------------------
        #region Forms_and controlfunction
        //===============================================================================
        //
        // PAleontology Data Loading FORM
        //
        //===============================================================================
        public EgPaleoLoader()
        {
            InitializeComponent();
            // The filter pairs a label with a pattern, so the base file dialog offers .TXT files.
            base.m_strFile_Filter = "All files (*.TXT)|*.TXT";
            base.m_strFile_Type = "Ascii Files";
            base.m_eLoadType = EgDbMgrCommon.CommonType.LoadType.PALEO;
            m_strLoadType = "PALEO";
            m_Utility.CFG_Filename = "PALEO.ini";
            // Captured once at construction, so a session that runs past midnight keeps stamping
            // the earlier date.
            m_Todate = m_Utility.GetToday();
        }

        /// <summary>
        /// Setup event to load DPLoader dialog 
        /// </summary>

        private void EgPaleo_Load(object sender, EventArgs e)
        {
            this.Setup_DbLoaderLog(m_strLoadType);
            this.m_cEgLog.Diagnostics = true;
            this.m_cEgLogSQL.Diagnostics = true;
            this.m_cEgLogDbg.Diagnostics = true;
            this.m_cEgLogMisc.Diagnostics = true;
            // A failed connection opens the login dialog, and the setup steps below run either
            // way.
            if (!this.MakeOracleConnection()) // if user cannot make a proper logIn, show login prompt
                this.LogIn_DB_Click(sender, e);

            // Buffer of raw lines for the well being collected. Write_Paleo_Data returns at once
            // while it is null or empty.
            m_strPaleoDataList = new List<string>();
            m_dbOracle.LOG_FILE = m_cEgLogSQL;
            this.PopulateDS();
             // Folder last used for this load type; Configure_Control shows it in the path box.
             m_CurrDataFolder = m_Utility.Get_MRU_DataSource(m_strLoadType);
            this.Configure_Control();
        }

        private void Configure_Control()
        {
            richTextFileBrowser.Text = m_CurrDataFolder;
        }

        #region File Record counting

        // count total records, Well ID, in the file
        private void GetFileRecords()
        {
            // The text of the path box becomes the file that both this count and Load_PaleoData
            // read.
            m_fileInfo.Filename = richTextFileBrowser.Text;
            // The count starts at 1, and the first well also differs from the "0" placeholder. So
            // wells A, A, B give 1 + 1 + 1 = 3.
            m_fileInfo.nRecords = 1;
            m_fileInfo.nFields = 7;
            using (StreamReader reader = File.OpenText(m_fileInfo.Filename))
            {
                // Header line. All seven column names must appear somewhere in it, in any order;
                // otherwise the file is rejected and both counts are set to 0.
                String record = reader.ReadLine();
                // here the new format, contains more fields is implemented                
                if (record.Contains("RECORD") && record.Contains("MDEPTH") && record.Contains("FAUNA") && 
                    record.Contains("AGE") && record.Contains("ECO") && record.Contains("COMMENTS") && record.Contains("SOURCE"))
                {
                    string strPrevWell = "0";
                    string strWell = "1";

                    bool lContinue = true;
                    // Counting stops at end of file, or at the first line with fewer than two
                    // fields or a well ID shorter than 12 characters. A trailing blank line
                    // therefore ends the scan.
                    while (!reader.EndOfStream && lContinue != false)
                    {
                        record = reader.ReadLine();
                        record.Trim();                        
                        string[] stringSeparators = new string[] { "," };
                        string[] fields = record.Split(stringSeparators, StringSplitOptions.None);
                        lContinue = fields.Length > 1;
                        if (lContinue)
                        {
                            // Field 1 is the well ID. Surrounding double quotes are stripped
                            // before the length test.
                            strWell = fields[1];
                            strWell = strWell.TrimStart('"');
                            strWell = strWell.TrimEnd('"');
                            if (strWell.Length < 12) 
                                lContinue = false;
                        }
                        if (lContinue)
                        {                            
                            // Only changes of well ID are counted, so each well's lines must sit
                            // together. A well that appears in two separate runs is counted twice.
                            if (strWell != strPrevWell)
                                m_fileInfo.nRecords++;
                            strPrevWell = strWell;
                        }                        
                    }
                    reader.Close();
                }
                else
                {
                    m_fileInfo.nRecords = 0;
                    m_fileInfo.nFields = 0;
                    MessageBox.Show("Invalid PDI Paleo Data File");
                }               
            }
        }
        #endregion

        /// <summary>
        /// Counts wells in the file named in the path box and shows the results. This also sets
        /// m_fileInfo.Filename for the later load.
        /// </summary>
        private void buttonDataBrowser_Click(object sender, EventArgs e)
        {
            GetFileRecords();
            tbRecords.Text = m_fileInfo.nRecords.ToString();
            tbField.Text = m_fileInfo.nFields.ToString();
        }
        #endregion

        #region query statements

        /// <summary>
        /// Doubles each single quote so a value can sit inside a SQL string literal: O'Neil becomes
        /// O''Neil. Null is returned as is, and concatenating it yields an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds a positional insert into the dataset's _WTOP_CNTL table: REFNUM, the quoted well
        /// and file IDs, today's date twice, then the fixed values 'EGCLIENT', 'F' and a single
        /// space. The table must therefore have exactly these eight columns in this order.
        /// </summary>
        private String PrepareSQLforCNTL(PALEO_CNTL_STRUCT ePaleo_cntl)
        {
            //PALEO__CNTL -- Tops Catalog
            //    REFNUM    NUMBER(10) NOT NULL, // WELL ID
            //    WELL_ID   VARCHAR2(20) NOT NULL,
            //    FILE_ID   VARCHAR2(40) NOT NULL,
            //    ENTRY_DATE        DATE,
            //    REVISION_DATE     DATE,
            //    LAST_REV_BY       VARCHAR2(20));

            String strSQL = " insert into " + m_Dataset;
            strSQL = strSQL + "_WTOP_CNTL values (";
            strSQL = strSQL + ePaleo_cntl.REFNUM.ToString();
            strSQL = strSQL + ",";
            strSQL = strSQL + "'" + EscapeSql(ePaleo_cntl.WELL_ID) + "'";
            strSQL = strSQL + ",";
            strSQL = strSQL + "'" + EscapeSql(ePaleo_cntl.FILE_ID) + "'";     // File ID is slightly different from FORMATION.TOPS
            strSQL = strSQL + ",";                                // FORMATION.TOPS FILE ID=YYYYMMDD.SENDER;
                                                                  // PALEO.TOPS         FILE ID=YYYYMMDD.Paleo.ogWell;       
            strSQL = strSQL + "to_date('" + m_Todate + "', 'yyyymmdd')";
            strSQL = strSQL + ",";
            strSQL = strSQL + "to_date('" + m_Todate + "', 'yyyymmdd')";
            strSQL = strSQL + ",";
            strSQL = strSQL + "'EGCLIENT'";
            strSQL = strSQL + ",";
            strSQL = strSQL + "'F'";
            strSQL = strSQL + ",";
            strSQL = strSQL + "' '";
            strSQL = strSQL + ")";
            return strSQL;
        }
        /// <summary>
        /// Builds an insert with an explicit column list for _WTOP_DATA. Numbers go in unquoted
        /// through ToString, so TOP_TIME relies on the en-US culture set on the loading thread to
        /// print a dot, e.g. 12.5 rather than 12,5.
        /// </summary>
        private String PrepareSQLforDATA(PALEO_DATA_STRUCT dataStruct)
        {
            //PALEO_DATA:
            //    REFNUM            NUMBER(10) NOT NULL,      // WELL ID
            //    NAME              VARCHAR2(50) NOT NULL,    // FAUNA
            //    TOP_MDEPTH        NUMBER(7),            // MDEPTH
            //    TOP_TIME          NUMBER(8,4),              // AGE
            //    ECOZONE           VARCHAR2(50),             
            //    COMM              VARCHAR2(100),            // COMMENTS
            //    COMPANY_SOURCE    VARCHAR2(20)              // SOURCE  
            String strSQL = " insert into " + m_Dataset;
            strSQL = strSQL + "_WTOP_DATA ";
            strSQL = strSQL + "(REFNUM, NAME, TOP_MDEPTH, TOP_TIME, ECOZONE, COMM, COMPANY_SOURCE) ";
            strSQL = strSQL + " values (";
            strSQL = strSQL + dataStruct.REFNUM.ToString();
            strSQL = strSQL + ", ";
            strSQL = strSQL + "'" + EscapeSql(dataStruct.NAME.ToString()) + "'";
            strSQL = strSQL + ", ";
            strSQL = strSQL + dataStruct.TOP_MDEPTH.ToString();
            strSQL = strSQL + ", ";
            strSQL = strSQL + dataStruct.TOP_TIME.ToString();
            strSQL = strSQL + ", ";
            strSQL = strSQL + "'" + EscapeSql(dataStruct.ECOZONE) + "'";
            strSQL = strSQL + ", ";
            strSQL = strSQL + "'" + EscapeSql(dataStruct.COMM.ToString()) + "'";
            strSQL = strSQL + ", ";
            strSQL = strSQL + "'" + EscapeSql(dataStruct.COMPANY_SOURCE.ToString()) + "'";
            strSQL = strSQL + ")";
            return strSQL;
        }

        // For each data set there are two tables, both of them are related via REFNUM
        private void Write_Paleo_Data(String szRecord)
        {
            // Writes one buffered well. The first line decides the catalog row and the REFNUM,
            // then every line becomes a depth row. szRecord is the file ID chosen by
            // Load_PaleoData; it is either stored or compared with the stored one.
            if (m_strPaleoDataList == null)
                return;
            int count = m_strPaleoDataList.Count;
            if (count < 1)
                return;

            String strSQL, buff;
            String strTruncated = "";
            bool bInsertToTable = true;
            String saArr;
            int size = m_strPaleoDataList.Count;
            String[] saFields;
            if (size <= 0) return;
            // A new REFNUM is reserved up front and given back if the well is already catalogued.
            // Example: a maximum of 41 becomes 42 for a new well, or drops back to 41 while the
            // existing well's REFNUM is used.
            m_iMaxRefnum++;
            int iRef_num = m_iMaxRefnum;
            bool bWellIDexist = false;
            for (int j = 0; j < size; j++)
            {
                saArr = m_strPaleoDataList[j];
                strSQL = "";
                saArr.Trim();
                // Splits only on commas that are followed by an even number of double quotes up to
                // the end of the line, i.e. commas outside quotes. So 1,"A,B",3 gives 1, "A,B" and
                // 3.
                saFields = Regex.Split(saArr, ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)"); // commas inside quotes stay in their field
                bInsertToTable = saFields.Length > 0;
                if (bInsertToTable)
                {
                    // Field 0 also seeds szFileid, which GetStringItem then overwrites with the
                    // stored FILE_ID.
                    buff = saFields[0];  //record counter
                    bInsertToTable = true;
                    // Only the first buffered line touches the catalog table, because every line
                    // in the buffer shares one well ID.
                    if (j == 0) // 1st data line
                    {
                        //Write to CNTL table
                        PALEO_CNTL_STRUCT ePaleo_cntl = new PALEO_CNTL_STRUCT();
                        ePaleo_cntl.FILE_ID = szRecord; // fileid
                        ePaleo_cntl.WELL_ID = m_Utility.TrimString(saFields[1]);
                        bWellIDexist = m_dbOracle.IsStringItemExisted("WELL_ID", ePaleo_cntl.WELL_ID, m_Dataset, "_WTOP_CNTL");
                        if (bWellIDexist)
                        {
                            //retrieve refnum
                            // check if FILEID is newer
                            string szCond = " where WELL_ID =" + "'" + EscapeSql(ePaleo_cntl.WELL_ID) + "'";
                            // Fetches the stored REFNUM into iRef_num. Whether the lookup succeeds
                            // decides whether the depth rows below are inserted.
                            bInsertToTable = m_dbOracle.GetIntItem("REFNUM", m_Dataset + "_WTOP_CNTL", szCond, ref iRef_num);
                            m_iMaxRefnum--; // not changed since no insertion to _CNTL table
                            string szFileid = buff;
                            m_dbOracle.GetStringItem("FILE_ID", m_Dataset + "_WTOP_CNTL", szCond, ref szFileid);
                            // FILE IDs are compared as strings, so a date-first ID with a later
                            // date compares greater, e.g. "20110301..." over "20101115...". Only a
                            // newer ID replaces the stored one; with an older ID, rows are still
                            // added when the REFNUM lookup succeeded.
                            if (szFileid != szRecord)
                                if (szRecord.CompareTo(szFileid) > 0) // new FILEID is newer
                                {
                                    string szLOG;
                                    szLOG = szFileid + " (current) vs. (new) " + szRecord;
                                    m_cEgLogSQL.LogMsg(szLOG, 0);

                                    strSQL = "Update ";
                                    strSQL = strSQL + m_Dataset;
                                    strSQL = strSQL + "_WTOP_CNTL";
                                    strSQL = strSQL + " set FILE_ID = ";
                                    strSQL = strSQL + "'" + EscapeSql(ePaleo_cntl.FILE_ID) + "'";
                                    strSQL = strSQL + " where WELL_ID = ";
                                    strSQL = strSQL + "'" + EscapeSql(ePaleo_cntl.WELL_ID) + "'";
                                    m_cEgLogSQL.LogMsg(strSQL, 0);
                                    m_dbOracle.DoExecuteNonQuery(strSQL); // its the FILE_ID from the TOPS file
                                    //if yes, continue to add new data
                                    bInsertToTable = true;
                                }

                        }
                        else
                        {
                            //write to CNTL table
                            ePaleo_cntl.REFNUM = iRef_num;
                            // New well: writes a catalog row with the REFNUM just reserved.
                            strSQL = this.PrepareSQLforCNTL(ePaleo_cntl);
                            m_dbOracle.DoExecuteNonQuery(strSQL);
                            bInsertToTable = true;
                        }
                        m_cEgLogDbg.LogMsg("\r\n", 0);
                    }
                    // Write the tops to DATA table
                    PALEO_DATA_STRUCT dataStruct = new PALEO_DATA_STRUCT();
                    // Every row of the well shares the catalog REFNUM, whether new or reused.
                    dataStruct.REFNUM = iRef_num;

                    // MDEPTH must be a whole number. A value such as 1234.5, or an empty field,
                    // makes Convert.ToInt32 throw inside the worker thread.
                    dataStruct.TOP_MDEPTH = Convert.ToInt32(saFields[2]); // MDEPTH
                    // The duplicate check applies only to wells already in the catalog, and only
                    // when appending. A new well or a fresh table inserts every line.
                    if (bWellIDexist) // replace if existed
                    {
                        if (!m_bFreshTable) // if user checked to append to an existing table
                        {
                            strSQL = " select TOP_MDEPTH, REFNUM from " + m_Dataset + "_WTOP_DATA ";
                            strSQL = strSQL + " where TOP_MDEPTH=" + dataStruct.TOP_MDEPTH.ToString();
                            strSQL = strSQL + " and REFNUM=" + dataStruct.REFNUM.ToString();
                            // A row with the same REFNUM and depth counts as already loaded,
                            // whatever its fauna or age. So a second fauna at one depth of an
                            // existing well is skipped.
                            bool bExisted = m_dbOracle.HasRow(strSQL);
                            if (bExisted) // identical record existed, skip         
                                bInsertToTable = false;
                        }
                        //else, force loading                         
                    }

                    if (bInsertToTable)
                    {
                        dataStruct.NAME = m_Utility.TrimString(saFields[3]); // Fauna
                        m_Utility.ConvertStringToFloat(saFields[4], ref dataStruct.TOP_TIME);
                        dataStruct.ECOZONE = m_Utility.TrimString(saFields[5]);

                        dataStruct.COMM = m_Utility.TrimString(saFields[6]); // comments
                        // Cut to the 100-character column width, with the original length logged,
                        // so long comments load shortened rather than exceeding the column.
                        if (dataStruct.COMM.Length > 100)
                        {
                            string dbg_strLog = "Length of COMM exceeds 100 characters - " + dataStruct.COMM.Length.ToString(); // debuggin'
                            m_cEgLogSQL.LogMsg(dbg_strLog, 0);
                            strTruncated = dataStruct.COMM.Substring(0, 100);
                            dataStruct.COMM = strTruncated;
                        }
                        dataStruct.COMPANY_SOURCE = m_Utility.TrimString(saFields[7]);
                        // Same truncation for the 20-character source column.
                        if (dataStruct.COMPANY_SOURCE.Length > 20)
                        {
                            string dbg_strLog = "Length of COMPANY_SOURCE exceeds 20 characters - " + dataStruct.COMPANY_SOURCE.Length.ToString(); // debuggin'
                            m_cEgLogSQL.LogMsg(dbg_strLog, 0);
                            strTruncated = dataStruct.COMPANY_SOURCE.Substring(0, 20);
                            dataStruct.COMPANY_SOURCE = strTruncated;
                        }
                        strSQL = PrepareSQLforDATA(dataStruct);
                        m_dbOracle.DoExecuteNonQuery(strSQL);
                    }
                }
            }
        }
        #endregion

        // assumption: all data in the same file is from the same well

        #region DataLoad
        private void buLoad_Click_Paleo(object sender, EventArgs e)
        {
            // Fixes number formatting on the UI thread, which parses the maximum REFNUM below.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US", false);
            buttonSaveScreen.Visible = true;
                m_cEgLog.isSuspended = false;
            m_cEgLogSQL.isSuspended = false;
            m_cEgLogDbg.isSuspended = false;
            m_cEgLogMisc.isSuspended = false;
            tbRecordDone.Text = "0";
            // Nothing is loaded without a dataset name, because it prefixes both table names.
            if (comboBoxDS.Text.Length < 1)
            {
                MessageBox.Show("Please Select a Dataset");
                return;
            }

            m_Dataset = comboBoxDS.Text;
            this.m_cEgLog.LogMsg("button_Load_Click-" + m_strFileName, 1);
            this.m_cEgLogSQL.LogMsg("button_Load_Click-" + m_strFileName, 1);
            this.m_cEgLogDbg.LogMsg("button_Load_Click-" + m_strFileName, 1);
            this.m_cEgLogMisc.LogMsg("button_Load_Click-" + m_strFileName, 1);

            DialogResult dlResult;
            dlResult = MessageBox.Show("Do you want to load Paleo Data by PDI into Dataset " + m_Dataset.ToUpper() + "?", "Important Query", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dlResult == DialogResult.No)
                return;

            buLoad.Enabled = false;
            buStop.Enabled = false;
            m_bCancel = false;

            // set Maxrefnum
            string szRef;
            // Seeds the REFNUM counter from the catalog table. If the result is null,
            // Convert.ToInt32 gives 0 and the first new well gets REFNUM 1; text that is not a
            // whole number throws.
            szRef = m_dbOracle.GetMaxRefnum(m_Dataset + "_WTOP_CNTL");
            m_iMaxRefnum = Convert.ToInt32(szRef);


            // The base UI delegates are set up before the thread starts, and each is called once
            // here to reset the progress and result display.
            this.del_SetProgress = new EgDbMgrCommon.cDbMgrLoader.ObjectDelegate(SetProgress);
            this.del_InitializeControl = new EgDbMgrCommon.cDbMgrLoader.ObjectDelegate(InitializeControl);
            this.del_StopLoading = new EgDbMgrCommon.cDbMgrLoader.ObjectDelegate(StopLoading);
            this.del_SetResult = new EgDbMgrCommon.cDbMgrLoader.ObjectDelegate(SetResult);
            this.del_SetProgress(0);
            this.del_SetResult(-1);
            this.del_StopLoading(true);
            this.del_InitializeControl(true);
            // Load_PaleoData runs on its own thread. buStop_Click sets m_bCancel, which that loop
            // reads before each line.
            theThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.Load_PaleoData));
            theThread.Start();
        }

        private void Load_PaleoData()
        {
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US", false); // as buLoad_Click_Paleo: this thread writes the SQL
            // Counts progress in wells. It starts at 1 and rises after each well is written, so
            // three wells end at 4.
            int iRec = 1;
            base.SetProgress(iRec); // just left displaying a zero

            // read all data records ()
            using (StreamReader reader = File.OpenText(m_fileInfo.Filename))
            {
                // The header check matches the one in GetFileRecords.
                String record = reader.ReadLine();

                if (record.Contains("RECORD") && record.Contains("MDEPTH") && record.Contains("FAUNA") &&
                    record.Contains("AGE") && record.Contains("ECO") && record.Contains("COMMENTS") && record.Contains("SOURCE"))
                {
                    // here the new format, contains more fields is implemented
                    string strPrevWell = "0"; // assume Well ID does not start with 0
                    string strWell = "1";
                    // strFileid holds the greatest field 0 seen for the current well and is passed
                    // to Write_Paleo_Data when the well ends.
                    string strFileid = "";
                    string dummyFileid = "";
                    bool bProceed = true;
                    bool bFirstTime = true;
                    // Stops at end of file, at the first short or malformed line, or on cancel. In
                    // each case the last buffered well is still written after the loop.
                    while (!reader.EndOfStream && bProceed && !m_bCancel)
                    {
                        record = reader.ReadLine();
                        record.Trim();
                        string[] stringSeparators = new string[] { "," };
                         string[] fields = record.Split(stringSeparators, StringSplitOptions.None);
                        bProceed = fields.Length > 1;
                        if (bProceed)
                        {      
                            dummyFileid = fields[0];
                            strWell = m_Utility.TrimString(fields[1]);
                            if (strWell.Length < 12) bProceed = false;
                        }
                        if (bProceed) // advanced check 2010-11
                        {
                            // The first valid line sets the previous well to itself, so it is
                            // buffered rather than flushing an empty buffer.
                            if (bFirstTime)
                            {
                                strPrevWell = strWell;
                                bFirstTime = false;
                                strFileid = dummyFileid;
                            }
                            //process to new well ID - empty output buffer                        
                            if (strWell != strPrevWell) // a new tops data to a well came!!!
                            {
                                // The finished well is written before the buffer is reset, and
                                // this line starts the next well. The file ID restarts from this
                                // line's field 0.
                                Write_Paleo_Data(strFileid);
                                m_strPaleoDataList.Clear();
                                m_strPaleoDataList.Add(record);
                                strFileid = dummyFileid;
                                iRec++;
                                this.SetProgress(iRec);
                            }
                            else
                                m_strPaleoDataList.Add(record);
                            // After this, a larger field 0 later in the same well replaces the
                            // file ID: 20101020 followed by 20101105 keeps 20101105.
                            strPrevWell = strWell;

                            // for the FILEID - get the latst date which usually the current date
                            if(dummyFileid.CompareTo(strFileid)>0) strFileid=dummyFileid;
                        }
                    }
                    reader.Close();
                    // Flushes the last well, including one left over after a cancel. An empty
                    // buffer returns at once.
                    Write_Paleo_Data(strFileid);
                    m_strPaleoDataList.Clear();
                    iRec++;
                    base.SetProgress(iRec); // write the last data buffer
                }
                else
                {
                    // Nothing is written for a file whose header lacks any of the seven names.
                    MessageBox.Show("Invalid PDI Paleo Data File");
                }               
            }
        }

        private void buttonCreateDS_Click_1(object sender, EventArgs e)
        {

            m_Dataset = comboBoxDS.Text;
            // The drop runs before the create. Both use the name in the combo box, and no
            // confirmation is asked.
            m_dbOracle.Drop_PaleoTOPS_Dataset(m_Dataset);
            m_dbOracle.Create_PaleoTOPS_Dataset(m_Dataset);
        }

        #endregion

        
        private void buStop_Click(object sender, EventArgs e)
        {
            // The flag stops the worker's read loop at its next check, and the well already
            // buffered is still written.
            MessageBox.Show("Stop Loading Paleo Data");
            del_StopLoading(true);
            m_bCancel = true;
            buLoad.Enabled = false;
            buStop.Enabled = false;

        }

        private void LogIn_DB_Click_1(object sender, EventArgs e)
        {
            // With a connection object present, shows the base's current database name and reloads
            // the dataset list.
            if (m_dbOracle != null)
            {
                tb_Database.Text = EgDbMgrCommon.cDbMgrLoader.m_DB;
                this.PopulateDS();

            }
        }

        /// <summary>
        /// Standard designer dispose: the component container is released only on explicit
        /// disposal, then the base cleans up.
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
        /// Adjusts controls inherited from the base form. It relabels the counts as wells, leaves
        /// only single-file loading enabled, hides the load-selection options and wires this
        /// loader's handlers, including EgPaleo_Load on Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.Size = new Size(118, 13);
            this.label3.Text = "Actual wells processed:";
            // 
            // label1
            // 
            this.label1.Size = new Size(95, 15);
            this.label1.Text = "Number Of Wells:";
            // 
            // cb_FileProcessing
            // 
            this.cb_FileProcessing.Size = new Size(157, 23);
            // 
            // comboBoxDS
            // 
            this.comboBoxDS.Size = new Size(216, 23);
            // 
            // rb_ByFile
            // 
            this.rb_ByFile.Checked = true;
            this.rb_ByFile.TabStop = true;
            // 
            // rb_ByFolder
            // 
            this.rb_ByFolder.Checked = false;
            this.rb_ByFolder.Enabled = false;
            this.rb_ByFolder.TabStop = false;
            // 
            // buttonDataBrowser
            // 
            this.buttonDataBrowser.Text = "Select Data File ...";
            this.buttonDataBrowser.Click += new EventHandler(this.buttonDataBrowser_Click);
            // 
            // buttonCreateDS
            // 
            this.buttonCreateDS.Click += new EventHandler(this.buttonCreateDS_Click_1);
            // 
            // LogIn_DB
            // 
            this.LogIn_DB.Click += new EventHandler(this.LogIn_DB_Click_1);
            // 
            // buLoad
            // 
            this.buLoad.Click += new EventHandler(this.buLoad_Click_Paleo);
            // 
            // buStop
            // 
            this.buStop.Click += new EventHandler(this.buStop_Click);
            // 
            // rb_LoadSelected
            // 
            this.rb_LoadSelected.Visible = false;
            // 
            // rb_LoadALLFiles
            // 
            this.rb_LoadALLFiles.Visible = false;
            // 
            // EgPaleoLoader
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(738, 435);
            this.Name = "EgPaleo";
            this.Text = "EgPaleo";
            this.Load += new EventHandler(this.EgPaleo_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
