/*
 * Holds the state and shared steps of the loader dialogs. These cover connecting through a native
 * library that also supplies the login, listing the datasets of the load type, and choosing a data
 * file whose folder is remembered per load type. They also count records in a fixed-width file,
 * format SQL literals, and number lease headers and operators. The login button connects and only
 * then fills the dataset list, and ConfigRefnum needs InitLeaseTableParams to have run first. The
 * progress callbacks may be called from a loading thread and hand themselves to the dialog's
 * thread before touching controls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using EgDbMgrCommon.EgUtility;

namespace EgDbMgrCommon
{
    public delegate void ExampleCallback(int RecordsProcessed);

    /// <summary>
    /// Common base dialog of the database manager's loaders: login, logs, dataset list,
    /// data file choice, progress and the lease bookkeeping shared by the Tobin loaders.
    /// </summary>
    public partial class cDbMgrLoader : Form
    {
        public delegate void ObjectDelegate(object obj);

        [DllImport("NewIeDbMgr.dll")]
        private static extern bool GetLoginInfo(
            [MarshalAs(UnmanagedType.LPArray)] Byte[] lpBuffer, [MarshalAs(UnmanagedType.LPArray)] int[] nSize);

        [DllImport("NewIeDbMgr.dll")]
        private static extern bool GetLoginInfoLength(
            [MarshalAs(UnmanagedType.I4)] int lpBuffer, [MarshalAs(UnmanagedType.LPArray)] int[] nSize);

        [DllImport("NewIeDbMgr.dll", EntryPoint = "EGLib_ConnectDB")]
        private static extern bool EGLib_ConnectDB(bool bNewConnect);

        #region Login and logs
        /// <summary>
        /// Static, so one login serves every loader in the process, and SetLogin or ThreadWithState
        /// on any dialog changes it for all.
        /// </summary>
        public static string m_UID;
        public static string m_PWD;
        public static string m_DB;

        /// <summary>
        /// Only this log is made by the constructor; the debug, SQL and misc logs stay null until
        /// Setup_DbLoaderLog, which also replaces this one.
        /// </summary>
        protected EgLog m_cEgLog;
        protected EgLog m_cEgLogSQL;
        protected EgLog m_cEgLogDbg;
        protected EgLog m_cEgLogMisc;
        protected DBMgrOracle2 m_dbOracle;
        protected cUtility m_Utility = new cUtility();
        #endregion

        #region Load state
        protected string m_strFile_Filter;
        protected string m_strFile_Type;
        protected CommonType.LoadType m_eLoadType;
        protected string m_strLoadType;
        protected string m_CurrDataFolder;
        protected string[] m_DataFile;
        protected CommonType.FILE_INFO_STRUCT m_fileInfo;
        protected string m_strFileName;
        protected string m_strFilenamePrefix;
        protected bool m_bFileReady;
        protected bool m_bCancel;
        protected bool m_bFreshTable;
        protected bool m_bNewDataset;
        protected string m_DS_Text;
        protected string m_Dataset;
        protected string m_GoodDataset;
        protected List<string> m_strListDS;
        protected int m_nFields;
        protected int m_nRecords;
        protected string m_sDateCreate;

        protected Thread thLoadTobin;
        protected Thread theThread;
        protected ObjectDelegate del_SetProgress;
        protected ObjectDelegate del_InitializeControl;
        protected ObjectDelegate del_StopLoading;
        protected ObjectDelegate del_SetResult;
        protected ExampleCallback callback;
        #endregion

        #region Lease bookkeeping
        protected string m_LeaseDataset;
        protected bool m_bExistedLEH;
        protected bool m_bExistedLEO;
        protected bool m_bExistedLEL;
        protected bool m_bExistedLEL2;
        protected bool m_bExistedOPR;
        protected bool m_bExistedLENUM;
        protected bool m_bExistedOCSNUM;
        protected string m_CurrLENUM;
        /// <summary>
        /// Refnum of the lease header last chosen by ConfigRefnum; m_MaxRefnumLEH is the highest
        /// taken so far, read from the table by InitLeaseTableParams and raised for each new lease.
        /// </summary>
        protected int m_CurrRefnumLEH;
        protected int m_MaxRefnumLEH;
        protected int m_CurrRefnumLEO;
        protected Dictionary<string, int> m_LEHrefnumDict;
        #endregion

        public cDbMgrLoader()
        {
            InitializeComponent();
            // The log takes the runtime type's name, so each derived loader writes its own file,
            // emptied each time a dialog is built.
            m_cEgLog = new EgLog(true, "Ie" + GetType().Name, GetType().Name);
        }

        #region Properties
        protected string FILE_PREFIX
        {
            get { return m_strFilenamePrefix; }
            set { m_strFilenamePrefix = value; }
        }

        /// <summary>
        /// Backed by m_DS_Text, the dataset text that ThreadWithState sets, not by m_Dataset.
        /// </summary>
        public string Dataset
        {
            get { return m_DS_Text; }
            set { m_DS_Text = value; }
        }

        public string Filename
        {
            get { return m_strFileName; }
            set { m_strFileName = value; }
        }

        public int Fields
        {
            get { return m_nFields; }
        }

        public int Records
        {
            get { return m_nRecords; }
        }
        #endregion

        #region Login and datasets
        public void SetLogin(string UID, string PWD, string DB)
        {
            m_UID = UID;
            m_PWD = PWD;
            m_DB = DB;
        }

        public void ThreadWithState(string UID, string PWD, string DB, string FileName, string Dataset)
        {
            SetLogin(UID, PWD, DB);
            m_strFileName = FileName;
            m_DS_Text = Dataset;
        }

        // login "user\password\server" handed on by the host
        protected bool MakeOracleConnection()
        {
            // Connects first, but the result is checked only at the end, so the login is read and
            // the manager object built even when the connection fails.
            bool bDBGood = EGLib_ConnectDB(true);

            // Two calls: the first leaves the login length in nSize[0], and the second fills a
            // buffer of that size.
            int[] nSize = new int[1];
            GetLoginInfoLength(0, nSize);
            Byte[] buffer = new Byte[nSize[0]];
            GetLoginInfo(buffer, nSize);

            // The text is read as ASCII and split on backslashes. With fewer than three parts the
            // static login already set is kept, and parts after the third are ignored.
            String[] strInfo = Encoding.ASCII.GetString(buffer).Split('\\');
            if (strInfo.Length >= 3)
                SetLogin(strInfo[0], strInfo[1], strInfo[2]);

            m_dbOracle = new DBMgrOracle2(m_UID, m_PWD, m_DB);
            tb_Database.Text = m_DB;
            return bDBGood && m_dbOracle.M_oraConnection != null;
        }

        protected void LogIn_DB_Click(object sender, EventArgs e)
        {
            if (MakeOracleConnection())
                PopulateDS();
        }

        /// <summary>
        /// Lease and ownership both list the LEH datasets and paleo the WTOP_CNTL ones; any other
        /// load type gets an empty list, which makes PopulateDS return false.
        /// </summary>
        protected List<string> GetDSPrefix(CommonType.LoadType eLoadType)
        {
            List<string> strList = new List<string>();
            switch (eLoadType)
            {
                case CommonType.LoadType.LEASE:
                case CommonType.LoadType.OWNERSHIP:
                    strList.Add("LEH");
                    break;
                case CommonType.LoadType.PALEO:
                    strList.Add("WTOP_CNTL");
                    break;
            }
            return strList;
        }

        protected bool PopulateDS()
        {
            List<string> strList = GetDSPrefix(m_eLoadType);
            comboBoxDS.ResetText();
            if (strList.Count < 1 || m_dbOracle == null || m_dbOracle.M_oraConnection == null)
                return false;
            // Only the first prefix is asked for; the result is true when at least one dataset
            // came back.
            m_strListDS = m_dbOracle.GetDatasets(strList[0]);
            comboBoxDS.DataSource = m_strListDS;
            return m_strListDS.Count > 0;
        }

        // a dataset name that is not in the list yet
        private void comboBoxDS_TextChanged(object sender, EventArgs e)
        {
            // Only the typed text is upper-cased, so a list entry in lower case never matches and
            // the name counts as new; a null list makes every name new.
            m_bNewDataset = m_strListDS == null || !m_strListDS.Contains(comboBoxDS.Text.ToUpper());
        }

        // by file, for a loader that names its file type: the chosen file goes to the data source box
        // before the loader's own handler of the button reads it
        private void buttonDataBrowser_ChooseFile(object sender, EventArgs e)
        {
            if (!rb_ByFile.Checked || m_strFile_Filter == null)
                return;
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = m_strFile_Type;
            dialog.Filter = m_strFile_Filter;
            dialog.InitialDirectory = m_CurrDataFolder;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                richTextFileBrowser.Text = m_strFileName = dialog.FileName;
                // The folder is stored per load type through cUtility, which rewrites its settings
                // file at once.
                m_CurrDataFolder = Path.GetDirectoryName(dialog.FileName);
                m_Utility.Set_MRU_DataSource(m_strLoadType, m_CurrDataFolder);
            }
        }
        #endregion

        #region Logs and parsing
        protected void Setup_DbLoaderLog(string szLoaderName)
        {
            // Four files, Ie<name>, Ie<name>Dbg, Ie<name>SQL and Ie<name>Misc, each emptied when
            // made and all tagged with the loader name.
            m_cEgLog = new EgLog(true, "Ie" + szLoaderName, szLoaderName);
            m_cEgLogDbg = new EgLog(true, "Ie" + szLoaderName + "Dbg", szLoaderName);
            m_cEgLogSQL = new EgLog(true, "Ie" + szLoaderName + "SQL", szLoaderName);
            m_cEgLogMisc = new EgLog(true, "Ie" + szLoaderName + "Misc", szLoaderName);

            m_cEgLog.LogMsg("Start " + szLoaderName + " Loader ", 1);
            m_cEgLogDbg.LogMsg("Start " + szLoaderName + " Loader ", 1);
            m_cEgLogSQL.LogMsg("Start " + szLoaderName + " Loader ", 1);
            m_cEgLogMisc.LogMsg("Start " + szLoaderName + " Loader ", 1);
        }

        // the well files' fixed-width parsing, as EgOOSA_IO does it
        private static readonly FenlaLin.EgOOSA_IO m_WellParser = new FenlaLin.EgOOSA_IO();

        protected string ParseSubString(string strIN, int strLen, int from, int to, string szLogInfo)
        {
            return m_WellParser.ParseSubString(strIN, strLen, from, to, szLogInfo);
        }

        // number of wells (type 01 records) in the OOSA/SCOUT file
        protected int GetOOSARecordCount()
        {
            int nWells = 0;
            // Reads the file line by line without loading it whole; lines of ten characters or
            // fewer are skipped before parsing.
            foreach (string strLine in File.ReadLines(m_strFileName))
            {
                if (strLine.Length > 10 && ParseSubString(strLine, strLine.Length, 6, 2, "") == "01")
                    nWells++;
            }
            m_nRecords = m_fileInfo.nRecords = nWells;
            tbRecords.Text = nWells.ToString();
            tbRecordDone.Text = "0";
            progressBar1.Maximum = Math.Max(nWells, 1);
            return nWells;
        }

        // value as an SQL literal: 1 integer, 3 float, 4 quoted text, 5 date from yyyymmdd
        protected string AddField(object value, int iFieldType)
        {
            // A null value becomes an empty string, so types 1 and 3 give NULL and text gives ''.
            // Numbers use the invariant culture, so 2.5 stays 2.5 on any machine.
            string szValue = Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
            switch (iFieldType)
            {
                case 1:
                case 3:
                    return (szValue.Trim().Length > 0) ? szValue : "NULL";
                case 5:
                    szValue = szValue.Trim();
                    // Eight characters other than eight zeros become
                    // to_date('<value>','yyyymmdd'), and any other length gives NULL. The
                    // characters are not checked to be digits.
                    return (szValue.Length == 8 && szValue != "00000000") ? "to_date('" + szValue + "','yyyymmdd')" : "NULL";
                default:
                    // Type 4 and any unknown code: single quotes are doubled, so it's becomes
                    // 'it''s'.
                    return "'" + szValue.Replace("'", "''") + "'";
            }
        }
        #endregion

        #region Lease bookkeeping
        protected void InitLeaseTableParams()
        {
            if (m_LEHrefnumDict == null)
                m_LEHrefnumDict = new Dictionary<string, int>();
            // The highest LEH refnum comes back as a string, and int.Parse throws on anything that
            // is not a whole number; m_LeaseDataset and m_dbOracle must be set before this runs.
            m_MaxRefnumLEH = int.Parse(m_dbOracle.GetMaxRefnum(m_LeaseDataset + "_LEH"));
            m_CurrLENUM = null;
        }

        // iCode 11: the lease header (LEH) of lease number strLCN, existing or next
        protected void ConfigRefnum(string strLCN, int iCode)
        {
            if (iCode != 11)
                return;
            m_CurrLENUM = strLCN;
            int iRefnum = 0;
            // The dictionary is checked first and the table only on a miss, with the lease
            // number's single quotes doubled. The lease exists when either lookup returns true.
            m_bExistedLENUM = m_LEHrefnumDict.TryGetValue(strLCN, out iRefnum) ||
                m_dbOracle.GetIntItem("REFNUM", m_LeaseDataset + "_LEH", " where LENUM = '" + strLCN.Replace("'", "''") + "'", ref iRefnum);
            if (!m_bExistedLENUM)
                iRefnum = ++m_MaxRefnumLEH;
            m_CurrRefnumLEH = iRefnum;
        }

        // code of an operator in the dataset's operators table, added when absent
        protected int InitOPR(string szOperatorName)
        {
            string szTable = m_LeaseDataset + "_OPERATORS";
            if (!m_bExistedOPR)
                m_bExistedOPR = m_dbOracle.Create_OPERATORS_Table(m_LeaseDataset);
            int iCode;
            if (!m_dbOracle.GetOpcodeByOpname(szOperatorName, m_LeaseDataset, out iCode))
            {
                // A new operator gets the next code: with 7 the highest, it gets 8. The name is
                // cut to 60 characters and quoted by AddField.
                iCode = m_dbOracle.GetMaxIntValue(szTable, "CODE") + 1;
                string szName = (szOperatorName.Length > 60) ? szOperatorName.Substring(0, 60) : szOperatorName;
                m_dbOracle.InsertRecordToTable("insert into " + szTable + " (CODE, OPERATOR, ENTRY_DATE) values (" +
                    iCode + ", " + AddField(szName, 4) + ", sysdate)");
            }
            return iCode;
        }
        #endregion

        #region Thread callbacks
        // runs the callback on the dialog's thread; true when it was handed over
        private bool InvokeOnOwner(ObjectDelegate del, object obj)
        {
            // On the dialog's thread it returns false and the caller does the work itself. From
            // another thread, Invoke blocks until the dialog's thread has run the delegate, which
            // re-enters the caller there.
            if (!InvokeRequired)
                return false;
            Invoke(del, new object[] { obj });
            return true;
        }

        public void SetProgress(object obj)
        {
            if (InvokeOnOwner(SetProgress, obj))
                return;
            string buf = obj.ToString();
            // "0" starts a load: the bar runs from 1 to the file's record count (at least 1) and
            // steps by 1.
            if (buf == "0")
            {
                tbRecordDone.Text = "0";
                progressBar1.Maximum = Math.Max(m_fileInfo.nRecords, 1);
                progressBar1.Minimum = 1;
                progressBar1.Value = 1;
                progressBar1.Step = 1;
            }
            else
            {
                // Any other value is the count done: the bar grows to Records if that is larger,
                // steps once, and the box shows the value.
                progressBar1.Maximum = Math.Max(progressBar1.Maximum, Records);
                progressBar1.PerformStep();
                tbRecordDone.Text = buf;
                tbRecordDone.Update();
            }
            progressBar1.Update();
        }

        // a load starts (true): the progress of the one before is cleared; the loaders' own handlers
        // enable and disable Load, and no call ends a load, so the dataset and file choice stay open
        public void InitializeControl(object obj)
        {
            if (InvokeOnOwner(InitializeControl, obj))
                return;
            if (Convert.ToBoolean(obj))
                progressBar1.Value = progressBar1.Minimum;
        }

        // the running load can be stopped (true) or not (false); the loaders call it with true when a load
        // starts and again when Stop is pressed, and their own Stop handlers disable Stop where they want
        public void StopLoading(object obj)
        {
            if (InvokeOnOwner(StopLoading, obj))
                return;
            buStop.Enabled = Convert.ToBoolean(obj);
        }

        // result of a load: records done, or -1 before it starts
        public void SetResult(object obj)
        {
            if (InvokeOnOwner(SetResult, obj))
                return;
            // Below zero leaves the box as it is; a value that does not convert to an integer
            // throws.
            if (Convert.ToInt32(obj) >= 0)
                tbRecordDone.Text = obj.ToString();
        }
        #endregion
    }
}
