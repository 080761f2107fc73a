/*
 * Provides a Windows Forms loader that reads lease DBF tables and a lease shapefile from a chosen
 * folder and writes header and lease-info rows into tables named after the selected dataset,
 * through m_dbOracle. The user picks a folder, OnFolderBrowse lists the matching files, and
 * SetLoadReady ticks a check box for each file kind found. buLoad_Click then starts LoadTobinData
 * on a worker thread, which runs the per-kind loaders in a fixed order. The header, lessor and
 * lease-info loaders read each record field by field into an m_Info struct through an
 * Add_*_Information method, then call the matching Load_*_Information method. ConfigRefnum,
 * triggered by each LCN value, chooses between update and insert and copies the chosen REFNUM into
 * all five structs. Worker-thread UI updates go through SetProgress and Invoke, and m_bCancel, set
 * by buStop_Click, is checked between records.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Diagnostics;
using System.Collections.Generic;
using System.Runtime.InteropServices; 

using EgDbMgrCommon;

using EgShapeLib;

/// <summary>
/// Namespace for Common Database Manager Loader.
///            Base Assembly : EgDbMgrCommon.dll
///            Description   : This namespace provides all the assistances for database manager to load data for each type.
/// </summary>
/// 
namespace FenlaLin
{
    /// <summary>
    /// Derives from cDbMgrLoader, which supplies the shared controls (comboBoxDS,
    /// cb_FileProcessing, buLoad, buStop, the progress bar) and state such as m_dbOracle,
    /// m_fileInfo, m_bCancel and m_CurrDataFolder that the methods below read and write.
    /// </summary>
    public class EgTobinLease : cDbMgrLoader
    {
        #region Declared Variable
        /// <summary>
        /// Worker thread created for each Load click; it runs LoadTobinData, so any code reached
        /// from there must touch controls only through Invoke.
        /// </summary>
        Thread thLoadTobin;

        /// <summary>
        /// Delegates built in buLoad_Click and called directly there to reset the dialog before the
        /// worker starts; del_StopLoading is also used by buStop_Click, so Stop must not be pressed
        /// before a load has created it.
        /// </summary>
        ObjectDelegate del_InitializeControl = null;
        ObjectDelegate del_StopLoading = null;
        ObjectDelegate del_SetProgress = null;
        ObjectDelegate del_SetResult = null;
        /// <summary>
        /// Per-kind load flags, copied from the check boxes by SetLoadReady and the CheckedChanged
        /// handlers; LoadTobinData reads them on the worker thread to decide which loaders run.
        /// </summary>
        protected bool m_bLeaseInfo;
        protected bool m_bHeader;
        protected bool m_bLessor;
        protected bool m_bLessee_Tract;
        protected bool m_bLessee;
        /// <summary>
        /// True while the "load all files" radio button is checked; the check box handlers then
        /// skip PrepareLoading, because SetLoadReady has already selected the files.
        /// </summary>
        protected bool m_bAllFiles;
        /// <summary>
        /// Header table name, set in buLoad_Click as the dataset name plus "_LEH"; ConfigRefnum and
        /// DeleteLeaseRecord query it, so it has to be set before any loader runs.
        /// </summary>
        protected string m_Header_Table;
        /// <summary>
        /// Per-record buffers, one for each file kind. Fields are overwritten as attributes arrive
        /// and are reset only by Initialize at the start of LoadTobinData, so a field missing from
        /// one record keeps the value from the previous record. The hdr part of m_InfoLSE also
        /// carries the update-or-insert decision for every kind.
        /// </summary>
        CommonType.LEASE_LSE_STRUCT m_InfoLSE;
        CommonType.LEASE_LEH_STRUCT m_InfoLEH;
        CommonType.LEASE_LSR_STRUCT m_InfoLSR;
        CommonType.LEASE_LTR_STRUCT m_InfoLTR;
        CommonType.LEASE_LSS_STRUCT m_InfoLSS;
        /// <summary>
        /// Set by the lessor loader to whether the record's LCN exists as a REFNUM in the dataset's
        /// "_LEO" table.
        /// </summary>
        bool m_bExistedLENUM;
        string m_Dataset;
        /// <summary>
        /// Cached marshalling delegates, so SetResult and SetProgress create their Invoke target
        /// once instead of on every call from the worker thread.
        /// </summary>
        ObjectDelegate objResult;
        ObjectDelegate objProgress;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox chkB_Header;
        private System.Windows.Forms.CheckBox chkB_Lessor;
        private System.Windows.Forms.CheckBox chkB_Lessee_Tract;
        private System.Windows.Forms.CheckBox chkB_Lessee;
        private System.Windows.Forms.CheckBox chkB_LeaseInfo;
        #endregion
        #region Constructor
        public EgTobinLease()
        {
            InitializeComponent();
        }
        #endregion
        #region Local Function
        /// <summary>
        /// Loads the dataset list for the LEASE load type into comboBoxDS and returns true when at
        /// least one dataset exists. The first entry returned by GetDSPrefix filters the names;
        /// with no prefix the filter is the empty string. Binding the list makes the first dataset
        /// the combo text, which is recorded as m_GoodDataset.
        /// </summary>
        private bool PopulateDS()
        {
            m_eLoadType = CommonType.LoadType.LEASE;
            int nDs = 0;
            List<string> listPrefix = GetDSPrefix(m_eLoadType);
            string strPrefix = "";
            if (listPrefix != null)
            {
                nDs = listPrefix.Count;
                if (nDs > 0)
                {
                    strPrefix = listPrefix[0];
                }
            }
            this.comboBoxDS.ResetText();
            // The old list is cleared before it is replaced, so nothing still bound to it keeps
            // stale entries.
            if (m_strListDS != null && m_strListDS.Count > 0)
                m_strListDS.Clear();
            m_strListDS = m_dbOracle.GetDatasets(strPrefix);
            nDs = m_strListDS.Count;
            if (nDs > 0)
            {
                comboBoxDS.DataSource = m_strListDS;
                m_GoodDataset = comboBoxDS.Text;
                return true;
            }
            return false;
        }
        /// <summary>
        /// This function handles the load config event.
        /// 
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">EventArgs</param>
        private void EgTobinLease_Load(object sender, EventArgs e)
        {
            // Sets up the loader's logs with diagnostics on, opens the database connection,
            // falling back to the login handler when that fails, fills the dataset list, and
            // restores the most recently used LEASE folder. Load, Stop and by-file loading start
            // disabled; Load becomes available only after a folder with matching files is chosen.
            Setup_DbLoaderLog("TobinLease");
            m_cEgLog.Diagnostics = m_cEgLogSQL.Diagnostics = true;

            if (!MakeOracleConnection())
            {
                // LogIn_DB_Click only repopulates the datasets when m_dbOracle exists, so a failed
                // connection can leave the dataset list empty.
                LogIn_DB_Click(sender, e);
            }
            m_dbOracle.LOG_FILE = m_cEgLogSQL;
            
            this.PopulateDS();

            // Most-recently-used folder stored under the "LEASE" key; buttonFileBrowser_Click
            // writes the same key when the user picks a different folder.
            this.m_CurrDataFolder = m_Utility.Get_MRU_DataSource("LEASE");
            this.buLoad.Enabled = false;
            this.buStop.Enabled = false;
            this.rb_ByFile.Enabled = false;
            m_DataFile = new string[4];
            // Checking this radio button raises rb_LoadALLFiles_CheckedChanged, which runs
            // SetLoadReady("ALL") against the file list, which is still empty at this point.
            this.rb_LoadALLFiles.Checked = true;
            // Light gray marks a file kind as not loaded yet; SetProgress turns a box light blue
            // when loading of that kind starts.
            this.chkB_Header.BackColor = Color.LightGray;
            this.chkB_Lessor.BackColor = Color.LightGray;
            this.chkB_Lessee_Tract.BackColor = Color.LightGray;
            this.chkB_Lessee.BackColor = Color.LightGray;
            this.chkB_LeaseInfo.BackColor = Color.LightGray;
        }

        /// <summary>
        /// Marshals the call onto the dialog's thread when called from the worker, creating the
        /// cached delegate the first time; on the dialog's thread the call itself does nothing.
        /// </summary>
        public void SetResult(object obj)
        {
            if (InvokeRequired)
            {
                if (objResult == null)
                    objResult = new ObjectDelegate(SetResult);
                object[] objs = { obj };
                this.Invoke(objResult, objs);
            }
        }
        #endregion
        #region Load Process
        /// <summary>
        /// This function handles the button load click event
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buLoad_Click(object sender, EventArgs e)
        {
            // Validates the dataset, asks for confirmation, resets the progress display and then
            // hands the work to a worker thread so the dialog stays responsive. Both buttons are
            // disabled for the duration of the run.
            this.chkB_Header.BackColor = Color.LightGray;
            this.chkB_Lessor.BackColor = Color.LightGray;
            this.chkB_Lessee_Tract.BackColor = Color.LightGray;
            this.chkB_Lessee.BackColor = Color.LightGray;
            this.chkB_LeaseInfo.BackColor = Color.LightGray;

            tbRecordDone.Text = "0";
            if (comboBoxDS.Text.Length < 1)
            {
                MessageBox.Show("Please Select a Dataset");
                return;
            }
            m_Dataset = comboBoxDS.Text;
            // Header table name derived from the selected dataset; for dataset "ABC" this gives
            // "ABC_LEH", the table ConfigRefnum and DeleteLeaseRecord query.
            m_Header_Table = m_Dataset + "_LEH";
            m_cEgLog.LogMsg("button_Load_Click-" + m_strFileName, 1);
            DialogResult dlgRes;
            dlgRes = MessageBox.Show("Do you want to load Tobin Lease Data into Dataset " + m_Dataset.ToUpper() + "?",
                                "Important Query", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dlgRes == DialogResult.No)
                return;
            buLoad.Enabled = false;
            buStop.Enabled = false;

            // The delegates are invoked synchronously here on the dialog's thread: progress to 0,
            // result to -1, and both control helpers given 1, all before the worker exists.
            del_SetProgress = new ObjectDelegate(SetProgress);
            del_InitializeControl = new ObjectDelegate(InitializeControl);
            del_StopLoading = new ObjectDelegate(StopLoading);
            del_SetResult = new ObjectDelegate(SetResult);


            del_SetProgress(0);
            del_SetResult(-1);
            del_StopLoading(1);
            del_InitializeControl(1);

            // The folder in the browse box is the folder every loader builds its file paths from,
            // so it is read once here before the thread starts.
            m_CurrDataFolder = this.richTextFileBrowser.Text;

            thLoadTobin = new Thread(LoadTobinData);
            thLoadTobin.Start();
        }

        /// <summary>
        /// Runs on the worker thread. The buffers are reset once per run, then the selected kinds
        /// load in a fixed order: lease info first, then header, lessor, lessee-tract and lessee.
        /// Because ConfigRefnum stores its update-or-insert decision in shared header state,
        /// records are handled one at a time, in file order.
        /// </summary>
        private void LoadTobinData()
        {
            bool flg = false;
            m_InfoLSE.Initialize();
            m_InfoLEH.Initialize();
            m_InfoLSR.Initialize();
            m_InfoLTR.Initialize();
            m_InfoLSS.Initialize();

            if (m_bLeaseInfo)
                flg |= LoadTobinLeaseInfo("lse");
            if (m_bHeader)
                flg |= LoadTobinLeaseHeader("lhd");
            if (m_bLessor)
                flg |= LoadTobinLeaseLessor("lsr");
            if (m_bLessee_Tract)
                flg |= LoadTobinLessee_Tract("ltr");
            if (m_bLessee)
                flg |= LoadTobinLessee("lss");
        }

        /// <summary>
        /// Reads every record of the header DBF (prefix + Ltype + ".DBF") and writes each one
        /// through Load_LEH_Information. Returns false when the file is missing, has no records, or
        /// raises an exception, which is logged and shown in a message box; it returns true after
        /// all records, or all up to a cancel, are processed.
        /// </summary>
        private bool LoadTobinLeaseHeader(string Ltype)
        {
            string file_name = m_CurrDataFolder + "\\" + m_strFilenamePrefix + Ltype + ".DBF";
            bool fileExisted = m_Utility.IsFileExisted(file_name);
            if (!fileExisted)
                return false;

            int i;
            int nNumRecords = 0;
            int nNumFields = 0;
            uint hDBF;
            fileExisted = false;
            m_cEgLog.LogMsg("LoadTobinLeaseHeader-" + file_name, 0);
            try
            {
                hDBF = EgShapeLib.IO.DBFOpen(file_name, "rb");
                nNumRecords = EgShapeLib.IO.DBFGetRecordCount(hDBF);
                nNumFields = EgShapeLib.IO.DBFGetFieldCount(hDBF);
                // An empty file closes its handle and reports failure before m_fileInfo is
                // touched, so the progress display keeps the previous file's counts.
                if (nNumRecords < 1)
                {
                    System.Windows.Forms.MessageBox.Show("No Header Records found");
                    IO.CloseDBF(hDBF);
                    return false;
                }
                // m_fileInfo has to be filled before SetProgress(0), which sizes the progress bar
                // from nRecords and uses Filename and Type to select the combo entry and highlight
                // the check box.
                m_fileInfo.nRecords = nNumRecords;
                m_fileInfo.nFields = nNumFields;

                m_fileInfo.Filename = m_strFilenamePrefix + Ltype + ".DBF";
                m_fileInfo.Type = Ltype;
                IntPtr ptr = IntPtr.Zero;
                ptr = Marshal.StringToHGlobalAnsi(new string('\0', 20));
                if (ptr == IntPtr.Zero)
                    throw new OutOfMemoryException();
                Marshal.FreeHGlobal(ptr); // ptr takes shapelib's own buffers below
                int nWidth = 0;
                int nDecimals = 0;
                SetProgress(0);
                // m_bCancel is tested once per record, so a Stop takes effect between records; the
                // current record is still written.
                for (i = 0; i < nNumRecords && !m_bCancel; i++)
                {
                    for (int j = 0; j < nNumFields; j++)
                    {
                        // The field definition is fetched again for each record, and its Type
                        // chooses which typed read is used and how Add_LEH_Information parses the
                        // value.
                        IO.AttributeDefinition attribute = IO.DBFGetFieldAttribute(hDBF, j, ref nWidth, ref nDecimals);
                        string  strValue = "";
                        int nValue = 0; 
                        double dblValue = 0.0;
                        string strFieldName = attribute.Name;
                        switch (attribute.Type)
                        {
                            case IO.AttributeTypes.STRING:
                                // A zero pointer from the string read leaves strValue empty; a
                                // non-zero pointer is copied into a managed ANSI string at once.
                                ptr = IO.DBFReadStringAttribute(hDBF, i, j);
                                if (ptr != IntPtr.Zero)
                                {
                                    strValue = Marshal.PtrToStringAnsi(ptr);
                                    if (strValue == null)
                                        strValue = "";
                                }
                                Add_LEH_Information(attribute.Type, strFieldName, strValue);
                                // The LCN value triggers ConfigRefnum, which looks the lease
                                // number up and sets the update-or-insert state that
                                // Load_LEH_Information reads once the record is complete.
                                if (strFieldName == "LCN")
                                    ConfigRefnum(strValue);
                                break;
                            case IO.AttributeTypes.FLOAT:
                                dblValue = IO.DBFReadDoubleAttribute(hDBF, i, j);
                                Add_LEH_Information(attribute.Type, strFieldName, dblValue);
                                break;
                            case IO.AttributeTypes.INTEGER:
                                nValue = IO.DBFReadIntegerAttribute(hDBF, i, j);
                                Add_LEH_Information(attribute.Type, strFieldName, nValue);
                                break;
                            case IO.AttributeTypes.INVALID:
                                System.Windows.Forms.MessageBox.Show("Unknown Value in Lease", "Data Source");
                                break;
                            default:
                                break;
                        }
                    }
                    // Progress is reported before the write, so the counter shows i + 1 while
                    // record i is being stored; for a 10-record file the last value shown is 10.
                    SetProgress(i + 1);
                    Load_LEH_Information();
                }
                IO.CloseDBF(hDBF);
                fileExisted = true;
            }
            catch (Exception e)
            {
                m_cEgLog.LogMsg("ERROR - LoadTobinLeaseHeader-" + file_name, 0);
                fileExisted = false;
                System.Windows.Forms.MessageBox.Show(e.Message, "Error");
            }
            return fileExisted;
        }
        /// <summary>
        /// Reads every record of the lessor DBF into m_InfoLSR and calls Load_LSR_Information once
        /// per record. It does not set m_fileInfo or call SetProgress, so the progress display
        /// keeps whatever the previous loader left. Returns false when the file is missing or an
        /// exception occurs.
        /// </summary>
        private bool LoadTobinLeaseLessor(string Ltype)
        {
            string file_name = m_CurrDataFolder + "\\" + m_strFilenamePrefix + Ltype + ".DBF";
            bool fileExisted = m_Utility.IsFileExisted(file_name);
            if (!fileExisted)
                return false;

            int i;
            int nNumRecords = 0;
            int nNumFields = 0;
            uint hDBF;
            fileExisted = false;
            m_cEgLog.LogMsg("LoadTobinLeaseLessor-" + file_name, 0);
            try
            {
                hDBF = EgShapeLib.IO.DBFOpen(file_name, "rb");
                nNumRecords = EgShapeLib.IO.DBFGetRecordCount(hDBF);
                nNumFields = EgShapeLib.IO.DBFGetFieldCount(hDBF);
                IntPtr ptr = IntPtr.Zero;
                ptr = Marshal.StringToHGlobalAnsi(new string('\0', 20));
                if (ptr == IntPtr.Zero)
                    throw new OutOfMemoryException();
                Marshal.FreeHGlobal(ptr); // ptr takes shapelib's own buffers below
                int nWidth = 0;
                int nDecimals = 0;
                for (i = 0; i < nNumRecords && !m_bCancel; i++)
                {
                    for (int j = 0; j < nNumFields; j++)
                    {
                        IO.AttributeDefinition attribute = IO.DBFGetFieldAttribute(hDBF, j, ref nWidth, ref nDecimals);
                        string strValue = "";
                        int nValue = 0;
                        double dblValue = 0.0;
                        string strFieldName = attribute.Name;
                        switch (attribute.Type)
                        {
                            case IO.AttributeTypes.STRING:
                                ptr = IO.DBFReadStringAttribute(hDBF, i, j);
                                if (ptr != IntPtr.Zero)
                                {
                                    strValue = Marshal.PtrToStringAnsi(ptr);
                                    if (strValue == null)
                                        strValue = "";
                                }
                                Add_LSR_Information(attribute.Type, strFieldName, strValue);
                                // The lookup checks whether the LCN appears as a REFNUM in the
                                // dataset's "_LEO" table and stores the answer in m_bExistedLENUM.
                                if (strFieldName == "LCN")
                                    m_bExistedLENUM = m_dbOracle.IsStringItemExisted("REFNUM", strValue, m_Dataset, "_LEO");
                                break;
                            case IO.AttributeTypes.FLOAT:
                                dblValue = IO.DBFReadDoubleAttribute(hDBF, i, j);
                                Add_LSR_Information(attribute.Type, strFieldName, dblValue);
                                break;
                            case IO.AttributeTypes.INTEGER:
                                nValue = IO.DBFReadIntegerAttribute(hDBF, i, j);
                                Add_LSR_Information(attribute.Type, strFieldName, nValue);
                                break;
                            case IO.AttributeTypes.INVALID:
                                System.Windows.Forms.MessageBox.Show("Unknown Value in Lease", "Data Source");
                                break;
                            default:
                                break;
                        }
                    }
                    Load_LSR_Information();
                }
                IO.CloseDBF(hDBF);
                fileExisted = true;
            }
            catch (Exception e)
            {
                fileExisted = false;
                m_cEgLog.LogMsg(" ERROR - LoadTobinLeaseLessor-" + file_name, 0);
                System.Windows.Forms.MessageBox.Show("LoadTobinLeaseLessor-" + e.Message, "Error");
            }
            return fileExisted;
        }

        /// <summary>
        /// Requires the DBF, the .shp and the .shx with the same base name to all be present in the
        /// data folder before it logs the base name.
        /// </summary>
        private bool LoadTobinLessee_Tract(string Ltype)
        {
            string basefile_name = m_strFilenamePrefix + Ltype;
            string shp_name = m_CurrDataFolder + "\\" + basefile_name + ".DBF";
            bool fileExisted = m_Utility.IsFileExisted(shp_name);
            if (!fileExisted)
                return false;

            shp_name = m_CurrDataFolder + "\\" + basefile_name + ".shp";
            fileExisted = m_Utility.IsFileExisted(shp_name);
            if (!fileExisted)
                return false;

            shp_name = m_CurrDataFolder + "\\" + basefile_name + ".shx";
            fileExisted = m_Utility.IsFileExisted(shp_name);
            if (!fileExisted)
                return false;

            m_cEgLog.LogMsg("LoadTobinLeaseShape-" + basefile_name, 0);
            
            return false;
        }
        /// <summary>
        /// Checks that the lessee DBF exists in the data folder and logs its path.
        /// </summary>
        private bool LoadTobinLessee(string Ltype)
        {
            string file_name = m_CurrDataFolder + "\\" + m_strFilenamePrefix + Ltype + ".DBF";
            bool fileExisted = m_Utility.IsFileExisted(file_name);
            if (!fileExisted)
                return false;
            m_cEgLog.LogMsg("LoadTobinLeaseShape-" + file_name, 0);
            return false;
        }
        /// <summary>
        /// Records the file name and the "LSE" type in m_fileInfo first, so SetProgress(0) inside
        /// LoadTobinSHP highlights the lease-info box. It then requires the DBF, .shp and .shx of
        /// the same base name and passes the base name, without an extension, to LoadTobinSHP.
        /// </summary>
        private bool LoadTobinLeaseInfo(string Ltype)
        {
            string basefile_name = m_strFilenamePrefix + Ltype;
            m_fileInfo.Filename = basefile_name + ".DBF";
            m_fileInfo.Type = "LSE";

            string shp_name = m_CurrDataFolder + "\\" + basefile_name + ".DBF";
            bool fileExisted = m_Utility.IsFileExisted(shp_name);
            if (!fileExisted)
                return false;

            shp_name = m_CurrDataFolder + "\\" + basefile_name + ".shp";
            fileExisted = m_Utility.IsFileExisted(shp_name);
            if (!fileExisted)
                return false;

            shp_name = m_CurrDataFolder + "\\" + basefile_name + ".shx";
            fileExisted = m_Utility.IsFileExisted(shp_name);
            if (!fileExisted)
                return false;

            return LoadTobinSHP(basefile_name);
        }
        
        /// <summary>
        /// Opens the lease shapefile and, for each shape, reads every attribute from the paired DBF
        /// record with the same index into m_InfoLSE, then writes the record through
        /// Load_LSE_Information. Returns false if the file cannot be opened, has no fields or no
        /// records, or contains an attribute of an unhandled type; any other run returns true.
        /// </summary>
        private bool LoadTobinSHP(string shpFileName)
        {
            string full_name = m_CurrDataFolder + "\\" + shpFileName;
            m_fileInfo.nRecords = m_fileInfo.nFields = 0;
            // Clears any earlier cancel request, so this pass starts fresh; only a Stop pressed
            // during this pass ends it early.
            m_bCancel = false;
            // Control properties may only be changed on the dialog's thread, so the wait cursor is
            // set through Invoke here and cleared the same way on every return path.
            this.Invoke((MethodInvoker)delegate { this.buLoad.UseWaitCursor = true; }); // on the dialog's thread
            bool flg = true;

            m_cEgLog.LogMsg("LoadTobinLeaseShape-" + full_name, 0);
            string strMsg;
            EgShapeLib.IO.AccessModes mode = EgShapeLib.IO.AccessModes.READ;

            IO.ShapeFile shpFile = IO.ShapeFile.Open(full_name, mode, out strMsg);
            if (shpFile == null)
            {

                m_cEgLog.LogMsg("LoadTobinLeaseShape-Error-" + strMsg, 0);
                System.Windows.Forms.MessageBox.Show(strMsg);
                this.Invoke((MethodInvoker)delegate { this.buLoad.UseWaitCursor = false; });
                return false;
            }

            #region IO.ShapeFile
            // All shapes are read into memory up front; their count becomes the record count that
            // sizes the progress bar.
            List<IO.Shape> shpObjs = new List<IO.Shape>(shpFile.GetAllShapes());
            int numFields = shpFile.Attributes.Length;
            int numRecords = shpObjs.Count;
            m_fileInfo.nRecords = numRecords;
            m_fileInfo.nFields = numFields;

            IntPtr ptr = IntPtr.Zero;
            ptr = Marshal.StringToHGlobalAnsi(new string('\0', 20));
            if (ptr == IntPtr.Zero)
                throw new OutOfMemoryException();
            Marshal.FreeHGlobal(ptr); // ptr takes shapelib's own buffers below

            SetProgress(0);

            m_cEgLog.LogMsg("#Fields, " + numFields.ToString(), 0);
            m_cEgLog.LogMsg("#Records, " + numRecords.ToString(), 0);
            // Both empty cases dispose the shapefile and restore the cursor before returning,
            // because no later code in this method runs for them.
            if (numFields < 1)
            {
                System.Windows.Forms.MessageBox.Show("There is not any field information");
                shpFile.Dispose();
                this.Invoke((MethodInvoker)delegate { this.buLoad.UseWaitCursor = false; });
                return false;
            }
            if (numRecords < 1)
            {
                System.Windows.Forms.MessageBox.Show("There is not any data record");
                shpFile.Dispose();
                this.Invoke((MethodInvoker)delegate { this.buLoad.UseWaitCursor = false; });
                return false;
            }
            for (int iObj = 0; iObj < shpObjs.Count && !m_bCancel; iObj++)
            {
                if (iObj > 2)
                    m_cEgLog.Diagnostics = true;// enable debug logging
                for (int iAttr = 0; iAttr < shpFile.Attributes.Length && !m_bCancel; iAttr++)
                {
                    IO.AttributeDefinition attr = shpFile.Attributes[iAttr];
                    IO.Shape shpObj = shpObjs[iObj];
                    IO.AttributeValue val = shpObj.GetAttribute(attr);
                    string strValue = "";
                    double dblValue = 0.0;
                    int nValue = 0;
                    switch (attr.Type)
                    {
                        case IO.AttributeTypes.STRING:
                            // The shape index doubles as the DBF record index, because the
                            // shapefile and its DBF hold their records in the same order.
                            ptr = IO.DBFReadStringAttribute(shpFile.DbfHandle, iObj, iAttr);
                            if (ptr != IntPtr.Zero)
                            {
                                strValue = Marshal.PtrToStringAnsi(ptr);
                                if (strValue == null)
                                    strValue = "";
                            }
                            Add_LSE_Information(attr.Name, strValue);
                            break;
                        case IO.AttributeTypes.INTEGER:
                            nValue = IO.DBFReadIntegerAttribute(shpFile.DbfHandle, iObj, iAttr);
                            Add_LSE_Information(attr.Name, nValue);
                            break;
                        case IO.AttributeTypes.FLOAT:
                            dblValue = IO.DBFReadDoubleAttribute(shpFile.DbfHandle, iObj, iAttr);
                            Add_LSE_Information(attr.Name, dblValue);
                            break;
                        default:
                            // An unknown attribute type marks the whole load as failed but does
                            // not stop it; later attributes and records are still processed.
                            flg = false;
                            System.Windows.Forms.MessageBox.Show("Unknown type");
                            break;
                    }

                    IO.Shape.PartList parts = shpObj.Parts;
                    int numParts = parts.Count;
                    for (int iPart = 0; iPart < numParts; iPart++)
                    {
                        IO.Shape.Part part = parts[iPart];
                        int numVertices = part.Count;
                        IO.ShapeTypes type = shpObj.Type;

                        for (int iVertex = 0; iVertex < numVertices; iVertex++)
                        {
                            IO.Vertex vertex = part[iVertex];
                        }
                    }
                }
                // Called once all attributes of the shape are gathered, so the write uses the LCN
                // and numeric values of this record together.
                Load_LSE_Information();

                SetProgress(iObj + 1);
            }
            shpFile.Dispose();
            #endregion
            this.Invoke((MethodInvoker)delegate { this.buLoad.UseWaitCursor = false; });
            return flg;
        }
        #endregion
        #region EventHandler
        /// <summary>
        /// Asks the running loaders to stop: the flag is seen at their next record boundary, so the
        /// current record finishes first.
        /// </summary>
        private void buStop_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Stop Tobin Lease");
            del_StopLoading(1);
            m_bCancel = true;
        }
        /// <summary>
        /// Lists the folder's files whose upper-case names contain one of the five kind suffixes
        /// (LSE, LHD, LSS, LTR, LSR followed by .DBF), skipping duplicates. It then derives the
        /// file prefix, ticks the matching check boxes, and shows the record and field counts of
        /// the file left selected.
        /// </summary>
        private void OnFolderBrowse(string userFolder)
        {                   
            cb_FileProcessing.Items.Clear();
            string[] folderArray = Directory.GetFiles(userFolder);    
            foreach (string dir in folderArray)
            {
                string item = Path.GetFileName(dir);
                string upperItem = item.ToUpper();
                if (upperItem.Contains("LSE.DBF") || upperItem.Contains("LHD.DBF") ||
                    upperItem.Contains("LSS.DBF") || upperItem.Contains("LTR.DBF") ||
                    upperItem.Contains("LSR.DBF") )
                {
                    if (!cb_FileProcessing.Items.Contains(item))
                        cb_FileProcessing.Items.Add(item);
                }
            }
            if (cb_FileProcessing.Items.Count > 0)
            {
                string strItem = cb_FileProcessing.Items[0].ToString();
                // Strips the seven-character suffix, such as "LSE.DBF", from the first listed
                // name; for "TX01LHD.DBF" the prefix is "TX01". The loaders rebuild every file
                // name as prefix + kind + ".DBF", so all files are expected to share the first
                // file's prefix.
                FILE_PREFIX = strItem.Substring(0, (strItem.Length - 7));
            }
            cb_FileProcessing.SelectedIndex = -1;
            m_bFileReady = cb_FileProcessing.Items.Count > 0;
            
            // SetLoadReady calls PrepareLoading for each kind in turn, and each match changes the
            // combo's selection, so the file selected afterwards belongs to the last kind found,
            // LSE when present; its counts are the ones shown below.
            SetLoadReady("ALL");
            if (m_bFileReady)
            {
                int nrecords = 0, nfields = 0;
                string filename = m_CurrDataFolder + "\\" + this.cb_FileProcessing.Text;
                // The DBF is opened only to read its field and record counts, then closed straight
                // away.
                uint hDBF = IO.OpenDBF(filename, EgShapeLib.IO.AccessModes.READ, ref nfields, ref nrecords);
                m_fileInfo.Filename = filename;
                m_fileInfo.nRecords = nrecords;
                m_fileInfo.nFields = nfields;
                this.tbRecords.Text = m_fileInfo.nRecords.ToString();
                this.tbField.Text = m_fileInfo.nFields.ToString();
                IO.CloseDBF(hDBF);
                tbRecordDone.Text = "0";
                // Bar range is 1..nRecords and starts at 1; SetProgress later steps it once per
                // record.
                this.progressBar1.Maximum = m_fileInfo.nRecords;
                this.progressBar1.Minimum = 1;
                this.progressBar1.Value = 1;
                this.progressBar1.Step = 1;
                this.progressBar1.Update();
                this.chkB_Header.BackColor = Color.LightGray;
                this.chkB_Lessor.BackColor = Color.LightGray;
                this.chkB_Lessee_Tract.BackColor = Color.LightGray;
                this.chkB_Lessee.BackColor = Color.LightGray;
                this.chkB_LeaseInfo.BackColor = Color.LightGray;
            }
        }
        /// <summary>
        /// Lets the user pick a single DBF file and shows its full path in both the browse box and
        /// the file combo; picking a file marks the loader ready without checking its contents.
        /// </summary>
        private void OnFileBrowse()
        {
            //open the select file dialog
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "DBF Files";
            openFileDialog.Filter = "All files (*.DBF)|*.DBF";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                m_strFileName = openFileDialog.FileName;
                //clear the text in the text box, and put in the selected file and path
                richTextFileBrowser.Clear();
                richTextFileBrowser.SelectedText = this.m_strFileName;
                //set the ready to load option = true
                m_bFileReady = true;
                cb_FileProcessing.Text = this.m_strFileName;
            }
        }
        /// <summary>
        /// This function handles the data browser click event.
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonFileBrowser_Click(object sender, System.EventArgs e)
        {
            // Readiness is cleared first, so Load becomes enabled at the end only if the file or
            // folder browse found something.
            m_bFileReady = false;
            if (!this.rb_ByFolder.Checked)
            {
                this.OnFileBrowse();
            }
            else
            {

                this.folderBrowserDialog.SelectedPath = m_CurrDataFolder;
                DialogResult dres = this.folderBrowserDialog.ShowDialog();
                if (dres == DialogResult.OK)
                {
                    this.cb_FileProcessing.Items.Clear();
                    richTextFileBrowser.Clear();
                    richTextFileBrowser.Text = this.folderBrowserDialog.SelectedPath;
                    // The comparison ignores case, so selecting the same folder with different
                    // letter case leaves the stored MRU entry untouched.
                    if (richTextFileBrowser.Text.ToUpper() != m_CurrDataFolder.ToUpper())
                    {
                        m_CurrDataFolder = richTextFileBrowser.Text;
                        m_Utility.Set_MRU_DataSource("LEASE", m_CurrDataFolder);
                    }
                    this.OnFolderBrowse(richTextFileBrowser.Text);
                }
            }
            this.buLoad.Enabled = m_bFileReady;
        }

        /// <summary>
        /// Only records the selected dataset name; buLoad_Click reads the combo text again when
        /// loading starts.
        /// </summary>
        private void buttonCreateDS_Click_1(object sender, EventArgs e)
        {
            m_Dataset = comboBoxDS.Text;
        }

        /// <summary>
        /// Refreshes the dataset list and the shown database name, but only when a database object
        /// already exists.
        /// </summary>
        private void LogIn_DB_Click(object sender, EventArgs e)
        {
            if (m_dbOracle != null)
            {
                this.PopulateDS();
                tb_Database.Text = m_DB;
            }
        }
        /// <summary>
        /// Ticks and enables each kind's check box when a file of that kind is listed, and turns
        /// Load on if any kind matched. In each chained line the PrepareLoading result becomes both
        /// Enabled and Checked, and "|=" keeps Load enabled once any kind matches; it never turns
        /// Load off. The flags are copied from the boxes at the end, whatever case ran.
        /// </summary>
        protected void SetLoadReady(string lType)
        {
            switch (lType)
            {
                // Setting Checked raises each box's CheckedChanged handler, which does nothing
                // further here because m_bAllFiles is true in this mode.
                case "ALL":
                    this.buLoad.Enabled |= (chkB_Header.Checked = chkB_Header.Enabled = PrepareLoading("LHD"));
                    this.buLoad.Enabled |= (chkB_Lessor.Checked = chkB_Lessor.Enabled = PrepareLoading("LSR"));
                    this.buLoad.Enabled |= (chkB_Lessee_Tract.Checked = chkB_Lessee_Tract.Enabled = PrepareLoading("LTR"));
                    this.buLoad.Enabled |= (chkB_Lessee.Checked = chkB_Lessee.Enabled = PrepareLoading("LSS"));
                    this.buLoad.Enabled |= (chkB_LeaseInfo.Checked = chkB_LeaseInfo.Enabled = PrepareLoading("LSE"));
                    break;
                case "LHD":
                    this.buLoad.Enabled |= (chkB_Header.Checked = chkB_Header.Enabled = PrepareLoading("LHD"));
                    break;
                case "LSR":
                    this.buLoad.Enabled |= (chkB_Lessor.Checked = chkB_Lessor.Enabled = PrepareLoading("LSR"));
                    break;
                case "LTR":
                    this.buLoad.Enabled |= (chkB_Lessee_Tract.Checked = chkB_Lessee_Tract.Enabled = PrepareLoading("LTR"));
                    break;
                case "LSS":
                    this.buLoad.Enabled |= (chkB_Lessee.Checked = chkB_Lessee.Enabled = PrepareLoading("LSS"));
                    break;
                case "LSE":
                    this.buLoad.Enabled |= (chkB_LeaseInfo.Checked = chkB_LeaseInfo.Enabled = PrepareLoading("LSE"));
                    break;
            }
            m_bLeaseInfo = chkB_LeaseInfo.Checked;
            m_bHeader = chkB_Header.Checked;
            m_bLessor = chkB_Lessor.Checked;
            m_bLessee_Tract = chkB_Lessee_Tract.Checked;
            m_bLessee = chkB_Lessee.Checked;
        }
        /// <summary>
        /// Switching to "all files" clears the other radio button and re-selects every kind that
        /// has a matching file.
        /// </summary>
        private void rb_LoadALLFiles_CheckedChanged(object sender, EventArgs e)
        {
            m_bAllFiles = this.rb_LoadALLFiles.Checked;
            if (m_bAllFiles)
            {
                this.rb_LoadSelected.Checked = false;
                SetLoadReady("ALL");
            }
        }
        /// <summary>
        /// Switching to "selected" clears every box; each box's handler then sets its flag to
        /// false, so nothing loads until the user ticks kinds again.
        /// </summary>
        private void rb_LoadSelected_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rb_LoadSelected.Checked)
            {
                this.chkB_LeaseInfo.Checked = false;
                this.chkB_Header.Checked = false;
                this.chkB_Lessor.Checked = false;
                this.chkB_Lessee_Tract.Checked = false;
                this.chkB_Lessee.Checked = false;
                this.rb_LoadALLFiles.Checked = false;
            }
        }
        /// <summary>
        /// This function is to prepare loading
        /// </summary>
        /// <param name="lType"></param>
        /// <returns></returns>
        private bool PrepareLoading(string lType)
        {
            bool bItem = false;
            int nItems = cb_FileProcessing.Items.Count;
            string strType = lType.ToUpper();
            for (int i = 0; i < nItems; i++)
            {
                string strItem = cb_FileProcessing.Items[i].ToString();
                if (strItem.ToUpper().Contains(strType))
                {
                    this.cb_FileProcessing.SelectedIndex = i;
                    this.cb_FileProcessing.Update();
                    m_bFileReady = cb_FileProcessing.Items.Count > 0;
                    bItem = true;
                    break;
                }
            }
            return bItem;
        }
        /// <summary>
        /// In selected-files mode, ticking a box also selects the matching file in the combo;
        /// unticking only clears the flag.
        /// </summary>
        private void chkB_LeaseInfo_CheckedChanged(object sender, EventArgs e)
        {
            m_bLeaseInfo = this.chkB_LeaseInfo.Checked;
            if (m_bLeaseInfo && !m_bAllFiles)
            {
                PrepareLoading("LSE");
            }
        }

        private void chkB_Header_CheckedChanged(object sender, EventArgs e)
        {
            m_bHeader = this.chkB_Header.Checked;
            if (m_bHeader && !m_bAllFiles)
            {
                PrepareLoading("LHD");
            }
        }

        /// <summary>
        /// This function handles the change event of Load Lessor check box
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkB_Lessor_CheckedChanged(object sender, EventArgs e)
        {
            m_bLessor = this.chkB_Lessor.Checked;
            if (m_bLessor && !m_bAllFiles)
            {
                PrepareLoading("LSR");
            }
        }

        private void chkB_Lessee_Tract_CheckedChanged(object sender, EventArgs e)
        {
            m_bLessee_Tract = chkB_Lessee_Tract.Checked;
            if (m_bLessee_Tract && !m_bAllFiles)
            {
                PrepareLoading("LTR");
            }
        }

        private void chkB_Lessee_CheckedChanged(object sender, EventArgs e)
        {
            m_bLessee = chkB_Lessee.Checked;
            if (m_bLessee && !m_bAllFiles)
            {
                PrepareLoading("LSS");
            }
        }
        /// <summary>
        /// Stores one header field in m_InfoLEH by its DBF field name. The value is converted to
        /// text and parsed back according to the DBF type: a FLOAT 12.5 becomes "12.5" and then
        /// 12.5. A string-typed field mapped to a numeric member therefore stores 0, and unknown
        /// names are ignored. Value must not be null.
        /// </summary>
        private void Add_LEH_Information(IO.AttributeTypes iType,  string Name, object Value)
        {
            string strValue = Value.ToString();
            double dblValue = 0.0;
            int intValue = 0;
            if (iType == IO.AttributeTypes.FLOAT)
            {
                Double.TryParse(strValue, out dblValue);
            }
            else if (iType == IO.AttributeTypes.INTEGER)
            {
                Int32.TryParse(strValue, out intValue);
            }
            switch (Name)
            {
                case "LCN":
                    m_InfoLEH.hdr.LCN = strValue;
                    break;
                case "AGENCY_ID":
                    m_InfoLEH.AGENCY_ID = strValue;
                    break;
                case "APPRAISAL_":
                    m_InfoLEH.APPRAISAL_ = strValue;
                    break;
                case "REVISION_T":
                    m_InfoLEH.REVISION_T = strValue;
                    break;
                case "TERM_UNIT":
                    m_InfoLEH.TERM_UNIT = strValue;
                    break;
                case "LSE_TYPE":
                    m_InfoLEH.LSE_TYPE = strValue;
                    break;
                case "DEED_ACRES":
                    m_InfoLEH.DEED_ACRES = dblValue;
                    break;
                case "CALC_ACRES":
                    m_InfoLEH.CALC_ACRES = dblValue;
                    break;
                case "SW_LAT_LSE":
                    m_InfoLEH.SW_LAT_LSE = dblValue;
                    break;
                case "SW_LONG_LS":
                    m_InfoLEH.SW_LONG_LS = dblValue;
                    break;
                case "NE_LAT_LSE":
                    m_InfoLEH.NE_LAT_LSE = dblValue;
                    break;
                case "NE_LONG_LS":
                    m_InfoLEH.NE_LONG_LS = dblValue;
                    break;
                case "BONUS_AMT":
                    m_InfoLEH.BONUS_AMT = dblValue;
                    break;
                case "RENT_AMT":
                    m_InfoLEH.RENT_AMT = dblValue;
                    break;
                case "ROY_PERCEN":
                    m_InfoLEH.ROY_PERCEN = dblValue;
                    break;
                case "AGENCY_TYP":
                    m_InfoLEH.AGENCY_TYP = intValue;
                    break;
                case "ATTRIBUTE_":
                    m_InfoLEH.ATTRIBUTE_ = intValue;
                    break;
                case "REVISION_D":
                    m_InfoLEH.REVISION_D = intValue;
                    break;
                case "NUM_TRACTS":
                    m_InfoLEH.NUM_TRACTS = intValue;
                    break;
                case "EFF_DATE":
                    m_InfoLEH.EFF_DATE = intValue;
                    break;
                case "EXPR_DATE":
                    m_InfoLEH.EXPR_DATE = intValue;
                    break;
                case "INSTR_DATE":
                    m_InfoLEH.INSTR_DATE = intValue;
                    break;
                case "CAPTURE_DA":
                    m_InfoLEH.CAPTURE_DA = intValue;
                    break;
                // The DBF field name has two underscores, while the struct member has one.
                case "TERM__DATE":
                    m_InfoLEH.TERM_DATE = intValue;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Returns at once when no LCN has been read for the current lessor record.
        /// </summary>
        private void Load_LSR_Information()
        {
            if (m_InfoLSR.hdr.LCN == null)
                return;
            string sqlText = "";
            string tName = m_Dataset + "_LEH";
            try
            {
                if (m_InfoLSE.hdr.LCN_EXIST == true)
                {
                }
            }
            catch (Exception e)
            {
                m_cEgLogSQL.LogMsg("Load_LSR_Information-" + e.ToString(), 0);
                m_cEgLogSQL.LogMsg("Load_LSR_Information-" + sqlText, 0);
                MessageBox.Show("Load_LSR_Information-" + e.ToString());
            }
        }
        /// <summary>
        /// Writes one header record to the dataset's "_LEH" table, updating the row keyed by
        /// oldREFNUM when ConfigRefnum found the lease, otherwise inserting a row keyed by
        /// newREFNUM. It returns without writing when no LCN was read. Errors, including those from
        /// the SQL call, are logged with the statement text and shown, and the run continues with
        /// the next record.
        /// </summary>
        private void Load_LEH_Information()
        {
            if (m_InfoLEH.hdr.LCN == null)
                return;
            string sqlText = "";
            string tName = m_Dataset + "_LEH ";
            try
            {
                if (m_InfoLSE.hdr.LCN_EXIST == true)
                {
                    sqlText = "update " + tName;
                    sqlText += " set ACR = ";
                    sqlText += AddField(m_InfoLEH.DEED_ACRES,3) + ",";
                    sqlText += " INITA = ";
                    sqlText += AddField(m_InfoLEH.CALC_ACRES, 3) + ",";
                    sqlText += " REVDATE = ";
                    sqlText += AddField(m_InfoLEH.REVISION_D, 5) + ",";
                    sqlText += " EFDATE = ";
                    sqlText += AddField(m_InfoLEH.EFF_DATE, 5) + ",";
                    sqlText += " EDATE = ";
                    sqlText += AddField(m_InfoLEH.EXPR_DATE, 5) + ",";
                    sqlText += " BON = ";
                    sqlText += AddField(m_InfoLEH.BONUS_AMT, 3) + ",";
                    sqlText += " LROYALTY = ";
                    sqlText += AddField(m_InfoLEH.ROY_PERCEN, 3) + ",";
                    sqlText += " LNUMBLK = ";
                    sqlText += AddField(m_InfoLEH.NUM_TRACTS, 1) + ",";
                    sqlText += " LYEARS = ";
                    sqlText += AddField(m_InfoLEH.TERM_DATE, 1);
                    sqlText += " where refnum = ";
                    // The key comes from m_InfoLSE.hdr, which ConfigRefnum fills for every kind,
                    // not from m_InfoLEH.hdr.
                    sqlText += m_InfoLSE.hdr.oldREFNUM;
                    m_dbOracle.DoExecuteNonQuery(sqlText);
                }
                else
                {
                    sqlText = "insert into " + tName;
                    sqlText += " (REFNUM, AREACODE, LBNUM, LENUM, ACR, INITA, REVDATE, EFDATE, EDATE, ";
                    sqlText += " BON, LROYALTY, LNUMBLK, LYEARS) ";
                    sqlText += " values (";
                    sqlText += m_InfoLSE.hdr.newREFNUM + ",";
                    // AREACODE is the first five LCN characters and LENUM is everything from the
                    // third character on; for LCN "AB12345" these are "AB123" and "12345". An LCN
                    // shorter than five characters makes Substring throw, which the catch below
                    // logs. LBNUM is always 1.
                    sqlText += AddField(m_InfoLEH.hdr.LCN.Substring(0, 5), 4) + ",";
                    sqlText += AddField(1, 1) + ",";
                    sqlText += AddField(m_InfoLEH.hdr.LCN.Substring(2, m_InfoLEH.hdr.LCN.Length - 2), 4) + ",";
                    sqlText += AddField(m_InfoLEH.DEED_ACRES, 3) + ",";
                    sqlText += AddField(m_InfoLEH.CALC_ACRES, 3) + ",";
                    sqlText += AddField(m_InfoLEH.REVISION_D, 5) + ",";
                    sqlText += AddField(m_InfoLEH.EFF_DATE, 5) + ",";
                    sqlText += AddField(m_InfoLEH.EXPR_DATE, 5) + ",";
                    sqlText += AddField(m_InfoLEH.BONUS_AMT, 3) + ",";
                    sqlText += AddField(m_InfoLEH.ROY_PERCEN, 3) + ",";
                    sqlText += AddField(m_InfoLEH.NUM_TRACTS, 1) + ",";
                    sqlText += AddField(m_InfoLEH.TERM_DATE, 1);
                    sqlText += ")";
                    m_dbOracle.InsertRecordToTable(sqlText);
                }
            }
            catch (Exception e)
            {
                m_cEgLogSQL.LogMsg("Load_LEH_Information-" + e.ToString(), 0);
                m_cEgLogSQL.LogMsg("Load_LEH_Information-" + sqlText, 0);
                MessageBox.Show("Load_LEH_Information-" + e.ToString());
            }
        }
        /// <summary>
        /// Stores one lease-info attribute in m_InfoLSE by field name, parsing numbers from the
        /// value's text so a failed parse stores 0. An LCN value also runs ConfigRefnum, which
        /// queries the database for every shape; unknown names are ignored.
        /// </summary>
        private void Add_LSE_Information(string Name, object Value)
        {
            string strValue = Value.ToString();
            double dblValue = 0.0;
            int intValue = 0;
            switch (Name)
            {
                case "AREA":
                    Double.TryParse(strValue, out dblValue);
                    m_InfoLSE.AREA = dblValue;
                    break;
                case "PERIMETER":
                    Double.TryParse(strValue, out dblValue);
                    m_InfoLSE.PERIMETER = dblValue;
                    break;
                case "LEASE_":
                    Int32.TryParse(strValue, out intValue);
                    m_InfoLSE.LEASE_ = intValue;
                    break;
                case "LEASE_ID":
                    Int32.TryParse(strValue, out intValue);
                    m_InfoLSE.LEASE_ID = intValue;
                    break;
                case "LCN":
                    m_InfoLSE.hdr.LCN = strValue;
                    ConfigRefnum(strValue);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Deletes the header rows whose LENUM equals the current LCN without its first two
        /// characters; single quotes are doubled so the value stays inside its SQL literal.
        /// </summary>
        private void DeleteLeaseRecord()
        {
            string strLENUM = m_InfoLSE.hdr.LCN.Substring(2,(m_InfoLSE.hdr.LCN.Length-2));
            string strWhrClause = " where LENUM = '" + strLENUM.Replace("'", "''") + "'";
            string strSQL = "delete from " + m_Header_Table + strWhrClause;
            m_dbOracle.DoExecuteNonQuery(strSQL);
        }
        /// <summary>
        /// Writes one lease-info record to the dataset's "_LEH" table: an update of AREACODE, ACR
        /// and INITA for an existing lease, or an insert with the new REFNUM otherwise. Lease-info
        /// rows put AREA into ACR and PERIMETER into INITA, the same columns the header loader
        /// fills from deed and calculated acres.
        /// </summary>
        private void Load_LSE_Information()
        {
            if (m_InfoLSE.hdr.LCN == null)
                return;
            string tName = m_Dataset + "_LEH ";
            string sqlText = "";
            try
            {
                //Is update
                if (m_InfoLSE.hdr.LCN_EXIST == true)
                {
                    sqlText = "update " + tName;
                    sqlText += " set AREACODE = ";
                    sqlText += AddField(m_InfoLSE.hdr.LCN.Substring(0, 5), 4) + ",";
                    sqlText += " ACR = ";
                    sqlText += AddField(m_InfoLSE.AREA, 3) + ",";
                    sqlText += " INITA = ";
                    sqlText += AddField(m_InfoLSE.PERIMETER, 3);
                    sqlText += " where refnum = ";
                    sqlText += m_InfoLSE.hdr.oldREFNUM;
                    m_dbOracle.DoExecuteNonQuery(sqlText);
                }
                else // is insert
                {
                    sqlText = "insert into " + tName;
                    sqlText += " (REFNUM, AREACODE, LBNUM, LENUM, ACR, INITA) ";
                    sqlText += " values (";
                    sqlText += m_InfoLSE.hdr.newREFNUM + ",";
                    sqlText += AddField(m_InfoLSE.hdr.LCN.Substring(0, 5), 4) + ",";
                    sqlText += AddField(1,1) + ",";
                    sqlText += AddField(m_InfoLSE.hdr.LCN.Substring(2, (m_InfoLSE.hdr.LCN.Length - 2)), 4) + ",";
                    sqlText += AddField(m_InfoLSE.AREA,3) + ",";
                    sqlText += AddField(m_InfoLSE.PERIMETER, 3);
                    sqlText += ")";
                    m_dbOracle.InsertRecordToTable(sqlText);
                }
            }
            catch (Exception e)
            {
                m_cEgLogSQL.LogMsg("Load_LSE_Information-" + e.ToString(), 0);
                m_cEgLogSQL.LogMsg("Load_LSE_Information-" + sqlText, 0);
                MessageBox.Show("Load_LSE_Information-" + e.ToString());
            }
        }
        /// <summary>
        /// Stores one lessor field in m_InfoLSR by DBF field name, using the same convert-to-text
        /// and parse-by-type rule as Add_LEH_Information; unknown names are ignored.
        /// </summary>
        private void Add_LSR_Information(IO.AttributeTypes iType,  string Name, object Value)
        {
            string strValue = Value.ToString();
            double dblValue = 0.0;
            int intValue = 0;
            if (iType == IO.AttributeTypes.FLOAT)
            {
                Double.TryParse(strValue, out dblValue);
            }
            else if (iType == IO.AttributeTypes.INTEGER)
            {
                Int32.TryParse(strValue, out intValue);
            }
            switch (Name)
            {
                case "LCN":
                    m_InfoLSR.hdr.LCN = strValue;
                    break;
                case "LTCN":
                    m_InfoLSR.LTCN = strValue;
                    break;
                case "LESSOR_NAM":
                    m_InfoLSR.LESSOR_NAM = strValue;
                    break;
                case "UNIT_DEPTH":
                    m_InfoLSR.UNIT_DEPTH = strValue;
                    break;
                case "TO_FORM":
                    m_InfoLSR.TO_FORM = strValue;
                    break;
                case "TO_FORM_NA":
                    m_InfoLSR.TO_FORM_NA = strValue;
                    break;
                case "IND_TO":
                    m_InfoLSR.IND_TO = strValue;
                    break;
                case "RESTRICT_D":
                    m_InfoLSR.RESTRICT_D = strValue;
                    break;
                case "LCN_KEY":
                    m_InfoLSR.LCN_KEY = strValue;
                    break;
                case "FROM_FORM":
                    m_InfoLSR.FROM_FORM = strValue;
                    break;
                case "FROM_FORM_":
                    m_InfoLSR.FROM_FORM_ = strValue;
                    break;
                case "IND_FROM":
                    m_InfoLSR.IND_FROM = strValue;
                    break;
                case "ADDRESS_ID":
                    m_InfoLSR.ADDRESS_ID = strValue;
                    break;
                case "GROUP_ID":
                    m_InfoLSR.GROUP_ID = intValue;
                    break;
                case "DATE_OPEN":
                    m_InfoLSR.DATE_OPEN = intValue;
                    break;
                case "DATE_CLOSE":
                    m_InfoLSR.DATE_CLOSE = intValue;
                    break;
                case "FROM_DEPTH":
                    m_InfoLSR.FROM_DEPTH = intValue;
                    break;
                case "TO_DEPTH":
                    m_InfoLSR.TO_DEPTH = intValue;
                    break;
                case "MIN_INT":
                    m_InfoLSR.MIN_INT = dblValue;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Stores one lessee-tract field in m_InfoLTR by DBF field name, using the same
        /// convert-to-text and parse-by-type rule as Add_LEH_Information; unknown names are
        /// ignored.
        /// </summary>
        private void Add_LTR_Information(IO.AttributeTypes iType,  string Name, object Value)
        {
            string strValue = Value.ToString();
            double dblValue = 0.0;
            int intValue = 0;
            if (iType == IO.AttributeTypes.FLOAT)
            {
                Double.TryParse(strValue, out dblValue);
            }
            else if (iType == IO.AttributeTypes.INTEGER)
            {
                Int32.TryParse(strValue, out intValue);
            }
            switch (Name)
            {
                case "LCN":
                    m_InfoLTR.hdr.LCN = strValue;
                    break;
                case "LCN_KEY":
                    m_InfoLTR.LCN_KEY = strValue;
                    break;
                case "LTCN":
                    m_InfoLTR.LTCN = strValue;
                    break;
                case "AREA":
                    m_InfoLTR.AREA = dblValue;
                    break;
                case "PERIMETER":
                    m_InfoLTR.PERIMETER = dblValue;
                    break;
                case "TRACT_":
                    m_InfoLTR.TRACT_ = intValue;
                    break;
                case "TRACT_ID":
                    m_InfoLTR.TRACT_ID = intValue;
                    break;
                case "POLY_SEQ_I":
                    m_InfoLTR.POLY_SEQ_I = intValue;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Stores one lessee field in m_InfoLSS by DBF field name, using the same convert-to-text
        /// and parse-by-type rule as Add_LEH_Information; unknown names are ignored.
        /// </summary>
        private void Add_LSS_Information(IO.AttributeTypes iType, string Name, object Value)
        {
            string strValue = Value.ToString();
            double dblValue = 0.0;
            int intValue = 0;
            if (iType == IO.AttributeTypes.FLOAT)
            {
                Double.TryParse(strValue, out dblValue);
            }
            else if (iType == IO.AttributeTypes.INTEGER)
            {
                Int32.TryParse(strValue, out intValue);
            }
            switch (Name)
            {
                case "LCN":
                    m_InfoLSS.hdr.LCN = strValue;
                    break;
                case "LTCN":
                    m_InfoLSS.LTCN = strValue;
                    break;
                case "LESSEE_NAM":
                    m_InfoLSS.LESSEE_NAM = strValue;
                    break;
                case "UNIT_DEPTH":
                    m_InfoLSS.UNIT_DEPTH = strValue;
                    break;
                case "LCN_KEY":
                    m_InfoLSS.LCN_KEY = strValue;
                    break;
                case "GROUP_ID":
                    m_InfoLSS.GROUP_ID = intValue;
                    break;
                case "DATE_OPEN":
                    m_InfoLSS.DATE_OPEN = intValue;
                    break;
                case "DATE_CLOSE":
                    m_InfoLSS.DATE_CLOSE = intValue;
                    break;
                case "FROM_DEPTH":
                    m_InfoLSS.FROM_DEPTH = intValue;
                    break;
                case "TO_DEPTH":
                    m_InfoLSS.TO_DEPTH = intValue;
                    break;
                case "WORK_INT":
                    m_InfoLSS.WORK_INT = dblValue;
                    break;
                case "ORR_INT":
                    m_InfoLSS.ORR_INT = dblValue;
                    break;
                case "NET_ACRES":
                    m_InfoLSS.NET_ACRES = dblValue;
                    break;
                case "NRI_ASIGN":
                    m_InfoLSS.NRI_ASIGN = dblValue;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Decides whether the lease identified by strLCN is updated or inserted, and with which
        /// REFNUM. The lease number is the LCN without its first two characters; an LCN shorter
        /// than two characters makes Substring throw. If that number is in the "_LEH" table and its
        /// REFNUM can be read, both old and new REFNUM take that value and LCN_EXIST is true.
        /// </summary>
        protected void ConfigRefnum(string strLCN)
        {
            string strLENUM = strLCN.Substring(2, (strLCN.Length - 2));
            bool bLENUM = m_dbOracle.IsStringItemExisted("LENUM", strLENUM, m_Dataset, "_LEH");
            bool bIntRefnum = false;
            m_InfoLSE.hdr.LCN_EXIST = false;
            if (bLENUM)
            {
                m_InfoLSE.hdr.LCN_EXIST = true;
                int nRefnum = 0;
                bIntRefnum = m_dbOracle.GetIntItem("REFNUM", m_Header_Table, " where LENUM = '" + strLENUM.Replace("'", "''") + "'", ref nRefnum);
                if (bIntRefnum)
                    m_InfoLSE.hdr.oldREFNUM = m_InfoLSE.hdr.newREFNUM = nRefnum;
            }
            // A new lease, or one whose REFNUM could not be read, gets the table's maximum REFNUM
            // plus one: "41" gives 42. If the maximum does not parse, TryParse leaves 0 and no
            // increment happens. In that path LCN_EXIST keeps the value set above.
            if (!bLENUM || !bIntRefnum)
            {
                string sRefnum = m_dbOracle.GetMaxRefnum(m_Header_Table);
                bIntRefnum = Int32.TryParse(sRefnum, out m_InfoLSE.hdr.newREFNUM);
                if (bIntRefnum)
                    m_InfoLSE.hdr.newREFNUM++;
                m_InfoLSE.hdr.oldREFNUM = m_InfoLSE.hdr.newREFNUM;
            }
            // Every kind's header receives the same pair, so the struct each loader writes from
            // carries the REFNUM decided for the latest LCN.
            m_InfoLEH.hdr.oldREFNUM = m_InfoLSE.hdr.oldREFNUM;
            m_InfoLSR.hdr.oldREFNUM = m_InfoLSE.hdr.oldREFNUM;
            m_InfoLTR.hdr.oldREFNUM = m_InfoLSE.hdr.oldREFNUM;
            m_InfoLSS.hdr.oldREFNUM = m_InfoLSE.hdr.oldREFNUM;
            m_InfoLEH.hdr.newREFNUM = m_InfoLSE.hdr.newREFNUM;
            m_InfoLSR.hdr.newREFNUM = m_InfoLSE.hdr.newREFNUM;
            m_InfoLTR.hdr.newREFNUM = m_InfoLSE.hdr.newREFNUM;
            m_InfoLSS.hdr.newREFNUM = m_InfoLSE.hdr.newREFNUM;

        }
        #endregion
        #region Local Properties
        /// <summary>
        /// File-name prefix shared by all loaders; OnFolderBrowse sets it from the first listed
        /// file.
        /// </summary>
        protected string FILE_PREFIX
        {
            get{ return m_strFilenamePrefix ; }
            set{ m_strFilenamePrefix = value; }
        }
        #endregion
        #region Delegations
        /// <summary>
        /// Updates the progress display, marshalling itself to the dialog's thread when called from
        /// the worker. A value of 0 resets the bar to the range 1..m_fileInfo.nRecords, selects the
        /// current file in the combo, highlights its kind's check box and shows its counts. Any
        /// other value steps the bar by one and shows the value as the number of records done, so
        /// callers pass 0 once and then count up.
        /// </summary>
        public void SetProgress(Object obj)
        {
            if (InvokeRequired)
            {
                if (objProgress == null)
                    objProgress = new ObjectDelegate(SetProgress);
                object[] objs = { obj };
                this.Invoke(objProgress, objs);
            }
            else
            {
                string progress = obj.ToString();
                if (progress == "0")
                {
                    tbRecordDone.Text = "0";
                    this.progressBar1.Maximum = m_fileInfo.nRecords;
                    this.progressBar1.Minimum = 1;
                    this.progressBar1.Value = 1;
                    this.progressBar1.Step = 1;
                    this.progressBar1.Update();
                    // FindString matches the start of an item without regard to case, so the file
                    // name stored in m_fileInfo selects its listed entry; -1 means no entry
                    // matched and no box is highlighted.
                    this.cb_FileProcessing.SelectedIndex = cb_FileProcessing.FindString(m_fileInfo.Filename);

                    if (this.cb_FileProcessing.SelectedIndex > -1)
                    {
                        // Type is upper-cased because the header loader stores the lower-case kind
                        // it was called with, while the lease-info loader stores "LSE".
                        switch (m_fileInfo.Type.ToUpper())
                        {
                            case "LHD":
                                this.chkB_Header.BackColor = Color.LightBlue;
                                break;
                            case "LSR":
                                this.chkB_Lessor.BackColor = Color.LightBlue;
                                break;
                            case "LTR":
                                this.chkB_Lessee_Tract.BackColor = Color.LightBlue;
                                break;
                            case "LSS":
                                this.chkB_Lessee.BackColor = Color.LightBlue;
                                break;
                            case "LSE":
                                this.chkB_LeaseInfo.BackColor = Color.LightBlue;
                                break;
                        }
                    }
                    
                    this.tbRecords.Text = m_fileInfo.nRecords.ToString();
                    this.tbField.Text = m_fileInfo.nFields.ToString();
                }
                else
                {
                    this.progressBar1.PerformStep();
                    this.tbRecordDone.Text = progress;
                    this.tbRecordDone.Update();
                    this.progressBar1.Update();
                }
            }
        }

        #endregion

        private void comboBoxDS_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new dataset resets all highlights and readiness; Load is switched off and then
            // switched back on by SetLoadReady only if listed files match at least one kind.
            this.chkB_Header.BackColor = Color.LightGray;
            this.chkB_Lessor.BackColor = Color.LightGray;
            this.chkB_Lessee_Tract.BackColor = Color.LightGray;
            this.chkB_Lessee.BackColor = Color.LightGray;
            this.chkB_LeaseInfo.BackColor = Color.LightGray;
            buttonCreateDS.Enabled = true;
            buttonDataBrowser.Enabled = true;
            buLoad.Enabled = false;
            SetLoadReady("ALL");
        }

        private void cb_FileProcessing_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Standard dispose pattern: the designer component container is released only on an
        /// explicit dispose, then the base dialog releases its own resources.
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
        /// Creates the five kind check boxes and wires the event handlers for controls that the
        /// base dialog declares, resizing and moving some of them for this loader.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkB_Header = new System.Windows.Forms.CheckBox();
            this.chkB_Lessor = new System.Windows.Forms.CheckBox();
            this.chkB_Lessee_Tract = new System.Windows.Forms.CheckBox();
            this.chkB_Lessee = new System.Windows.Forms.CheckBox();
            this.chkB_LeaseInfo = new System.Windows.Forms.CheckBox();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // cb_FileProcessing
            // 
            this.cb_FileProcessing.Size = new System.Drawing.Size(157, 23);
            this.cb_FileProcessing.SelectedIndexChanged += new System.EventHandler(this.cb_FileProcessing_SelectedIndexChanged);
            // 
            // comboBoxDS
            // 
            this.comboBoxDS.Size = new System.Drawing.Size(219, 23);
            this.comboBoxDS.SelectedIndexChanged += new System.EventHandler(this.comboBoxDS_SelectedIndexChanged);
            // 
            // buttonDataBrowser
            // 
            this.buttonDataBrowser.Location = new System.Drawing.Point(562, 72);
            this.buttonDataBrowser.Click += new System.EventHandler(this.buttonFileBrowser_Click);
            this.rb_LoadALLFiles.CheckedChanged += new System.EventHandler(this.rb_LoadALLFiles_CheckedChanged);
            this.rb_LoadSelected.CheckedChanged += new System.EventHandler(this.rb_LoadSelected_CheckedChanged);
            // 
            // buttonCreateDS
            // 
            this.buttonCreateDS.Location = new System.Drawing.Point(562, 45);
            this.buttonCreateDS.Click += new System.EventHandler(this.buttonCreateDS_Click_1);
            // 
            // LogIn_DB
            // 
            this.LogIn_DB.Location = new System.Drawing.Point(562, 15);
            this.LogIn_DB.Click += new System.EventHandler(this.LogIn_DB_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Size = new System.Drawing.Size(688, 119);
            // 
            // buLoad
            // 
            this.buLoad.Location = new System.Drawing.Point(462, 336);
            this.buLoad.Click += new System.EventHandler(this.buLoad_Click);
            // 
            // buStop
            // 
            this.buStop.Location = new System.Drawing.Point(584, 336);
            this.buStop.Click += new System.EventHandler(this.buStop_Click);
            // 
            // chkB_Header
            // 
            this.chkB_Header.AutoSize = true;
            this.chkB_Header.Location = new System.Drawing.Point(462, 202);
            this.chkB_Header.Name = "chkB_Header";
            this.chkB_Header.Size = new System.Drawing.Size(88, 17);
            this.chkB_Header.TabIndex = 68;
            this.chkB_Header.Text = "Load Header";
            this.chkB_Header.UseVisualStyleBackColor = true;
            this.chkB_Header.CheckedChanged += new System.EventHandler(this.chkB_Header_CheckedChanged);
            // 
            // chkB_Lessor
            // 
            this.chkB_Lessor.AutoSize = true;
            this.chkB_Lessor.Location = new System.Drawing.Point(462, 224);
            this.chkB_Lessor.Name = "chkB_Lessor";
            this.chkB_Lessor.Size = new System.Drawing.Size(115, 17);
            this.chkB_Lessor.TabIndex = 69;
            this.chkB_Lessor.Text = "Load Lessor Name";
            this.chkB_Lessor.UseVisualStyleBackColor = true;
            this.chkB_Lessor.CheckedChanged += new System.EventHandler(this.chkB_Lessor_CheckedChanged);
            // 
            // chkB_Lessee_Tract
            // 
            this.chkB_Lessee_Tract.AutoSize = true;
            this.chkB_Lessee_Tract.Location = new System.Drawing.Point(462, 246);
            this.chkB_Lessee_Tract.Name = "chkB_Lessee_Tract";
            this.chkB_Lessee_Tract.Size = new System.Drawing.Size(141, 17);
            this.chkB_Lessee_Tract.TabIndex = 70;
            this.chkB_Lessee_Tract.Text = "Load Lessee and Tracts";
            this.chkB_Lessee_Tract.UseVisualStyleBackColor = true;
            this.chkB_Lessee_Tract.CheckedChanged += new System.EventHandler(this.chkB_Lessee_Tract_CheckedChanged);
            // 
            // chkB_Lessee
            // 
            this.chkB_Lessee.AutoSize = true;
            this.chkB_Lessee.Location = new System.Drawing.Point(462, 268);
            this.chkB_Lessee.Name = "chkB_Lessee";
            this.chkB_Lessee.Size = new System.Drawing.Size(118, 17);
            this.chkB_Lessee.TabIndex = 71;
            this.chkB_Lessee.Text = "Load Lessee Name";
            this.chkB_Lessee.UseVisualStyleBackColor = true;
            this.chkB_Lessee.CheckedChanged += new System.EventHandler(this.chkB_Lessee_CheckedChanged);
            // 
            // chkB_LeaseInfo
            // 
            this.chkB_LeaseInfo.AutoSize = true;
            this.chkB_LeaseInfo.Location = new System.Drawing.Point(462, 181);
            this.chkB_LeaseInfo.Name = "chkB_LeaseInfo";
            this.chkB_LeaseInfo.Size = new System.Drawing.Size(103, 17);
            this.chkB_LeaseInfo.TabIndex = 74;
            this.chkB_LeaseInfo.Text = "Load Lease Info";
            this.chkB_LeaseInfo.UseVisualStyleBackColor = true;
            this.chkB_LeaseInfo.CheckedChanged += new System.EventHandler(this.chkB_LeaseInfo_CheckedChanged);
            // 
            // EgTobinLease
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(716, 399);
            this.Controls.Add(this.chkB_LeaseInfo);
            this.Controls.Add(this.chkB_Lessee);
            this.Controls.Add(this.chkB_Header);
            this.Controls.Add(this.chkB_Lessee_Tract);
            this.Controls.Add(this.chkB_Lessor);
            this.Name = "EgTobinLease";
            this.Text = "EgTobinLease";
            this.Load += new System.EventHandler(this.EgTobinLease_Load);
            this.Controls.SetChildIndex(this.rb_LoadALLFiles, 0);
            this.Controls.SetChildIndex(this.rb_LoadSelected, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.chkB_Lessor, 0);
            this.Controls.SetChildIndex(this.chkB_Lessee_Tract, 0);
            this.Controls.SetChildIndex(this.chkB_Header, 0);
            this.Controls.SetChildIndex(this.buLoad, 0);
            this.Controls.SetChildIndex(this.chkB_Lessee, 0);
            this.Controls.SetChildIndex(this.buStop, 0);
            this.Controls.SetChildIndex(this.chkB_LeaseInfo, 0);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Single-argument callback type used to marshal progress and result calls from the worker
        /// thread through Invoke.
        /// </summary>
        private delegate void ObjectDelegate(object obj);
    }
}
