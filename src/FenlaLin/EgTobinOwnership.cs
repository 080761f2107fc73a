/*
 * Loads lease ownership data from a folder of DBF files, plus the OWN shape file, into Oracle
 * tables named after the chosen dataset. Picking a folder lists the matching files and picking a
 * dataset checks which tables exist; SetLoadReady and PrepareLoading then tick the type checkboxes
 * and enable Load only where both a file and its table are present. Load starts
 * LoadTobinOwnershipData on a worker thread, which runs one parser per ticked type in a fixed
 * order. Each parser feeds every attribute through Add_LEH_Information into the shared m_InfoLEH
 * struct, then calls a Load_* method that updates or inserts one LEH row per record; OWN shapes
 * also write their vertices through Load_LEL. Progress reaches the form through SetProgress, and
 * Stop sets m_bCancel, which the record loops check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using EgShapeLib;
using EgDbMgrCommon;

namespace FenlaLin
{
    public partial class EgTobinOwnership : cDbMgrLoader
    {
        #region Definitions
        /// <summary>
        /// Mirrors the Load All Files radio button. While it is true, ticking a type checkbox does
        /// not call PrepareLoading, because SetLoadReady has already set the boxes and the
        /// selection.
        /// </summary>
        protected bool m_bAllFiles;
        /// <summary>
        /// These six flags choose which parsers the worker thread runs. SetLoadReady and each
        /// checkbox CheckedChanged handler copy them from the checkboxes, and
        /// LoadTobinOwnershipData reads them before it calls each parser.
        /// </summary>
        protected bool m_bOWN;
        protected bool m_bPHD;
        protected bool m_bPGT;
        protected bool m_bPTC;
        protected bool m_bPSQ;
        protected bool m_bPGE;
        /// <summary>
        /// Holds the record being built. Add_LEH_Information fills one member per attribute, and
        /// the Load_* methods read it to build their SQL. Every attribute of a record must
        /// therefore pass through it before the load call for that record.
        /// </summary>
        CommonType.LEASE_LEH_STRUCT                 m_InfoLEH;
        /// <summary>
        /// Holds one polygon vertex at a time inside Load_LEL. Its REFNUM comes from the LEH or LEO
        /// reference number, depending on the code passed in.
        /// </summary>
        CommonType.LEASE_LEL_STRUCT                 m_InfoLEL;

        #endregion Definitions

        #region Constructors
        /// <summary>
        /// Sets the base-class file dialog filter and label to DBF files and tags this loader as an
        /// OWNERSHIP load with the "OwnerShip" display name.
        /// </summary>
        public EgTobinOwnership()
        {
            InitializeComponent();
            m_strFile_Filter    = "All files (*.DBF)|*.DBF";
            m_strFile_Type      = "DBF Files";
            m_eLoadType         = CommonType.LoadType.OWNERSHIP;
            m_strLoadType       = "OwnerShip";
        }
        #endregion Constructors

        #region LOADING

        /// <summary>
        /// Runs once when the form opens. It opens the TobinOwnership log with diagnostics on for
        /// both the general and SQL logs, connects to Oracle, fills the dataset list and restores
        /// the data folder last saved under the OWNERSHIP key.
        /// </summary>
        private void EgTobinOwnership_Load(object sender, EventArgs e)
        {
            Setup_DbLoaderLog("TobinOwnership");
            m_cEgLog.Diagnostics        =
            m_cEgLogSQL.Diagnostics     = true;

            // When MakeOracleConnection reports failure, the login handler runs. That handler
            // refills the dataset list only if m_dbOracle is not null.
            if (MakeOracleConnection() == false)
                LogIn_DB_Click(sender, e);
            // Hands the SQL log to the database object after the connection attempt, so the
            // statements run through m_dbOracle during loading can be written to that log.
            m_dbOracle.LOG_FILE         = m_cEgLogSQL;

            PopulateDS();
            m_CurrDataFolder = m_Utility.Get_MRU_DataSource("OWNERSHIP");

            // Load and Stop begin disabled. buttonDataBrowser_Click and the dataset selection
            // handler enable Load later, and buLoad_Click turns both off again while a load runs.
            buLoad.Enabled              = false;
            buStop.Enabled              = false;
            rb_ByFile.Enabled           = false;
            m_DataFile                  = new string[4];
            // Checking this radio fires rb_LoadALLFiles_CheckedChanged, which sets m_bAllFiles and
            // runs SetLoadReady("ALL") against the file list as it stands at this point.
            rb_LoadALLFiles.Checked     = true;
            chkB_OWN.BackColor          = chkB_PHD.BackColor = chkB_PGT.BackColor = Color.LightGray;
            chkB_PGE.BackColor          = chkB_PSQ.BackColor = chkB_PTC.BackColor = Color.LightGray;
            // Clears the six type flags after that handler ran, so no type counts as chosen until
            // a dataset or folder selection calls SetLoadReady again.
            m_bOWN                      = m_bPHD = m_bPGT = false;
            m_bPSQ                      = m_bPTC = m_bPGE = false;
        }
        /// <summary>
        /// Refills the dataset list and shows the database name held in the static base-class
        /// field. When m_dbOracle is null it does nothing.
        /// </summary>
        private void LogIn_DB_Click(object sender, EventArgs e)
        {
            if (m_dbOracle != null)
            {
                PopulateDS();
                tb_Database.Text = EgDbMgrCommon.cDbMgrLoader.m_DB;
            }
        }
        /// <summary>
        /// Fills the file list from a folder, keeping only names that contain one of the six type
        /// suffixes. It derives FILE_PREFIX from the first listed name and lets SetLoadReady tick
        /// the types that can load. It then opens the selected file to show its record and field
        /// counts and to size the progress bar.
        /// </summary>
        private void OnFolderBrowse(string userFolder)
        {
            cb_FileProcessing.Items.Clear();
            // Lists every file in the folder. Only the name part of each path is kept, so list
            // items are bare names such as XOWN.DBF.
            string [] inputFiles = Directory.GetFiles(userFolder);
            foreach (string file in inputFiles)
            {
                string fileName = Path.GetFileName(file);
                // The match is an upper-case Contains test, not an ends-with test. For example,
                // "txown.dbf" becomes "TXOWN.DBF" and matches "OWN.DBF", and so does a name such
                // as "TXOWN.DBF.OLD".
                if ( fileName.ToUpper().Contains("OWN.DBF") ||
                     fileName.ToUpper().Contains("PHD.DBF") ||
                     fileName.ToUpper().Contains("PGE.DBF") ||
                     fileName.ToUpper().Contains("PSQ.DBF") ||
                     fileName.ToUpper().Contains("PTC.DBF") ||
                     fileName.ToUpper().Contains("PGT.DBF") )
                {
                    // Skips a name that is already listed, so each file appears once.
                    if (!cb_FileProcessing.Items.Contains(fileName))
                        cb_FileProcessing.Items.Add(fileName);
                }

            }
            int nFields = 0, nRecords = 0;
            int iNumFile = cb_FileProcessing.Items.Count;
                
            // Clears the count boxes and combo text before the empty check, so a folder with no
            // matching files leaves the fields blank.
            tbRecords.Text = tbField.Text = cb_FileProcessing.Text = "";
            // With no matching files the method warns and still calls SetLoadReady("ALL").
            // PrepareLoading then finds nothing, which sets every type checkbox to unchecked.
            if (iNumFile < 1)
            {
                MessageBox.Show("No data file for ownership information found: ", "Message");
                SetLoadReady("ALL");
                return;
            }
            string firstFile = cb_FileProcessing.Items[0].ToString();
            // Every suffix searched for is 7 characters long, so removing the last 7 leaves the
            // prefix. For example, "TXPHD.DBF" has length 9, and Substring(0, 2) gives "TX". A
            // listed name shorter than 7 characters would make Substring throw.
            FILE_PREFIX = firstFile.Substring(0, firstFile.Length - 7);

            // Clears the selection so that the PrepareLoading calls inside SetLoadReady decide
            // which file ends up selected.
            cb_FileProcessing.SelectedIndex = -1;
            m_bFileReady = cb_FileProcessing.Items.Count > 0;

            // PrepareLoading runs for PGT, PHD, OWN, PGE, PSQ and then PTC, and each call selects
            // the first item containing its code. The last code with a match wins. For example,
            // with only TXOWN.DBF and TXPHD.DBF listed, PHD selects TXPHD.DBF and OWN then selects
            // TXOWN.DBF.
            SetLoadReady("ALL");

            if (m_bFileReady)
            {
                // Builds the path from the combo text, which holds the name of the item that
                // SetLoadReady left selected.
                string strFilename                  = m_CurrDataFolder + "\\" + cb_FileProcessing.Text;

                // Opens the DBF only to read its field and record counts. The handle is closed a
                // few lines later, and no rows are read here.
                uint DBFIn                          = IO.OpenDBF(strFilename, IO.AccessModes.Default, ref nFields, ref nRecords);
                m_fileInfo.Filename                 = strFilename;
                m_fileInfo.nRecords                 = nRecords;
                m_fileInfo.nFields                  = nFields;

                tbRecords.Text                      = m_fileInfo.nRecords.ToString();
                tbField.Text                        = m_fileInfo.nFields.ToString();
                IO.CloseDBF(DBFIn);

                tbRecordDone.Text                   = "0";
                // The bar runs from 1 to the record count. SetProgress resets it the same way when
                // each file starts to load.
                progressBar1.Maximum                = m_fileInfo.nRecords;
                progressBar1.Minimum                = 1;
                progressBar1.Value                  = 1;
                progressBar1.Step                   = 1;
                progressBar1.Update();

                // Sets every type box back to grey. SetProgress colors the box of the file being
                // loaded light blue.
                chkB_OWN.BackColor = chkB_PHD.BackColor = chkB_PGT.BackColor = Color.LightGray;
                chkB_PGE.BackColor = chkB_PSQ.BackColor = chkB_PTC.BackColor = Color.LightGray;
            }
        }
        /// <summary>
        /// Single-file mode: shows the chosen DBF path, stores it in m_strFileName and puts it in
        /// the combo text. No SetLoadReady call is made here, so the type checkboxes are left
        /// unchanged.
        /// </summary>
        private void OnFileBrowse()
        {
            OpenFileDialog open_dialog      = new OpenFileDialog();

            open_dialog.Title               = "DBF Files";
            open_dialog.Filter              = "All files (*.DBF)|*.DBF";
            if (open_dialog.ShowDialog() == DialogResult.OK)
            {
                m_strFileName               = open_dialog.FileName;
                richTextFileBrowser.Clear();
                richTextFileBrowser.SelectedText = m_strFileName;

                m_bFileReady                = true;
                cb_FileProcessing.Text      = m_strFileName;
            }
        }

        /// <summary>
        /// Chooses between file and folder browsing with the By Folder radio button. m_bFileReady
        /// is cleared first, so a cancelled dialog leaves Load disabled.
        /// </summary>
        private void buttonDataBrowser_Click(object sender, EventArgs e)
        {
            m_bFileReady                    = false;
            if (rb_ByFolder.Checked == false)
            {
                OnFileBrowse();
            }
            else
            {
                // Starts the folder dialog at the current data folder.
                folderBrowserDialog.SelectedPath    = m_CurrDataFolder;
                DialogResult result                 = folderBrowserDialog.ShowDialog();
                if (result == DialogResult.OK)
                {

                    cb_FileProcessing.Items.Clear();
                    richTextFileBrowser.Clear();
                    richTextFileBrowser.Text            = folderBrowserDialog.SelectedPath;
                    // The paths are compared without regard to case. The folder becomes the new
                    // remembered OWNERSHIP data source only when it differs from the current one.
                    if (richTextFileBrowser.Text.ToUpper() != m_CurrDataFolder.ToUpper())
                    {
                        m_CurrDataFolder                = richTextFileBrowser.Text;
                        m_Utility.Set_MRU_DataSource("OWNERSHIP", m_CurrDataFolder);
                    }
                    OnFolderBrowse(richTextFileBrowser.Text);
                }
            }
            // Sets Load to the file-ready state and replaces whatever SetLoadReady computed inside
            // OnFolderBrowse. After a folder scan that listed files, Load is enabled even if no
            // checkbox was ticked.
            buLoad.Enabled                                  = m_bFileReady;
        }
        /// <summary>
        /// Acts only when the base class has flagged the typed dataset name as new. The dataset
        /// drop runs first, then the LEH, LEO, LEL and LEL2 table creates, then the index create
        /// after the tables.
        /// </summary>
        private void buttonCreateDS_Click_1(object sender, EventArgs e)
        {
            if (m_bNewDataset == true)
            {
                m_LeaseDataset                      = comboBoxDS.Text;

                m_dbOracle.DropLeaseDataset(m_LeaseDataset);
                m_dbOracle.Create_LEH_Table(m_LeaseDataset);
                m_dbOracle.Create_LEO_Table(m_LeaseDataset);
                m_dbOracle.Create_LEL_Table(m_LeaseDataset);
                m_dbOracle.Create_LEL2_Table(m_LeaseDataset);
                m_dbOracle.Create_LEASE_Index(m_LeaseDataset);       
            }

        }
 
        /// <summary>
        /// Reports whether one type can load. It needs a listed file whose upper-case name contains
        /// the type code, and the tables that type writes must already exist. As a side effect it
        /// selects that file in the combo box.
        /// </summary>
        private bool PrepareLoading (string lType)
        {
            bool bResult                        = false;
            bool bExist                         = false;
            // OWN needs both the LEH and the LEL tables, because its shapes write header rows and
            // vertex rows. The other five types write only LEH rows, so they need only LEH. An
            // unknown code leaves bExist false.
            if (lType.ToUpper() == "OWN")
                bExist                          = (m_bExistedLEH && m_bExistedLEL);
            else if (lType.ToUpper() == "PHD")
                bExist                          = m_bExistedLEH;
            else if (lType.ToUpper() == "PGT")
                bExist                          = m_bExistedLEH ;
            else if (lType.ToUpper() == "PGE")
                bExist                          = m_bExistedLEH;
            else if (lType.ToUpper() == "PSQ")
                bExist                          = m_bExistedLEH;
            else if (lType.ToUpper() == "PTC")
                bExist                          = m_bExistedLEH;

            int iNumFile                        = cb_FileProcessing.Items.Count;

            string buf                          = lType.ToUpper();
            // Stops at the first listed name containing the code. With no match, bResult stays
            // false and m_bFileReady keeps its earlier value.
            for (int k = 0; k < iNumFile; k++)
            {
                String fileName = cb_FileProcessing.Items[k].ToString();
                if (fileName.ToUpper().Contains(buf))
                {
                    cb_FileProcessing.SelectedIndex = k;
                    cb_FileProcessing.Update();

                    m_bFileReady            = cb_FileProcessing.Items.Count > 0;
                    // Inside the loop, at least one item exists, so the result here equals the
                    // table check from above.
                    bResult                 = (!m_bFileReady ) ? false : bExist;
                    break;
                }
            }
            return bResult;

        }
        /// <summary>
        /// Sets the type checkboxes from PrepareLoading and ORs each result into buLoad.Enabled.
        /// This can enable Load but never disables it, so callers that want a fresh result set
        /// Enabled to false first. Each Checked assignment fires that checkbox's CheckedChanged
        /// handler.
        /// </summary>
        protected void SetLoadReady (String lType)
        {

            switch (lType)
            {
                case "ALL":
                    // Each assignment stores PrepareLoading's result in Checked, and that same
                    // result is ORed into Enabled. If any one of the six types can load, Load ends
                    // up enabled.
                    buLoad.Enabled          |= (chkB_PGT.Checked = PrepareLoading("PGT"));
                    buLoad.Enabled          |= (chkB_PHD.Checked = PrepareLoading("PHD"));
                    buLoad.Enabled          |= (chkB_OWN.Checked = PrepareLoading("OWN"));
                    buLoad.Enabled          |= (chkB_PGE.Checked = PrepareLoading("PGE"));
                    buLoad.Enabled          |= (chkB_PSQ.Checked = PrepareLoading("PSQ"));
                    buLoad.Enabled          |= (chkB_PTC.Checked = PrepareLoading("PTC"));
                    break;
                case "OWN":
                    // A single-type request also enables or disables that checkbox, so a type with
                    // no file or table cannot be ticked by hand.
                    buLoad.Enabled          |= (chkB_OWN.Checked = (chkB_OWN.Enabled = PrepareLoading("OWN")));
                    break;
                case "PHD":
                    buLoad.Enabled          |= (chkB_PHD.Checked = (chkB_PHD.Enabled = PrepareLoading("PHD")));
                    break;
                case "PGT":
                    buLoad.Enabled          |= (chkB_PGT.Checked = (chkB_PGT.Enabled = PrepareLoading("PGT")));
                    break;

                case "PGE":
                    buLoad.Enabled          |= (chkB_PGE.Checked = (chkB_PGE.Enabled = PrepareLoading("PGE")));
                    break;

                case "PSQ":
                    buLoad.Enabled          |= (chkB_PSQ.Checked = (chkB_PSQ.Enabled = PrepareLoading("PSQ")));
                    break;

                case "PTC":
                    buLoad.Enabled          |= (chkB_PTC.Checked = (chkB_PTC.Enabled = PrepareLoading("PTC")));
                    break;
            }
            // Copies the final checkbox states into the flags that the worker thread reads. These
            // copies are current even if a CheckedChanged handler did not run because the value
            // was unchanged.
            m_bOWN                          = chkB_OWN.Checked;
            m_bPHD                          = chkB_PHD.Checked;
            m_bPGT                          = chkB_PGT.Checked;
            m_bPGE                          = chkB_PGE.Checked;
            m_bPSQ                          = chkB_PSQ.Checked;
            m_bPTC                          = chkB_PTC.Checked;
        }

        /// <summary>
        /// Keeps m_bOWN in step with its checkbox. In Load Selected mode, ticking the box also
        /// selects the matching file through PrepareLoading; the result of that call is not used
        /// here.
        /// </summary>
        private void chkB_OWN_CheckedChanged(object sender, EventArgs e)
        {
            m_bOWN                          = chkB_OWN.Checked;
            if (m_bOWN == true && m_bAllFiles == false)
                PrepareLoading("OWN");
        }
        /// <summary>
        /// Same pattern as the OWN handler, for the PHD file.
        /// </summary>
        private void chkB_PHD_CheckedChanged(object sender, EventArgs e)
        {
            m_bPHD                          = chkB_PHD.Checked;
            if (m_bPHD == true && m_bAllFiles == false)
                PrepareLoading("PHD");
        }
        /// <summary>
        /// Same pattern as the OWN handler, for the PGT file.
        /// </summary>
        private void chkB_PGT_CheckedChanged(object sender, EventArgs e)
        {
            m_bPGT                          = chkB_PGT.Checked;
            if (m_bPGT == true && m_bAllFiles == false)
                PrepareLoading("PGT");
        }
        /// <summary>
        /// Same pattern as the OWN handler, for the PGE file.
        /// </summary>
        private void chkB_PGE_CheckedChanged(object sender, EventArgs e)
        {
            m_bPGE                          = chkB_PGE.Checked;
            if (m_bPGE == true && m_bAllFiles == false)
                PrepareLoading("PGE");
        }

        /// <summary>
        /// Same pattern as the OWN handler, for the PSQ file.
        /// </summary>
        private void chkB_PSQ_CheckedChanged(object sender, EventArgs e)
        {
            m_bPSQ                          = chkB_PSQ.Checked;
            if (m_bPSQ == true && m_bAllFiles == false)
                PrepareLoading("PSQ");
        }

        /// <summary>
        /// Same pattern as the OWN handler, for the PTC file.
        /// </summary>
        private void chkB_PTC_CheckedChanged(object sender, EventArgs e)
        {
            m_bPTC                          = chkB_PTC.Checked;
            if (m_bPTC == true && m_bAllFiles == false)
                PrepareLoading("PTC");
        }

        /// <summary>
        /// This handler also fires when the radio becomes unchecked, and that is how m_bAllFiles
        /// goes back to false in Load Selected mode. Only the checked case runs
        /// SetLoadReady("ALL").
        /// </summary>
        private void rb_LoadALLFiles_CheckedChanged(object sender, EventArgs e)
        {
            m_bAllFiles                         = rb_LoadALLFiles.Checked;
            if (m_bAllFiles == true)
            {
                rb_LoadSelected.Checked             = false;
                SetLoadReady("ALL");
            }
        }

        /// <summary>
        /// Unticks every type so that the user picks each one by hand. Setting rb_LoadALLFiles
        /// false triggers its handler, which clears m_bAllFiles before the checkbox handlers run.
        /// </summary>
        private void rb_LoadSelected_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_LoadSelected.Checked == true)
            {
                rb_LoadALLFiles.Checked = false;
                chkB_OWN.Checked = false;
                chkB_PHD.Checked = false;
                chkB_PGT.Checked = false;

                chkB_PGE.Checked = false;
                chkB_PSQ.Checked = false;
                chkB_PTC.Checked = false;
            }
        }


        /// <summary>
        /// Runs when a different dataset is picked. It resets the type colors, enables the create
        /// and browse buttons, looks up which of the dataset's tables exist, and lets SetLoadReady
        /// decide whether Load is enabled.
        /// </summary>
        private void comboBoxDS_SelectedIndexChanged(object sender, EventArgs e)
        {
            chkB_OWN.BackColor = chkB_PHD.BackColor = chkB_PGT.BackColor = Color.LightGray;
            chkB_PGE.BackColor = chkB_PSQ.BackColor = chkB_PTC.BackColor = Color.LightGray;
            buttonCreateDS.Enabled  = true;
            buttonDataBrowser.Enabled = true;
            // Load is switched off first because SetLoadReady only ORs results into Enabled.
            // Without this reset, a Load button that was enabled for the previous dataset would
            // stay enabled.
            buLoad.Enabled          = false;
            m_LeaseDataset          = comboBoxDS.Text;

            if (m_LeaseDataset != null)
            {
                // Table names are the dataset name plus a suffix. For example, dataset "TX" gives
                // TX_LEH, TX_LEO, TX_LEL, TX_LEL2 and TX_OPERATORS, and PrepareLoading reads the
                // LEH and LEL results.
                m_bExistedLEH       = m_dbOracle.IsTableExisted(m_LeaseDataset + "_LEH");
                m_bExistedLEO       = m_dbOracle.IsTableExisted(m_LeaseDataset + "_LEO");
                m_bExistedLEL       = m_dbOracle.IsTableExisted(m_LeaseDataset + "_LEL");
                m_bExistedLEL2      = m_dbOracle.IsTableExisted(m_LeaseDataset + "_LEL2");
                m_bExistedOPR       = m_dbOracle.IsTableExisted(m_LeaseDataset + "_OPERATORS");
            }
            SetLoadReady("ALL");
        }

        /// <summary>
        /// Validates that a dataset is chosen, asks for confirmation, wires the progress and state
        /// delegates, and starts LoadTobinOwnershipData on a new thread. The handler returns at
        /// once while the worker runs.
        /// </summary>
        private void buLoad_Click(object sender, EventArgs e)
        {
            chkB_OWN.BackColor = chkB_PHD.BackColor = chkB_PGT.BackColor = Color.LightGray;
            chkB_PGE.BackColor = chkB_PSQ.BackColor = chkB_PTC.BackColor = Color.LightGray;
            tbRecordDone.Text               = "0";

            // An empty dataset name stops the load here, before any logging or table work.
            if (comboBoxDS.Text.Length < 1)
            {
                MessageBox.Show("Please Select a Dataset");
                return;
            }

            m_LeaseDataset                  = comboBoxDS.Text;

            m_cEgLog.LogMsg("button_Load_Click-" + m_strFileName, 1);
            m_cEgLogDbg.LogMsg("Start Dbg", 1);
            m_cEgLogSQL.LogMsg("Start SQL ", 1);
            m_cEgLogMisc.LogMsg("Start Misc", 1);
            // Answering No returns with the buttons unchanged, so the user can press Load again.
            DialogResult result             = MessageBox.Show("Do you want to load Tobin Lease Ownership Data into Dataset " + m_LeaseDataset.ToUpper() + "?", "Important Query",
                                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.No)
                return;
            buLoad.Enabled                  = false;
            buStop.Enabled                  = false;
            // Clears any earlier stop request so the worker's loops can run.
            m_bCancel                       = false;
            // Initialize delegate functions
            del_SetProgress                 = new cDbMgrLoader.ObjectDelegate(SetProgress);
            del_InitializeControl           = new cDbMgrLoader.ObjectDelegate(InitializeControl);
            del_StopLoading                 = new cDbMgrLoader.ObjectDelegate(StopLoading);
            del_SetResult                   = new cDbMgrLoader.ObjectDelegate(SetResult);
            // These calls run directly on the UI thread to reset the result display, the stop
            // state, the controls and the progress bar before the worker starts.
            del_SetResult(-1);
            del_StopLoading(1);
            del_InitializeControl(1);
            del_SetProgress(0);

            // The worker builds file paths from m_CurrDataFolder, so it is set from the path shown
            // in the browser box.
            m_CurrDataFolder                = richTextFileBrowser.Text;
            // The thread is held in a base-class field, and the work runs off the UI thread. Every
            // control update from that thread must go through Invoke, as SetProgress and the
            // wait-cursor lines do.
            thLoadTobin                     = new Thread(LoadTobinOwnershipData);
            thLoadTobin.Start();
        }

        /// <summary>
        /// Cached delegate for SetProgress, created on the first call from the worker thread and
        /// reused by later calls.
        /// </summary>
        private cDbMgrLoader.ObjectDelegate objProgress;

        /// <summary>
        /// Shows loading progress and can be called from either thread. A value of 0 starts a new
        /// file: it resets the bar from m_fileInfo, selects the file in the list and highlights its
        /// type. Any other value is a count of processed records.
        /// </summary>
        public void SetProgress(object obj)
        {
            // On the worker thread, the call is re-posted with Invoke, which blocks until the UI
            // thread has run it. The worker therefore never touches the controls directly.
            if (this.InvokeRequired)
            {
                if (objProgress == null)
                    objProgress             = new cDbMgrLoader.ObjectDelegate(SetProgress);

                this.Invoke(objProgress, new object[] { obj });
                return;
            }
            string buf                      = obj.ToString();
            // The parsers call SetProgress(0) after filling m_fileInfo, so the bar and counts
            // match the file that is starting.
            if (buf == "0")
            {
                tbRecordDone.Text           = "0";
                progressBar1.Maximum        = m_fileInfo.nRecords;
                progressBar1.Minimum        = 1;
                progressBar1.Value          = 1;
                progressBar1.Step           = 1;
                progressBar1.Update();

                // FindString matches the start of an item, ignoring case. For example, the OWN
                // parser sets Filename to the prefix plus "own", which finds "TXOWN.DBF". When
                // nothing matches, SelectedIndex becomes -1 and no checkbox is highlighted.
                cb_FileProcessing.SelectedIndex = cb_FileProcessing.FindString(m_fileInfo.Filename);
                if (cb_FileProcessing.SelectedIndex >= 0)
                {
                    // The OWN parser stores "OWN", while the DBF parser stores the lower-case code
                    // it received. Converting to upper case lets both match these cases.
                    switch (m_fileInfo.Type.ToUpper())
                    {
                        case "OWN":
                            chkB_OWN.BackColor = Color.LightBlue;
                            break;
                        case "PHD":
                            chkB_PHD.BackColor = Color.LightBlue;
                            break;
                        case "PGT":
                            chkB_PGT.BackColor = Color.LightBlue;
                            break;
                        case "PGE":
                            chkB_PGE.BackColor = Color.LightBlue;
                            break;
                        case "PSQ":
                            chkB_PSQ.BackColor = Color.LightBlue;
                            break;
                        case "PTC":
                            chkB_PTC.BackColor = Color.LightBlue;
                            break;
                    }
                }

                tbRecords.Text              = m_fileInfo.nRecords.ToString();
                tbField.Text                = m_fileInfo.nFields.ToString();
            }
            else
            {
                // Each call moves the bar one step, and PerformStep stops at Maximum. The bar
                // starts at 1 for a 3-record file, so the calls for records 1 and 2 bring it to 3
                // and the call for record 3 leaves it there. The box shows the count passed in.
                progressBar1.PerformStep();
                tbRecordDone.Text           = buf;
                tbRecordDone.Update();
                progressBar1.Update();
            }
        }

        /// <summary>
        /// Worker-thread body: it stamps a creation date, fixes the thread culture, and runs each
        /// ticked parser in the order OWN, PHD, PGT, PGE, PSQ, PTC. A stop request prevents every
        /// later parser from starting.
        /// </summary>
        private void LoadTobinOwnershipData()
        {
            DateTime dTime                  = DateTime.Now;
            // Builds a yyyymmdd string with zero-padded month and day. For example, a year 2000
            // third month, seventh day gives "20000307".
            m_sDateCreate                   = dTime.Year.ToString() + dTime.Month.ToString().PadLeft(2, '0') + dTime.Day.ToString().PadLeft(2, '0');
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US", false); // SQL numbers with a decimal point

            m_cEgLog.LogMsg(" Begin Loading at " + dTime.ToLongTimeString(), 0);
            bool bResult                    = false;

            // OWN goes through the shape reader, with the file name built from the prefix plus
            // "own". The other types go through the DBF reader, which adds the prefix and ".DBF"
            // itself.
            if ((m_bOWN == true) && (m_bCancel == false))
                bResult                    |= ParseTobinSHP(m_strFilenamePrefix + "own");      //  This always loads LEH and LEL
            if ((m_bPHD == true) && (m_bCancel == false))
                bResult                    |= ParseTobinLeaseDBF("phd");                       //  This always loads LEH
            if ((m_bPGT == true) && (m_bCancel == false))
                bResult                    |= ParseTobinLeaseDBF("pgt");                       //  This always loads LEH
            if ((m_bPGE == true) && (m_bCancel == false))
                bResult                    |= ParseTobinLeaseDBF("pge");                       //  This always loads LEH
            if ((m_bPSQ == true) && (m_bCancel == false))
                bResult                    |= ParseTobinLeaseDBF("psq");                       //  This always loads LEH
            if ((m_bPTC == true) && (m_bCancel == false))
                bResult                    |= ParseTobinLeaseDBF("ptc");                       //  This always loads LEH

            dTime                           = DateTime.Now;
            m_cEgLog.LogMsg(" Auto complete at " + dTime.ToLongTimeString(), 0);
        }
        /// <summary>
        /// Reads every shape of the OWN shape file. For each shape, it passes every attribute to
        /// Add_LEH_Information, then writes the LEH row and the polygon's vertices to LEL. Shapes
        /// whose LCN begins with "00000" are skipped. It returns false when the file cannot be
        /// opened or an attribute has an unknown type.
        /// </summary>
        private bool ParseTobinSHP(string shpFileName)
        {
            string LeaseShpFile             = m_CurrDataFolder + "\\" + shpFileName;

            // The counts are zeroed before the open attempt, so a failed open leaves m_fileInfo
            // reporting no records.
            m_fileInfo.nRecords             =
            m_fileInfo.nFields              = 0;

            // Clears the stop flag at the start of this file, then checks it before each shape and
            // each attribute.
            m_bCancel                       = false;
            // The wait cursor belongs to a UI control, so it is set through Invoke from the worker
            // thread. Every exit path below clears it again the same way.
            Invoke((MethodInvoker)delegate { buLoad.UseWaitCursor = true; });  // on the dialog's thread
            bool bResult                    = true;

            m_cEgLog.LogMsg("LoadTobinLeaseShape-" + LeaseShpFile, 0);

            string outStr;
            // On failure the library returns null and puts its message in outStr. That message is
            // logged and shown.
            IO.ShapeFile shaFile            = EgShapeLib.IO.ShapeFile.Open(LeaseShpFile, IO.AccessModes.Default, out outStr);

            if (shaFile == null)
            {
                m_cEgLog.LogMsg("LoadTobinLeaseShape-Error-" + outStr, 0);
                MessageBox.Show(outStr);
                bResult                     = false;
            }
            else
            {
                // Table parameters are initialized once per file, before any record is read.
                InitLeaseTableParams();

                // All shapes are read into memory first. The list count then serves as the record
                // count and bounds the loop.
                List<IO.Shape> lstShape     = new List<IO.Shape>(shaFile.GetAllShapes());

                int nFields                 = shaFile.Attributes.Length;
                int nRecords                = lstShape.Count;

                m_fileInfo.nRecords         = nRecords;
                m_fileInfo.nFields          = nFields;
                m_fileInfo.Filename         = shpFileName;
                m_fileInfo.Type             = "OWN";

                // This SetProgress(0) call runs on the worker and reaches the form through Invoke,
                // after m_fileInfo is filled so the bar uses this file's record count.
                SetProgress(0);
                // Allocates a 20-byte ANSI buffer and frees it at once. The only lasting effect is
                // the OutOfMemoryException when the allocation returns null.
                IntPtr pBuffer              = System.IntPtr.Zero;
                pBuffer                     = Marshal.StringToHGlobalAnsi(new String('\0', 20));
                if (pBuffer == System.IntPtr.Zero)
                    throw new System.OutOfMemoryException();
                Marshal.FreeHGlobal(pBuffer);   // pBuffer takes shapelib's own buffers below


                // A file with no attribute fields, or no shapes, is reported and closed, and the
                // wait cursor is cleared before returning false.
                if (nFields < 1)
                {
                    MessageBox.Show("There is not any field information");
                    shaFile.Dispose();
                    Invoke((MethodInvoker)delegate { buLoad.UseWaitCursor = false; });
                    return false;
                }

                if (nRecords < 1)
                {
                    MessageBox.Show("There is not any data record");
                    shaFile.Dispose();
                    Invoke((MethodInvoker)delegate { buLoad.UseWaitCursor = false; });
                    return false;
                }
                // Shape k is paired with DBF row k, because the attribute reads below use k as the
                // record index.
                for (int k = 0; k < lstShape.Count && m_bCancel == false; k++)
                {
                     IO.Shape currShape         = lstShape[k];
                    bool bOwn                   = true;
     
                    // Leaves the attribute loop early once the LCN marks the shape to be skipped
                    // or a stop is requested. Attributes after LCN are then not read for that
                    // shape.
                    for (int i = 0; i < shaFile.Attributes.Length && m_bCancel == false && bOwn != false; i++)
                    {
                        IO.AttributeDefinition attribute = shaFile.Attributes[i];
                        currShape.GetAttribute(attribute);


                        string attStr               = "";
                        double attDouble            = 0;
                        int attInt                  = 0;

                        switch (attribute.Type)
                        {
                            case IO.AttributeTypes.String:
                                // Reads the string at row k, column i as a native pointer and
                                // copies it into a managed string. A zero pointer or a null result
                                // leaves an empty string.
                                pBuffer             = EgShapeLib.IO.DBFReadStringAttribute(shaFile.DbfHandle, k, i);
                                if (pBuffer != System.IntPtr.Zero)
                                    if ((attStr = Marshal.PtrToStringAnsi(pBuffer)) == null)
                                        attStr      = "";
                                Add_LEH_Information(attribute.Type, attribute.Name, attStr);

                                // A shape is kept unless its LCN is at least 5 characters and
                                // begins with "00000". For example, "0000012345" is skipped,
                                // "0012" is kept, and "4212345" is kept. The LCN has already been
                                // passed to Add_LEH_Information above.
                                if (attribute.Name == "LCN")
                                    bOwn        = (attStr.Length < 5 || attStr.Substring(0, 5) != "00000");

                                break;

                            case IO.AttributeTypes.Integer:
                                attInt              = EgShapeLib.IO.DBFReadIntegerAttribute(shaFile.DbfHandle, k, i);
                                Add_LEH_Information(attribute.Type, attribute.Name, attInt);
                                break;

                            case IO.AttributeTypes.Double:
                                attDouble           = EgShapeLib.IO.DBFReadDoubleAttribute(shaFile.DbfHandle, k, i);
                                Add_LEH_Information(attribute.Type, attribute.Name, attDouble);
                                break;

                            // An unexpected attribute type shows a message and marks the file
                            // result false, but the shape is still processed and can still be
                            // loaded.
                            default:
                                bResult             = false;
                                MessageBox.Show("Unknown type");
                                break;
                        }
                    }
                    // Writes the header row first. Load_LEL then reads m_CurrRefnumLEH, which the
                    // LCN handling in Add_LEH_Information passes to ConfigRefnum, and code 11
                    // makes it write to the LEL table.
                    if (bOwn == true )
                    {
                        Load_LEH_Information();

                        Load_LEL(11, currShape);
                    }
                    // The progress count moves for every shape, including skipped ones, so the
                    // displayed count reaches the shape total.
                    SetProgress(k+1);
                }
                shaFile.Dispose();
            }
            Invoke((MethodInvoker)delegate { buLoad.UseWaitCursor = false; });
            return bResult;
        }
 
        /// <summary>
        /// Loads one of the five DBF-only types. It reads each record field by field into m_InfoLEH
        /// and then runs the Load_* method for that type, which writes one LEH row per record. It
        /// returns true after a full pass and false for a missing file, an empty file or an
        /// exception.
        /// </summary>
        private bool ParseTobinLeaseDBF(string Ltype)
        {
            // The path is folder, backslash, prefix, lower-case code and ".DBF". For example,
            // folder C:\D with prefix "TX" and code "phd" gives C:\D\TXphd.DBF.
            string LeaseOwnershipFile       = m_CurrDataFolder + "\\" + m_strFilenamePrefix + Ltype + ".DBF";

            // A missing file is skipped quietly with false, so ticking a type without its file
            // does not stop the later types.
            bool bExist                     = m_Utility.IsFileExisted(LeaseOwnershipFile);
            if (bExist == false)
                return false;            
            
            int nFields                     = 0;
            int nRecords                    = 0;
            bool bLoaded                    = false;

            m_cEgLog.LogMsg("LoadTobinLeaseOwnershipDBF-" + LeaseOwnershipFile, 0);

            try
            {
                // Opens the DBF read-only in binary mode, then reads the record and field counts
                // from its header.
                uint DBFIn                  = EgShapeLib.IO.DBFOpen(LeaseOwnershipFile, "rb");
                nRecords                    = EgShapeLib.IO.DBFGetRecordCount(DBFIn);
                nFields                     = EgShapeLib.IO.DBFGetFieldCount(DBFIn);

                // A file with no records is reported, closed and skipped.
                if (nRecords                < 1)
                {
                    MessageBox.Show("No Header Records found");
                    EgShapeLib.IO.CloseDBF(DBFIn);
                    return false;
                }
                else
                {
                    InitLeaseTableParams();
                    m_fileInfo.nRecords     = nRecords;
                    m_fileInfo.nFields      = nFields;
                    m_fileInfo.Filename     = m_strFilenamePrefix + Ltype + ".DBF";
                    // Stores the lower-case code as given, and SetProgress converts it to upper
                    // case before choosing the checkbox to highlight.
                    m_fileInfo.Type         = Ltype;

                    IntPtr pBuffer          = System.IntPtr.Zero;
                    pBuffer                 = Marshal.StringToHGlobalAnsi(new String('\0', 20));
                    if (pBuffer == System.IntPtr.Zero)
                        throw new System.OutOfMemoryException();
                    Marshal.FreeHGlobal(pBuffer);   // pBuffer takes shapelib's own buffers below

                    int nWidth              = 0;
                    int nDecimals           = 0;

                    SetProgress(0);
                    // Checks the stop flag between records only, so a stop request takes effect
                    // after the current record has been written.
                    for (int iRecord = 0; iRecord < nRecords && m_bCancel == false; iRecord++)
                    {
                        for (int iField = 0; iField < nFields; iField++)
                        {
                            // Reads the field's name and type for this column. Width and decimals
                            // come back through the ref arguments but are not used afterwards.
                            IO.AttributeDefinition fInfo    = EgShapeLib.IO.DBFGetFieldAttribute(DBFIn, iField, ref nWidth, ref nDecimals);
                            string attStr                   = "";
                            int attInt                      = 0;
                            double attDouble                = 0;
                            string nameStr                  = fInfo.Name;

                            switch (fInfo.Type)
                            {

                                // Each of the five checks passes the value on only for its own
                                // code. Since Ltype is one of the five, every field is passed to
                                // Add_LEH_Information exactly once.
                                case IO.AttributeTypes.String:
                                    pBuffer                 = EgShapeLib.IO.DBFReadStringAttribute(DBFIn, iRecord, iField);
                                    if (pBuffer             != System.IntPtr.Zero)
                                        if ((attStr         = Marshal.PtrToStringAnsi(pBuffer)) == null)
                                            attStr          = "";
                                    if (Ltype.ToUpper() == "PHD")
                                        Add_LEH_Information(fInfo.Type, nameStr, attStr);
                                    if (Ltype.ToUpper() == "PGT")
                                        Add_LEH_Information(fInfo.Type, nameStr, attStr);
                                    if (Ltype.ToUpper() == "PGE")
                                        Add_LEH_Information(fInfo.Type, nameStr, attStr);
                                    if (Ltype.ToUpper() == "PSQ")
                                        Add_LEH_Information(fInfo.Type, nameStr, attStr);
                                    if (Ltype.ToUpper() == "PTC")
                                        Add_LEH_Information(fInfo.Type, nameStr, attStr);
                                    break;

                                case IO.AttributeTypes.Double:
                                    attDouble               = EgShapeLib.IO.DBFReadDoubleAttribute(DBFIn, iRecord, iField);
                                    if (Ltype.ToUpper() == "PHD")
                                        Add_LEH_Information(fInfo.Type, nameStr, attDouble);
                                    if (Ltype.ToUpper() == "PGT")
                                        Add_LEH_Information(fInfo.Type, nameStr, attDouble);
                                    if (Ltype.ToUpper() == "PGE")
                                        Add_LEH_Information(fInfo.Type, nameStr, attDouble);
                                    if (Ltype.ToUpper() == "PSQ")
                                        Add_LEH_Information(fInfo.Type, nameStr, attDouble);
                                    if (Ltype.ToUpper() == "PTC")
                                        Add_LEH_Information(fInfo.Type, nameStr, attDouble);
                                    break;

                                case IO.AttributeTypes.Integer:
                                    attInt                  = EgShapeLib.IO.DBFReadIntegerAttribute(DBFIn, iRecord, iField);
                                    if (Ltype.ToUpper() == "PHD")
                                        Add_LEH_Information(fInfo.Type, nameStr, attInt);
                                    if (Ltype.ToUpper() == "PGT")
                                        Add_LEH_Information(fInfo.Type, nameStr, attInt);
                                    if (Ltype.ToUpper() == "PGE")
                                        Add_LEH_Information(fInfo.Type, nameStr, attInt);
                                    if (Ltype.ToUpper() == "PSQ")
                                        Add_LEH_Information(fInfo.Type, nameStr, attInt);
                                    if (Ltype.ToUpper() == "PTC")
                                        Add_LEH_Information(fInfo.Type, nameStr, attInt);
                                    break;
                                // An invalid field type shows a message for that field and moves
                                // on to the next field. Types not listed are skipped silently.
                                case IO.AttributeTypes.Invalid:
                                    MessageBox.Show("Unknown Value in Lease", "Data Source");
                                    continue;
                                default:
                                    continue;
                            }
                        }

                        // After all the fields of a record are in m_InfoLEH, the writer for this
                        // type turns them into an update or an insert.
                        if (Ltype.ToUpper() == "PHD")
                            Load_PHD();
                        if (Ltype.ToUpper() == "PGT")
                            Load_PGT();
                        if (Ltype.ToUpper() == "PGE")
                            Load_PGE();
                        if (Ltype.ToUpper() == "PSQ")
                            Load_PSQ();
                        if (Ltype.ToUpper() == "PTC")
                            Load_PTC();

                        SetProgress(iRecord+1);

                    }

                    // The handle is closed only on the normal path. The catch below logs the path,
                    // shows the message and returns false.
                    EgShapeLib.IO.CloseDBF(DBFIn);
                    bLoaded                 = true;
                }
            }
            catch (System.Exception ex)
            {
                m_cEgLog.LogMsg("ERROR - LoadTobinLeaseOwnershipDBF-" + LeaseOwnershipFile, 0);
                bLoaded                     = false;
                MessageBox.Show(ex.Message, "Error");
            }
            return bLoaded;
        }

        /// <summary>
        /// Copies one named attribute value into m_InfoLEH. Text is stored as is, and numbers are
        /// parsed according to the attribute type. Names not listed in the switch are ignored.
        /// </summary>
        private void Add_LEH_Information(IO.AttributeTypes iType, string Name, object Value)
        {
            // Single quotes are removed, because the Load_* methods put these values inside quoted
            // SQL text. For example, "O'NEIL" becomes "ONEIL".
            string buf                      = Value.ToString();
            if(buf.Contains("'") == true)
                buf                             = buf.Replace("'", "");

            double  dNum                    = 0.0;
            int iNum                        = 0;

            // Only Double and Integer attributes are parsed, and a parse failure leaves 0. A
            // numeric member whose attribute arrives as text is therefore stored as 0.
            if (iType == IO.AttributeTypes.Double)
            {
                double.TryParse(buf,out dNum);
            }
            else if (iType == IO.AttributeTypes.Integer)
            {
                int.TryParse(buf, out iNum);
            }

            switch (Name)
            {
                // Both LCN and PCN give the lease number and the area code. For example,
                // "4212345678" gives LCN "12345678" (from position 2 on) and AREACODE "42123" (the
                // first five characters). A value shorter than two characters gives an empty LCN.
                case "LCN":
                case "PCN":
                    {
                        m_InfoLEH.LCN               = buf.Substring(Math.Min(2, buf.Length));  // a short number: what it has
                        m_InfoLEH.AREACODE          = buf.Substring(0, Math.Min(5, buf.Length));

                        // Passes the trimmed lease number and code 11 to ConfigRefnum. Code 11 is
                        // also the value Load_LEL takes for the LEH and LEL pair.
                        ConfigRefnum(m_InfoLEH.LCN, 11);
                    break;
                   }
                case "AGENCY_ID": m_InfoLEH.AGENCY_ID       = buf;                                  break;
                case "APPRAISAL_": m_InfoLEH.APPRAISAL_     = buf;                                  break;
                case "REVISION_T": m_InfoLEH.REVISION_T     = buf;                                  break;
                case "TERM_UNIT": m_InfoLEH.TERM_UNIT       = buf;                                  break;
                case "LSE_TYPE": m_InfoLEH.LSE_TYPE         = buf;                                  break;
                // The grantee name sets both the operator name and the operator code from InitOPR.
                // The name is cut to its first 30 characters; for example, a 40-character name
                // keeps characters 1 to 30.
                case "GRANTEE_NA":
                case "GRANTEE":
                    {
                        m_InfoLEH.OPC               = InitOPR(buf);
                        m_InfoLEH.OPN               = buf;
                        if (buf.Length > 30)
                            m_InfoLEH.OPN           = buf.Substring(0, 30);
                        break;
                    }
                // AREA and PERIMETER are also accepted as names, so shape attributes with those
                // names fill the deed and calculated acreage.
                case "DEED_ACRES":
                case "AREA":
                    m_InfoLEH.DEED_ACRES                    = dNum;                                 break;
                case "CALC_ACRES":
                case "PERIMETER":
                    m_InfoLEH.CALC_ACRES                    = dNum;                                 break;
                case "SW_LAT_LSE": m_InfoLEH.SW_LAT_LSE     = dNum;                                 break;
                case "SW_LONG_LS": m_InfoLEH.SW_LONG_LS     = dNum;                                 break;
                case "NE_LAT_LSE": m_InfoLEH.NE_LAT_LSE     = dNum;                                 break;
                case "NE_LONG_LS": m_InfoLEH.NE_LONG_LS     = dNum;                                 break;
                case "BONUS_AMT": m_InfoLEH.BONUS_AMT       = dNum;                                 break;
                case "RENT_AMT": m_InfoLEH.RENT_AMT         = dNum;                                 break;
                case "ROY_PERCEN": m_InfoLEH.ROY_PERCEN     = dNum;                                 break;
                case "AGENCY_TYP": m_InfoLEH.AGENCY_TYP     = iNum;                                 break;
                case "ATTRIBUTE_": m_InfoLEH.ATTRIBUTE_     = iNum;                                 break;
                case "REVISION_D": m_InfoLEH.REVISION_D     = iNum;                                 break;
                case "NUM_TRACTS": m_InfoLEH.NUM_TRACTS     = iNum;                                 break;
                case "EFF_DATE": m_InfoLEH.EFF_DATE         = iNum;                                 break;
                case "EXPR_DATE": m_InfoLEH.EXPR_DATE       = iNum;                                 break;
                case "INSTR_DATE": m_InfoLEH.INSTR_DATE     = iNum;                                 break;
                case "CAPTURE_DA": m_InfoLEH.CAPTURE_DA     = iNum;                                 break;
                // Values above 99 are capped, so 120 is stored as 99, while 0 to 99 pass
                // unchanged.
                case "TERM__DATE":
                    {
                        if (iNum > 99)
                            iNum = 99;
                        m_InfoLEH.TERM_DATE = iNum;                                                      break;
                    }
            }
        }
        /// <summary>
        /// Writes the OWN header for the current lease. If the lease is flagged as existing, it
        /// updates area code and acreages by refnum; otherwise it inserts a new LEH row and records
        /// the lease number to refnum mapping.
        /// </summary>
        private void Load_LEH_Information()
        {
            // Writes nothing while there is no current lease number.
            if (m_CurrLENUM             == null)
                return;
            // The trailing space in the table name keeps it separate from the SQL text that
            // follows.
            string tableName                = m_LeaseDataset + "_LEH ";

            string insertValues             = "";
            try
            {
                // m_bExistedLENUM chooses between update and insert for the current lease. It is
                // not set in this class.
                if (m_bExistedLENUM         == true)
                {
                    insertValues            = "update " + tableName;
                    insertValues           += " set AREACODE = ";
                    // Across these methods, AddField takes 4 with text, 3 with acreages, 1 with
                    // integer codes and 5 with the date members, and its result goes straight into
                    // the SQL.
                    insertValues           += AddField(m_InfoLEH.AREACODE, 4) + ",";

                    insertValues           += " ACR = ";
                    insertValues           += AddField(m_InfoLEH.CALC_ACRES, 3) + ",";

                    insertValues           += " INITA = ";
                    insertValues           += AddField(m_InfoLEH.DEED_ACRES, 3) + ",";

                    // Every update also sets the same fixed flag and mineral columns, so any
                    // loader pass leaves them set.
                    insertValues           += " ORD4 = 'N', LEFLAG = 4, INT= 'Y', PLOTFLG = 'Y', MINER =  'Oil&Gas' ";

                    insertValues           += " where refnum = ";
                    insertValues            = insertValues + m_CurrRefnumLEH;

                    m_dbOracle.DoExecuteNonQuery(insertValues);

                }
                else
                {
                    insertValues            = "insert into " + tableName;
                    insertValues           += " (REFNUM, AREACODE, LBNUM, LENUM, ACR, INITA, PLOTFLG, STAT, MINER) ";
                    insertValues           += " values (";
                    insertValues            = insertValues + m_CurrRefnumLEH + ",";
                    insertValues           += AddField(m_InfoLEH.AREACODE, 4) + ",";
                    // A new row gets LBNUM 1, the lease number as LENUM, PLOTFLG "Y" and a blank
                    // STAT.
                    insertValues           += AddField(1, 1) + ",";
                    insertValues           += AddField(m_InfoLEH.LCN, 4) + ",";
                    insertValues           += AddField(m_InfoLEH.CALC_ACRES, 3) + ",";
                    insertValues           += AddField(m_InfoLEH.DEED_ACRES, 3) + ",";
                    insertValues           += AddField("Y", 4) + ",";
                    insertValues           += AddField(" ", 4) + ",";
                    insertValues           += AddField("Oil&Gas", 4);
                    insertValues           += ")";

                    m_dbOracle.InsertRecordToTable(insertValues);
                    // The first insert for a lease number records its refnum. A repeated insert
                    // for the same lease keeps the refnum already recorded.
                    if (m_LEHrefnumDict.ContainsKey(m_CurrLENUM) == false)
                        m_LEHrefnumDict.Add(m_CurrLENUM, m_CurrRefnumLEH);
                }
            }
            catch (System.Exception ex)
            {
                // A failed statement is logged with its SQL text and shown, but not rethrown, so
                // loading goes on with the next record.
                m_cEgLogSQL.LogMsg("Load_LEH_Information-" + ex.ToString(), 0);
                m_cEgLogSQL.LogMsg("Load_LEH_Information-" + insertValues, 0);
                MessageBox.Show("Load_LEH_Information-" + ex.ToString());
            }

        }

        /// <summary>
        /// Writes the operator name and code for the current lease, updating the existing LEH row
        /// by refnum or inserting a new row with area code and LBNUM 1.
        /// </summary>
        private void Load_PGE()
        {
            if (m_CurrLENUM             == null)
                return;
            string tableName                = m_LeaseDataset + "_LEH ";

            string insertValues             = "";
            try
            {
                if (m_bExistedLENUM         == true)
                {
                    insertValues            = "update " + tableName;
                    insertValues           += " set OPN = ";
                    insertValues           += AddField(m_InfoLEH.OPN, 4) + ",";

                    insertValues           += " OPC = ";
                    insertValues           += AddField(m_InfoLEH.OPC, 1) + ",";

                    insertValues           += " ORD4 = 'N', LEFLAG = 4, INT= 'Y', PLOTFLG = 'Y', MINER =  'Oil&Gas' ";

                    insertValues           += " where refnum = ";
                    insertValues            = insertValues + m_CurrRefnumLEH;

                    m_dbOracle.DoExecuteNonQuery(insertValues);

                }
                else
                {
                    insertValues            = "insert into " + tableName;
                    insertValues           += " (REFNUM, AREACODE, LBNUM, OPN, OPC, PLOTFLG, STAT, MINER) ";
                    insertValues           += " values (";
                    insertValues            = insertValues + m_CurrRefnumLEH + ",";
                    insertValues           += AddField(m_InfoLEH.AREACODE, 4) + ",";
                    insertValues           += AddField(1, 1) + ",";
                    insertValues           += AddField(m_InfoLEH.OPN, 4) + ",";
                    insertValues           += AddField(m_InfoLEH.OPC, 1) + ",";
                    insertValues           += AddField("Y", 4) + ",";
                    insertValues           += AddField(" ", 4) + ",";
                    insertValues           += AddField("Oil & Gas", 4);
                    insertValues           += " ) ";

                    m_dbOracle.InsertRecordToTable(insertValues);
                    if (m_LEHrefnumDict.ContainsKey(m_CurrLENUM) == false)
                        m_LEHrefnumDict.Add(m_CurrLENUM, m_CurrRefnumLEH);
                }
            }
            catch (System.Exception ex)
            {
                m_cEgLogSQL.LogMsg("Load_PGE_Information-" + ex.ToString(), 0);
                m_cEgLogSQL.LogMsg("Load_PGE_Information-" + insertValues, 0);
                MessageBox.Show("Load_PGE_Information-" + ex.ToString());
            }
        }

        /// <summary>
        /// Writes the revision date for the current lease as REVDATE, by update or by a new row
        /// carrying the area code.
        /// </summary>
        private void Load_PSQ()
        {
            if (m_CurrLENUM             == null)
                return;
            string tableName                = m_LeaseDataset + "_LEH ";

            string insertValues             = "";
            try
            {
                if (m_bExistedLENUM         == true)
                {
                    insertValues            = "update " + tableName;
                    insertValues           += " set REVDATE = ";
                    insertValues           += AddField(m_InfoLEH.REVISION_D, 5) + ",";

                    insertValues           += " ORD4 = 'N', LEFLAG = 4, INT= 'Y', PLOTFLG = 'Y', MINER =  'Oil&Gas' ";

                    insertValues           += " where refnum = ";
                    insertValues            = insertValues + m_CurrRefnumLEH;

                    m_dbOracle.DoExecuteNonQuery(insertValues);

                }
                else
                {
                    insertValues            = "insert into " + tableName;
                    insertValues           += " (REFNUM, AREACODE, REVDATE, LBNUM, PLOTFLG, STAT, MINER) ";
                    insertValues           += " values (";
                    insertValues            = insertValues + m_CurrRefnumLEH + ",";
                    insertValues           += AddField(m_InfoLEH.AREACODE, 4) + ",";
                    insertValues           += AddField(m_InfoLEH.REVISION_D, 5) + ",";
                    insertValues           += AddField(1, 1) + ",";
                    insertValues           += AddField("Y", 4) + ",";
                    insertValues           += AddField(" ", 4) + ",";
                    insertValues           += AddField("Oil & Gas", 4);
                    insertValues           += " ) ";

                    m_dbOracle.InsertRecordToTable(insertValues);
                    if (m_LEHrefnumDict.ContainsKey(m_CurrLENUM) == false)
                        m_LEHrefnumDict.Add(m_CurrLENUM, m_CurrRefnumLEH);
                }
            }
            catch (System.Exception ex)
            {
                // The log and message text reuse the PGE label.
                m_cEgLogSQL.LogMsg("Load_PGE_Information-" + ex.ToString(), 0);
                m_cEgLogSQL.LogMsg("Load_PGE_Information-" + insertValues, 0);
                MessageBox.Show("Load_PGE_Information-" + ex.ToString());
            }
        }
        /// <summary>
        /// Writes the calculated acreage for the current lease. A new row also gets the lease
        /// number as LENUM.
        /// </summary>
        private void Load_PTC()
        {
            if (m_CurrLENUM             == null)
                return;
            string tableName                = m_LeaseDataset + "_LEH ";

            string insertValues             = "";
            try
            {
                if (m_bExistedLENUM         == true)
                {
                    insertValues            = "update " + tableName;
                    insertValues           += " set ACR = ";
                    insertValues           += AddField(m_InfoLEH.CALC_ACRES, 3) + ",";

                    insertValues           += " ORD4 = 'N', LEFLAG = 4, INT= 'Y', PLOTFLG = 'Y', MINER =  'Oil&Gas' ";

                    insertValues           += " where refnum = ";
                    insertValues            = insertValues + m_CurrRefnumLEH;

                    m_dbOracle.DoExecuteNonQuery(insertValues);

                }
                else
                {
                    insertValues            = "insert into " + tableName;
                    insertValues           += " (REFNUM, AREACODE, LBNUM, LENUM, ACR, PLOTFLG, STAT, MINER) ";
                    insertValues           += " values (";
                    insertValues            = insertValues + m_CurrRefnumLEH + ",";
                    insertValues           += AddField(m_InfoLEH.AREACODE, 4) + ",";
                    insertValues           += AddField(1, 1) + ",";
                    insertValues           += AddField(m_InfoLEH.LCN, 4) + ",";
                    insertValues           += AddField(m_InfoLEH.CALC_ACRES, 3) + ",";
                    insertValues           += AddField("Y", 4) + ",";
                    insertValues           += AddField(" ", 4) + ",";
                    insertValues           += AddField("Oil & Gas", 4);
                    insertValues           += ")";

                    m_dbOracle.InsertRecordToTable(insertValues);
                    if (m_LEHrefnumDict.ContainsKey(m_CurrLENUM) == false)
                        m_LEHrefnumDict.Add(m_CurrLENUM, m_CurrRefnumLEH);
                }
            }
            catch (System.Exception ex)
            {
                m_cEgLogSQL.LogMsg("Load_PTC_Information-" + ex.ToString(), 0);
                m_cEgLogSQL.LogMsg("Load_PTC_Information-" + insertValues, 0);
                MessageBox.Show("Load_PTC_Information-" + ex.ToString());
            }

        }

        /// <summary>
        /// Writes the fullest header: area code, both acreages, revision date and capture date, the
        /// capture date going to EFDATE. A new row also gets LENUM and LBNUM 1.
        /// </summary>
        private void Load_PHD()
        {
            if (m_CurrLENUM             == null)
                return;
            string tableName                = m_LeaseDataset + "_LEH ";

            string insertValues             = "";
            try
            {
                if (m_bExistedLENUM         == true)
                {
                    insertValues            = "update " + tableName;
                    insertValues           += " set AREACODE = ";
                    insertValues           += AddField(m_InfoLEH.AREACODE, 4) + ",";

                    insertValues           += " ACR = ";
                    insertValues           += AddField(m_InfoLEH.CALC_ACRES, 3) + ",";

                    insertValues           += " INITA = ";
                    insertValues           += AddField(m_InfoLEH.DEED_ACRES, 3) + ",";

                    insertValues           += " REVDATE = ";
                    insertValues           += AddField(m_InfoLEH.REVISION_D, 5) + ",";

                    insertValues           += " EFDATE = ";
                    insertValues           += AddField(m_InfoLEH.CAPTURE_DA, 5) + ",";

                    insertValues           += " ORD4 = 'N', LEFLAG = 4, INT= 'Y', PLOTFLG = 'Y', MINER =  'Oil&Gas' ";

                    insertValues           += " where refnum = ";
                    insertValues            = insertValues + m_CurrRefnumLEH;

                    m_dbOracle.DoExecuteNonQuery(insertValues);

                }
                else
                {
                    insertValues            = "insert into " + tableName;
                    insertValues           += " (REFNUM, AREACODE, LBNUM, LENUM, REVDATE, EFDATE, ACR, INITA, PLOTFLG, STAT, MINER) ";
                    insertValues           += " values (";
                    insertValues            = insertValues + m_CurrRefnumLEH + ",";
                    insertValues           += AddField(m_InfoLEH.AREACODE, 4) + ",";
                    insertValues           += AddField(1, 1) + ",";
                    insertValues           += AddField(m_InfoLEH.LCN, 4) + ",";
                    insertValues           += AddField(m_InfoLEH.REVISION_D, 5) + ",";
                    insertValues           += AddField(m_InfoLEH.CAPTURE_DA, 5) + ",";
                    insertValues           += AddField(m_InfoLEH.CALC_ACRES, 3) + ",";
                    insertValues           += AddField(m_InfoLEH.DEED_ACRES, 3) + ",";
                    insertValues           += AddField("Y", 4) + ",";
                    insertValues           += AddField(" ", 4) + ",";
                    insertValues           += AddField("Oil & Gas", 4);
                    insertValues           += ")";

                    m_dbOracle.InsertRecordToTable(insertValues);
                    if (m_LEHrefnumDict.ContainsKey(m_CurrLENUM) == false)
                        m_LEHrefnumDict.Add(m_CurrLENUM, m_CurrRefnumLEH);
                }
            }
            catch (System.Exception ex)
            {
                m_cEgLogSQL.LogMsg("Load_LEH_Information-" + ex.ToString(), 0);
                m_cEgLogSQL.LogMsg("Load_LEH_Information-" + insertValues, 0);
                MessageBox.Show("Load_LEH_Information-" + ex.ToString());
            }

        }

        /// <summary>
        /// Writes the same operator name and code columns as Load_PGE, with the same
        /// update-or-insert choice.
        /// </summary>
        private void Load_PGT()
        {
            if (m_CurrLENUM             == null)
                return;
            string tableName                = m_LeaseDataset + "_LEH ";

            string insertValues             = "";
            try
            {
                if (m_bExistedLENUM         == true)
                {
                    insertValues            = "update " + tableName;
                    insertValues           += " set OPN = ";
                    insertValues           += AddField(m_InfoLEH.OPN, 4) + ",";

                    insertValues           += " OPC = ";
                    insertValues           += AddField(m_InfoLEH.OPC, 1) + ",";

                    insertValues           += " ORD4 = 'N', LEFLAG = 4, INT= 'Y', PLOTFLG = 'Y', MINER =  'Oil&Gas' ";

                    insertValues           += " where refnum = ";
                    insertValues            = insertValues + m_CurrRefnumLEH;

                    m_dbOracle.DoExecuteNonQuery(insertValues);

                }
                else
                {
                    insertValues            = "insert into " + tableName;
                    insertValues           += " (REFNUM, AREACODE, LBNUM, OPN, OPC, PLOTFLG, STAT, MINER) ";
                    insertValues           += " values (";
                    insertValues            = insertValues + m_CurrRefnumLEH + ",";
                    insertValues           += AddField(m_InfoLEH.AREACODE, 4) + ",";
                    insertValues           += AddField(1, 1) + ",";
                    insertValues           += AddField(m_InfoLEH.OPN, 4) + ",";
                    insertValues           += AddField(m_InfoLEH.OPC, 1) + ",";
                    insertValues           += AddField("Y", 4) + ",";
                    insertValues           += AddField(" ", 4) + ",";
                    insertValues           += AddField("Oil & Gas", 4);
                    insertValues           += " ) ";

                    m_dbOracle.InsertRecordToTable(insertValues);
                    if (m_LEHrefnumDict.ContainsKey(m_CurrLENUM) == false)
                        m_LEHrefnumDict.Add(m_CurrLENUM, m_CurrRefnumLEH);
                }
            }
            catch (System.Exception ex)
            {
                m_cEgLogSQL.LogMsg("Load_LEH_Information-" + ex.ToString(), 0);
                m_cEgLogSQL.LogMsg("Load_LEH_Information-" + insertValues, 0);
                MessageBox.Show("Load_LEH_Information-" + ex.ToString());
            }
        }


        /// <summary>
        /// Copies the LEH row found for the current lease number into a new row. The copy gets the
        /// next refnum, and its LENUM has iNew appended. Its values are also loaded into m_InfoLEH,
        /// and Load_LEH_Information then runs on that record.
        /// </summary>
        public void InsertNewLEHrecord(int iNew)
        {
            // Single quotes in the lease number are doubled, so a value such as AB'1 is matched as
            // the literal 'AB''1'.
            string queryString                  = "select * from " + m_LeaseDataset + "_LEH where LENUM = '" + (m_CurrLENUM == null ? null : m_CurrLENUM.Replace("'", "''")) + "'";

            List<CommonType.ORACLE_COLUMN_INFO> oColList = null;
            m_dbOracle.GetRecords(queryString, ref oColList);

            // The column count is taken from the list that GetRecords filled. It decides below
            // whether the copy is inserted.
            int iFields                     = oColList.Count;
            {
                // The maximum refnum is raised and taken as the new refnum even when no columns
                // come back.
                m_MaxRefnumLEH++;
                m_CurrRefnumLEH             = m_MaxRefnumLEH;

                string insertValues         = "";
                string newLENUM             = "";
                string buf                  = " insert into " + m_LeaseDataset + "_LEH (";
                string valStr               = " values(";
                bool bFirst                 = true;

                foreach (CommonType.ORACLE_COLUMN_INFO iCol in oColList)
                {
                    buf                    += iCol.ColName + ",";
                    if (bFirst == false)
                        valStr             += ", ";
                    switch (iCol.ColType)
                    {
                        case "DATE":
                            valStr             += AddField(iCol.ColValue, 5);
                            break;
                        case "VARCHAR2":
                            // Only the LENUM text column gets iNew appended. For example, "1234"
                            // with iNew 2 becomes "12342". Other text columns are copied as they
                            // are.
                            if (iCol.ColName == "LENUM")
                            {
                                newLENUM            = iCol.ColValue;
                                newLENUM           += iNew.ToString();

                                valStr              += AddField(newLENUM, 4);
                            }
                            else
                                valStr              += AddField(iCol.ColValue, 4);
                            break;
                        default:
                            {
                                // The REFNUM column gets the new refnum, and every other column of
                                // a non-text, non-date type is copied.
                                valStr             += AddField(iCol.ColName == "REFNUM" ? m_CurrRefnumLEH.ToString() : iCol.ColValue, 4);
                                break;
                            }
                    }

                    switch (iCol.ColName)
                    {
                        case "AREACODE":        m_InfoLEH.AREACODE  = iCol.ColValue;                                                            break;
                        // The in-memory lease number gets the same suffix as the copied row. For
                        // example, "1234" with iNew 2 becomes "12342".
                        case "LENUM":           newLENUM            = 
                                                m_InfoLEH.LCN       = iCol.ColValue; m_InfoLEH.LCN += (iNew).ToString();                        break;
                        case "OPN":             m_InfoLEH.OPN       = iCol.ColValue;                                                            break;
                        // Numeric columns are parsed into m_InfoLEH, and a value that does not
                        // parse leaves 0.
                        case "ACR":             insertValues        = iCol.ColValue; double.TryParse(insertValues, out m_InfoLEH.CALC_ACRES);   break;
                        case "INITA":           insertValues        = iCol.ColValue; double.TryParse(insertValues, out m_InfoLEH.DEED_ACRES);   break;
                        case "OPC":             insertValues        = iCol.ColValue; int.TryParse(insertValues, out m_InfoLEH.OPC);             break;
                        case "REVDATE":         insertValues        = iCol.ColValue; int.TryParse(insertValues, out m_InfoLEH.REVISION_D);      break;
                        case "EFDATE":          insertValues        = iCol.ColValue; int.TryParse(insertValues, out m_InfoLEH.CAPTURE_DA);      break;
                        case "EDATE":           insertValues        = iCol.ColValue; int.TryParse(insertValues, out m_InfoLEH.EXPR_DATE);       break;
                        case "BON":             insertValues        = iCol.ColValue; double.TryParse(insertValues, out m_InfoLEH.BONUS_AMT);    break;
                        case "LROYALTY":        insertValues        = iCol.ColValue; double.TryParse(insertValues, out m_InfoLEH.ROY_PERCEN);   break;
                        case "LNUMBLK":         insertValues        = iCol.ColValue; int.TryParse(insertValues, out m_InfoLEH.NUM_TRACTS);      break;
                        case "LYEARS":          insertValues        = iCol.ColValue; int.TryParse(insertValues, out m_InfoLEH.TERM_DATE);       break;
                     }
                }
                valStr                     += ")";
                // The column list ends with a comma, which TrimEnd removes before the closing
                // parenthesis.
                if (iFields > 0)
                    m_dbOracle.InsertRecordToTable(buf.TrimEnd(',') + ")" + valStr);   // the copy, under its new REFNUM and LENUM
                // Runs even when no columns came back. m_bExistedLENUM then decides between update
                // and insert for the current refnum.
                Load_LEH_Information(); // load table LEH
            }
        }

        /// <summary>
        /// Writes one polygon's vertices. Code 11 targets the LEL table with the LEH refnum, and
        /// code 44 targets LEL2 with the LEO refnum. Another code writes to LEL as a new row, with
        /// whatever REFNUM m_InfoLEL already holds.
        /// </summary>
        private void Load_LEL(int iCode, IO.Shape shape)
        {
            bool bExist         = false;
            string tableName    = m_LeaseDataset + "_LEL";
            if (iCode == 11)
            {
                m_InfoLEL.REFNUM= m_CurrRefnumLEH;
                bExist          = m_bExistedLENUM;
            }
            else if (iCode == 44)
            {
                m_InfoLEL.REFNUM= m_CurrRefnumLEO;
                bExist          = m_bExistedOCSNUM;
                tableName       = m_LeaseDataset + "_LEL2";
            }

            string insertValues = "";

            try
            {
                List<IO.Shape.Part> parts   = shape.Parts;
                int iNumParts               = parts.Count;

                // Only the last part of the shape is written. For example, a shape with 3 parts
                // writes part index 2. With no parts, parts[0] throws, and the catch below logs
                // and shows it.
                int iChosenPartNum          = 0;
                if (iNumParts > 0)
                    iChosenPartNum          = iNumParts - 1;

                IO.Shape.Part oPart         = parts[iChosenPartNum];
                int iNumVertex              = oPart.Count;

                for (int i = 0; i < iNumVertex; ++i)
                {
                    IO.Vertex vertex        = oPart[i];
                    // Point numbers start at 1. X is stored as longitude and Y as latitude.
                    m_InfoLEL.PTNUM         = i + 1;
                    m_InfoLEL.LON           = vertex.X;
                    m_InfoLEL.LAT           = vertex.Y;

                    // For an existing lease, each point is updated by refnum and point number.
                    // Points whose number is not found in the table are not added.
                    if (bExist == true)
                    {
                        insertValues        = " update " + tableName + " set PTNUM=" + m_InfoLEL.PTNUM.ToString();
                        insertValues       += " ,LAT=" + m_InfoLEL.LAT + " , LON="     + m_InfoLEL. LON;
                        insertValues       += " where REFNUM = " + m_InfoLEL.REFNUM.ToString() + " and PTNUM = " + m_InfoLEL.PTNUM.ToString();
                        m_dbOracle.DoExecuteNonQuery(insertValues);
                    }

                    else
                    {
                        // The insert gives no column names, so it relies on the table's column
                        // order being REFNUM, PTNUM, LAT, LON. The doubles use the worker thread's
                        // en-US culture, so they are written with a decimal point.
                        insertValues        = " insert into " + tableName + " VALUES(";
                        insertValues       += m_InfoLEL.REFNUM.ToString();
                        insertValues       += ", " + m_InfoLEL.PTNUM.ToString();
                        insertValues       += ", " + m_InfoLEL.LAT;
                        insertValues       += ", " + m_InfoLEL.LON;
                        insertValues       += ")";
                        m_dbOracle.InsertRecordToTable(insertValues);
                    }

                }
            }
            catch (System.Exception ex)
            {
                // A failure stops the remaining vertices of this shape. It is logged with the SQL
                // text and shown, and the calling loop moves to the next shape.
                m_cEgLogSQL.LogMsg("Load " + tableName + " Information-" + ex.ToString(), 0);
                m_cEgLogSQL.LogMsg("Load " + tableName + " Information-" + insertValues, 0);
                MessageBox.Show("Load " + tableName + " Information-" + ex.ToString());
            }
        }
    

    
    
    
    #endregion LOADING

        #region STOP
        /// <summary>
        /// Shows a notice and updates the stop state through del_StopLoading, then sets m_bCancel.
        /// The record loops check m_bCancel, so the current record finishes before they stop.
        /// </summary>
        private void buStop_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Stop Tobin Lease");
            del_StopLoading(1);
            // The flag is set only after the message box is dismissed, and the worker keeps
            // loading until then.
            m_bCancel                       = true;
            DateTime dTime                  = DateTime.Now;
            m_cEgLog.LogMsg(" STOP at " + dTime.ToLongTimeString(), 0);
        }
        #endregion STOP
    }
}
