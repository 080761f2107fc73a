/*
 * A WinForms dialog that picks a target DS name and an input file for one load kind, then starts
 * the load. On Load, the MainSelection and SubSelection integers (set by the caller beforehand)
 * are cast to enums that choose m_eLoadType. Most paths then call PopulateDS, which connects
 * through a native library, parses a backslash-separated login string and fills the combo with the
 * names GetDatasets returns for the first table prefix of that load type. Picking a file stores
 * its path and calls button_Load_Click at once; that handler may ask whether to append, then
 * dispatches on m_eLoadType to a loader that either works on the UI thread or starts a worker
 * thread and returns true at once. Create DS clones the load type's table prefixes into the typed
 * name, and its result sets m_bFreshTable, which later suppresses the append question and table
 * recreation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices; 
using Microsoft.Win32;
using System.IO;
using System.Threading;
using static EgShapeLib.IO;
using EgDbMgrCommon;

namespace FenlaLin
{
    public partial class FileSelectDialog : Form
    {
        /// <summary>
        /// Raw main choice. FileSelectDialog_Load casts it to E_EG_DBMGR_MAIN_SHAPEFILE_CHOICE, so
        /// it must be set through MainSelection before the form is shown.
        /// </summary>
        private int m_MainSelect;
        /// <summary>
        /// Raw sub choice. It is cast to a different enum in each branch (shape file, ASCII file or
        /// DNR kind), so the same number selects different load types depending on m_MainSelect.
        /// </summary>
        private int m_SubSelect;

        /// <summary>
        /// Replaced by a new instance every time MakeOracleConnection runs, which happens in
        /// PopulateDS and again on each Create DS click.
        /// </summary>
        private DBMgrOracle m_dbOracle;
        /// <summary>
        /// Filled by MakeOracleConnection from the native login string. They stay null until a
        /// string with at least three parts has been read, and they are handed to every loader
        /// dialog or thread.
        /// </summary>
        private string m_strUID;
        private string m_strPW;
        private string m_strServer;
        /// <summary>
        /// Names returned by GetDatasets for the current prefix. The same list object becomes the
        /// combo's DataSource, and every membership test upper-cases the typed text first, so only
        /// entries stored in upper case can match.
        /// </summary>
        private List<string> m_strListDS;
        /// <summary>
        /// Set once on form load by the Do* helpers. It selects the DS prefixes, the file filter,
        /// the loader run by Load and the clone path used by Create DS.
        /// </summary>
        private CommonType.LoadType m_eLoadType;
        private string m_strFileName;
        /// <summary>
        /// Combo text taken right after binding in PopulateDS or Create DS; the in-process loaders
        /// pass it as the first argument of RecreateTable.
        /// </summary>
        private string m_GoodTable;
        /// <summary>
        /// Set by the combo handlers when the typed or picked name is already in m_strListDS.
        /// </summary>
        private bool m_bDSExisted = false;
        /// <summary>
        /// True once a file has been picked in buttonFileBrowser_Click; the combo key handler and
        /// Create DS copy it into button_Load.Enabled.
        /// </summary>
        private bool m_bFileReady = false;
        private bool m_bLoadReady = false;
        /// <summary>
        /// Result of the last clone call in buttonCreateDS_Click. While it is true, Load asks no
        /// append question and the in-process loaders skip RecreateTable.
        /// </summary>
        private bool m_bFreshTable = false;
        /// <summary>
        /// Set true at each Load click and cleared only when the user declines appending; together
        /// with m_bFreshTable it decides whether the in-process loaders recreate tables.
        /// </summary>
        private bool m_bApendData = false;

        /// <summary>
        /// Loader dialog used by LoadTobinOOSA2 and LoadTobinOOSA; the latter swaps in a new
        /// instance before each show.
        /// </summary>
        private EgOOSALoader cOOSADlg = new EgOOSALoader();
        private int nOOSA = 0;
        private System.Threading.Thread thOOSA;
        private ObjectDelegate objOOSA;
        private ObjectDelegate objProgress;

        private System.Threading.Thread thTownShip;
        private ObjectDelegate objTownShip;
        private EgLog m_cEgLog;

        static bool m_bReady = false;   
        /// <summary>
        /// Signature matching ResultCallback.
        /// </summary>
        public delegate void ExampleCallback(int RecordsProcessed);
        /// <summary>
        /// Single-argument delegate used to re-enter LoadTobinTownshipShape2 and LoadTobinOOSA2 on
        /// the UI thread through Invoke, and called by WorkThread.
        /// </summary>
        private delegate void ObjectDelegate(object obj);

        /// <summary>
        /// Native call that copies the login string into lpBuffer. MakeOracleConnection sizes that
        /// buffer from GetLoginInfoLength first, and nSize carries the byte count.
        /// </summary>
        [DllImport("NewIeDbMgr.dll")]
        private static extern bool GetLoginInfo(
            [MarshalAs(UnmanagedType.LPArray)] Byte[] lpBuffer, [MarshalAs(UnmanagedType.LPArray)] int[] nSize);

        /// <summary>
        /// Native call used only to learn the login string length, which it reports through
        /// nSize[0]; the first argument is always passed as 0 here.
        /// </summary>
        [DllImport("NewIeDbMgr.dll")]
        private static extern bool GetLoginInfoLength(
            [MarshalAs(UnmanagedType.I4)] int lpBuffer, [MarshalAs(UnmanagedType.LPArray)] int[] nSize);

        /// <summary>
        /// Native connect call. Its result is what MakeOracleConnection returns, whether or not the
        /// login string parsed.
        /// </summary>
        [DllImport("NewIeDbMgr.dll",EntryPoint = "EGLib_ConnectDB")]
         private static extern bool EGLib_ConnectDB(
         bool bNewConnect);


        // The callback function is an example 
        // of what to do in callback situations.
        public static void ResultCallback(int RecordsProcessed)
        {
            Console.WriteLine("Independent task printed {0} lines.", RecordsProcessed);
        }

        public FileSelectDialog()
        {
            // Builds only the controls. Data setup waits for the Load event, so MainSelection and
            // SubSelection can still be assigned between construction and Show.
            InitializeComponent();
        }

        private void FileSelectDialog_Load(object sender, EventArgs e)
        {
            // The log is created here, so every method that writes to m_cEgLog relies on the form
            // having loaded first.
            this.m_cEgLog = new EgLog(true, "IeImport", "IO");
            this.m_cEgLog.Diagnostics = true;
            // Load stays disabled until a file has been picked.
            button_Load.Enabled = false;
            // Example: a MainSelection equal to LOAD_WELL_LOG_OOSA routes to DoTOBIN_OOSA. An
            // integer matching no case leaves m_eLoadType at its default value and the combo
            // unfilled.
            CommonType.E_EG_DBMGR_MAIN_SHAPEFILE_CHOICE eSelect = (CommonType.E_EG_DBMGR_MAIN_SHAPEFILE_CHOICE)m_MainSelect;
            switch (eSelect)
            {
                case CommonType.E_EG_DBMGR_MAIN_SHAPEFILE_CHOICE.LOAD_SHAPE_FILE: //: TOBIN Shape File
                    DoTOBIN_SHAPE_FILE();
                    break;
                case CommonType.E_EG_DBMGR_MAIN_SHAPEFILE_CHOICE.LOAD_ASCII_FILE:  //: TOBIN ASCII File 
                    DoTOBIN_ASCII_FILE();
                    break;
                case CommonType.E_EG_DBMGR_MAIN_SHAPEFILE_CHOICE.LOAD_SHAPE_LA_DEPT_NAT_RES://: Lease tract locator file
                    DoLA_DEPT_NAT_RES();
                    break;
                case CommonType.E_EG_DBMGR_MAIN_SHAPEFILE_CHOICE.LOAD_WELL_LOG_OOSA: //: OOSA
                    DoTOBIN_OOSA();
                    break;
                case CommonType.E_EG_DBMGR_MAIN_SHAPEFILE_CHOICE.LOAD_WELL_SCOUT://: SCOUT
                    DoTOBIN_SCOUT();
                    break;
                default:
                    break;
           }
        }

        private void DoTOBIN_SHAPE_FILE()
        {
            // SubSelection read as a shape-file kind. Values outside the six cases fall to
            // default, leaving m_eLoadType unchanged and PopulateDS uncalled.
            CommonType.E_EG_DBMGR_TOBINshapeFile eShapeFile = (CommonType.E_EG_DBMGR_TOBINshapeFile)m_SubSelect;
            switch (eShapeFile)
            {
                case CommonType.E_EG_DBMGR_TOBINshapeFile.LA_TOBIN_LEASE: // Tobin Lease
                    DoTobinLease();
                    break;
                case CommonType.E_EG_DBMGR_TOBINshapeFile.LA_TOBIN_MINERAL_RIGHT: // Tobin-Mineral Right
                    DoTobinOwnerShip();
                    break;
                case CommonType.E_EG_DBMGR_TOBINshapeFile.LA_TOBIN_WELLS://Tobin-Wells 
                    DoTobinWells();
                    break;
                case CommonType.E_EG_DBMGR_TOBINshapeFile.LA_TOBIN_TOWNSHIPS: //Tobin-Township 
                    DoTobinTownship();
                    break;
                case CommonType.E_EG_DBMGR_TOBINshapeFile.LA_TOBIN_CULTURE_FEATURES://Tobin-Culutre 
                    DoTobinCulture();
                    break;
                case CommonType.E_EG_DBMGR_TOBINshapeFile.LA_TOBIN_SURVEYS://Tobin-Survey
                    DoTobinSurvey();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The load type must be set before PopulateDS, because PopulateDS reads m_eLoadType to
        /// pick the table prefix; for lease that prefix is "LEH".
        /// </summary>
        private void DoTobinLease()
        {
            m_eLoadType = CommonType.LoadType.LOAD_TOBIN_LEASE_SHAPE;
            PopulateDS();
        }

        /// <summary>
        /// Ownership shares the "LEH" prefix with lease, so both paths list the same DS names.
        /// </summary>
        private void DoTobinOwnerShip()
         {
            m_eLoadType = CommonType.LoadType.LOAD_TOBIN_OWNERSHIP_SHAPE;
            PopulateDS();
        }
     
        /// <summary>
        /// Wells use the "WELL_HDR" prefix.
        /// </summary>
        private void DoTobinWells()
        {
            m_eLoadType = CommonType.LoadType.LOAD_TOBIN_WELLS_SHAPE;
            PopulateDS();
        }

        /// <summary>
        /// Township prefixes are TRI, TRV and TRV2. The combo lists names found for TRI, and Create
        /// DS later clones all three.
        /// </summary>
        private void DoTobinTownship() 
        {
            m_eLoadType = CommonType.LoadType.LOAD_TOBIN_TOWNSHIP_SHAPE;
            PopulateDS();
        }

        /// <summary>
        /// Culture uses CUI and CUV. button_Load_Click has no case for this type, so a load attempt
        /// leaves bGood false.
        /// </summary>
        private void DoTobinCulture()
        {
            m_eLoadType = CommonType.LoadType.LOAD_TOBIN_CULTURE_SHAPE;
            PopulateDS();
        }

        /// <summary>
        /// Survey prefixes are SAI and SAV, matching the two tables LoadTobinSurveyShape writes.
        /// </summary>
        private void DoTobinSurvey()
        {
            m_eLoadType = CommonType.LoadType.LOAD_TOBIN_SURVEY_SHAPE;
            PopulateDS();
        }

        private void DoTOBIN_ASCII_FILE()
        {
            // SubSelection read as an ASCII kind; only the two numbered file kinds are handled.
            CommonType.E_EG_DBMGR_TOBINasciiFile eASCIIFile = (CommonType.E_EG_DBMGR_TOBINasciiFile)m_SubSelect;
            switch (eASCIIFile)
            {
                case CommonType.E_EG_DBMGR_TOBINasciiFile.OG_TOBIN_103: // Tobin BAS File
                    DoTobinBASfile();
                    break;
                case CommonType.E_EG_DBMGR_TOBINasciiFile.OG_TOBIN_109://Tobin WCS File
                    DoTobinWCSfile();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sets the load type without calling PopulateDS, so the DS combo is not filled on this
        /// path; the message box shows only the method name.
        /// </summary>
        private void DoTobinBASfile()
        {
            MessageBox.Show("DoTobinBASfile");
            m_eLoadType = CommonType.LoadType.LOAD_TOBIN_BAS_FILE;
        }

        /// <summary>
        /// Same as DoTobinBASfile: the type is set, the DS combo stays unfilled, and Load
        /// dispatches both ASCII types to LoadTobinASCIIFile.
        /// </summary>
        private void DoTobinWCSfile() 
        {
            MessageBox.Show("DoTobinWCSfile");
            m_eLoadType = CommonType.LoadType.LOAD_TOBIN_WCS_FILE;
        }

        private void LADeptNatRes()
        {
           
        }

        private void DoLA_DEPT_NAT_RES()
        {
            bool bGood = true;
            // Maps each DNR sub choice to its own load type; the mapping is one to one and in the
            // same order as the cases.
            CommonType.E_EG_DBMGR_LA_DeptNatRes eDeptNatRes = (CommonType.E_EG_DBMGR_LA_DeptNatRes)m_SubSelect;
            switch (eDeptNatRes)
            {
                case CommonType.E_EG_DBMGR_LA_DeptNatRes.LA_DNR_TOBIN_TOWNSHIPS: // Tobin Townships 
                    m_eLoadType = CommonType.LoadType.LOAD_DNR_TOBIN_TOWNSHIPS;
                    break;
                case CommonType.E_EG_DBMGR_LA_DeptNatRes.LA_DNR_TOBIN_SURVEYS:// Tobin Surveys
                    m_eLoadType = CommonType.LoadType.LOAD_DNR_TOBIN_SURVEYS;
                    break;
                case CommonType.E_EG_DBMGR_LA_DeptNatRes.LA_DNR_TIDELAND_COUNTY://: Tideland county 
                    m_eLoadType = CommonType.LoadType.LOAD_DNR_TIDELAND_COUNTY;
                    break;
                case CommonType.E_EG_DBMGR_LA_DeptNatRes.LA_DNR_TIDELAND_PLATS: //: Tideland Plats
                    m_eLoadType = CommonType.LoadType.LOAD_DNR_TIDELAND_PLATS;
                    break;
                case CommonType.E_EG_DBMGR_LA_DeptNatRes.LA_DNR_TIDELAND_STATE:// : Tideland State
                    m_eLoadType = CommonType.LoadType.LOAD_DNR_TIDELAND_STATE;
                    break;
                case CommonType.E_EG_DBMGR_LA_DeptNatRes.LA_TOBIN_WELLS: //Tobin Wells
                    m_eLoadType = CommonType.LoadType.LOAD_DNR_TOBIN_WELLS;
                    break;
                case CommonType.E_EG_DBMGR_LA_DeptNatRes.LA_DNR_DEPTH_DATA://: Depth Data 
                    m_eLoadType = CommonType.LoadType.LOAD_DNR_DEPTH_DATA;
                    break;
                case CommonType.E_EG_DBMGR_LA_DeptNatRes.LA_DNR_LEASE_FIELDS://: Lease Fields 
                    m_eLoadType = CommonType.LoadType.LOAD_DNR_LEASE_FIELDS;
                    break;
                case CommonType.E_EG_DBMGR_LA_DeptNatRes.LA_DNR_HUISCH_LOCATIONS://: Huish Locations
                    m_eLoadType = CommonType.LoadType.LOAD_DNR_HUISCH_LOCATIONS;
                    break;
                case CommonType.E_EG_DBMGR_LA_DeptNatRes.LA_DNR_MINERAL_CONTROL://: Mineral Control 
                    m_eLoadType = CommonType.LoadType.LOAD_DNR_MINERAL_CONTROL;
                    break;
                default:
                    // An unknown sub choice skips PopulateDS and leaves m_eLoadType at whatever it
                    // held before.
                    bGood = false;
                    break;
            }
            if (bGood)
            {
                // Among the DNR types, only LOAD_DNR_TOBIN_TOWNSHIPS has prefixes in GetDSPrefix.
                // For the other DNR types the list is empty, so PopulateDS queries GetDatasets
                // with strDS left as "".
                DoLADeptNatRes();
            }
        }

        private void DoLADeptNatRes()
        {
            PopulateDS();
        }

        private void DoTOBIN_OOSA()
        {
            // OOSA lists DS names found for WELL_HDR, the first of its fourteen prefixes.
            m_eLoadType = CommonType.LoadType.LOAD_OOSA;
            PopulateDS();
        }

        private void DoTOBIN_SCOUT()
        {
            // SCOUT shares the OOSA prefix list, so both paths show the same DS names.
            m_eLoadType = CommonType.LoadType.LOAD_SCOUT;
            PopulateDS();
        }

 
        /// <summary>
        /// Thread-entry shape: obj must be an ObjectDelegate, otherwise the cast throws. The
        /// delegate is called with a fixed string.
        /// </summary>
        private void WorkThread(object obj)
        {
            ObjectDelegate cb = (ObjectDelegate)obj;
            cb("Hello from WorkThread!");
        }

        /// <summary>
        /// Survey load used by button_Load_Click. ThreadWithState receives the login, file and DS
        /// name before ThreadProc runs on a new thread. The method returns true as soon as the
        /// thread starts, so an error inside the loader never reaches button_Load_Click. A new
        /// Thread is foreground by default, so it keeps running if the dialog closes.
        /// </summary>
        private bool LoadTobinSurveyShape2()
        {
            bool bGood = true; // the loader dialog runs on its own thread
            // The combo text is read here on the UI thread and passed as a string, so the worker
            // never touches the control.
            string ds = this.comboBoxDS.Text;

            EgSurveyLoader surveyLoader = new EgSurveyLoader();
            surveyLoader.ThreadWithState(m_strUID, m_strPW, m_strServer, m_strFileName,ds);
            Thread newThread = new Thread(surveyLoader.ThreadProc);
            newThread.Start();
            return bGood;
        }

        /// <summary>
        /// In-process survey load that runs entirely on the UI thread. Each part of each shape
        /// becomes one SAI row, and each vertex of that part becomes one SAV row keyed by the same
        /// REFNUM.
        /// </summary>
        private bool LoadTobinSurveyShape()
        {
            // The wait cursor is set on the button only and is not cleared in this method.
            button_Load.UseWaitCursor = true;
            bool bGood = true;

            string szErrMsg;
            string szData;
            AccessModes eMode = AccessModes.END;
            // When the file cannot be opened, Open returns null and fills szErrMsg; the message is
            // then logged, shown, and the method returns false.
            ShapeFile cSurveyFile = ShapeFile.Open(m_strFileName, eMode, out szErrMsg);
            int nRed = 0;

            if (null == cSurveyFile)
            {
                this.m_cEgLog.LogMsg("LoadTobinLeaseShape-Error-" + szErrMsg, 0);
                MessageBox.Show(szErrMsg);
                bGood = false;
            }
            else
            {
                // Tables are recreated only when no fresh clone was made and the user chose not to
                // append. Example: answering No to the append question on an existing DS leaves
                // both flags false, so SAI and SAV are recreated. A name not yet in the list asks
                // nothing, keeps m_bApendData true and recreates nothing.
                if (m_bFreshTable == false && m_bApendData == false)
                {
                    m_dbOracle.RecreateTable(m_GoodTable, comboBoxDS.Text, "SAI");
                    m_dbOracle.RecreateTable(m_GoodTable, comboBoxDS.Text, "SAV");

                }
                CommonType.SAI_STRUCT sai_s;
                CommonType.SAV_STRUCT sav_s;
                // All shapes are read into memory at once before any insert.
                List<Shape> list = new List<Shape>(cSurveyFile.GetAllShapes());
                int nFieldCnt = cSurveyFile.Attributes.Length;
                int nCnt = list.Count;

                m_cEgLog.LogMsg("#Fields, " + nFieldCnt.ToString(),0);
                m_cEgLog.LogMsg("#Records, " + nCnt.ToString(),0);
                // The file is disposed before each early return, because the normal Dispose call
                // at the end is skipped.
                if (nFieldCnt < 1)
                {
                    MessageBox.Show("There is not any field information");
                    cSurveyFile.Dispose();
                    return false;
                }
                if (nCnt < 1)
                {
                    MessageBox.Show("There is not any data record");
                    cSurveyFile.Dispose();
                    return false;
                }


                // Int32.Parse throws if GetMaxRefnum returns anything but an integer string.
                // Because REFNUM is incremented before each SAI row, the first new row gets max +
                // 1.
                int iRefnum = Int32.Parse(m_dbOracle.GetMaxRefnum(comboBoxDS.Text + "_SAI"));

                // Defaults are set once, before the shape loop. An attribute value read from one
                // shape therefore stays in place for later shapes that lack that attribute or have
                // it null.
                sai_s.REFNUM = iRefnum;         //: REFNUM     Number  //: Primary key for SV_LOC query
                sai_s.SVCLASS = "10";           //: SVCLASS    Number  //: 10:Textual;20:Line;30:Area
                // These placeholder bounds are overwritten at the first vertex of every part,
                // before any SAI insert uses them.
                sai_s.MAXLAT = 90.0f;           //: MAXLAT     Number  //: BG query
                sai_s.MINLAT = 90.0f;           //: MINLAT     Number  //: BG query
                sai_s.MAXLON = -90.0f;          //: MAXLON     Number  //: BG query
                sai_s.MINLON = -90.0f;          //: MINLON     Number  //: BG query
                sai_s.SUBCLASS = "01";          //: SUBCLASS   Number  //: 10:Textual; 01:Land; 02:SL; 03:TCAP; 04:UDC; 05:FOR; 06:CMG; 07:WP

                sai_s.AREACODE = "17700";          //: AREACODE   STRING  //: FIPS, STRICT to the Enumerated list of the FIPS
                sai_s.SECTION = "17700";        //: SECTION    STRING  //: FIPS+Section,Concat.string for State Plane Coord. Sys.(SEE:AREACODE)
                sai_s.NCTNAM = "tobin";           //: NCTNAM     STRING  //: UDC STR,DAC STR,FOR-TRACT or BLK STR,CMG STR,WP BLOCK STR 
                sai_s.SURVEY = "Tobin";            //: SURVEY     STRING  //: SURVEY name
                sai_s.RR_DISTRICT = "0";     //: RRD        STRING  //: RAILROAD DISTRICT NAME

                //SUBCLASS = 02
                sai_s.SCLAT = 0.0f;         //: SCLAT      Number  //: Central lat, only for Sub-class 02 
                sai_s.SCLON = 0.0f;         //: SCLON      Number  //: Central lon, only for Sub-class 02 
                sai_s.ABLAT = 0.0f;         //: ABLAT      Number  //: SL lat, only for Sub-class 02 
                sai_s.ABLON = 0.0f;         //: ABLON      Number  //: SL lon, only for Sub-class 02 
                sai_s.SULAT = 0.0f;         //: SULAT      Number  //: Survey original point lat, only for Sub-class 02
                sai_s.SULON = 0.0f;         //: SULON      Number  //: Survey original point lon, only for Sub-class 02 
                sai_s.SCANG = 0.0f;         //: SCANG      Number  //: S-N rotated angle, only for Sub-class 02
                sai_s.ABANG = 0.0f;         //: ABANG      Number  //: Parallel rotated angle, only for Sub-class 02
                sai_s.SUANG = 0.0f;         //: SUANG      Number  //: Corner angle of the survey rectangular, only for Sub-class 02 
                sai_s.SCTHT = 0.0f;         //: SCTHT      Number  //: S-N length, only for Sub-class 02 
                sai_s.ABTHT = 0.0f;         //: ABTHT      Number  //: Parallel length, only for Sub-class 02
                sai_s.SUTHT = 0.0f;         //: SUTHT      Number  //: Corner length of the survey rectangular, only for Sub-class 02 

                sav_s.REFNUM = iRefnum;   //: REFNUM         Number
                sav_s.PTYPE = "d";        //: = 'u', Primary Key to SAI query
                // = 'd' Primary key to SAV query 

                // Begin to process each shape
                for (int i = 0; i < list.Count; i++)
                {
                    // Forces logging diagnostics on from the fourth shape onward;
                    // FileSelectDialog_Load already set the same value.
                    if (i > 2)
                    {
                        m_cEgLog.Diagnostics = true;
                    }

                    Shape cShape = list[i];
                    // Traverse all attributes in this sector
                    for (int j = 0; j < nFieldCnt; j++)
                    {
                        AttributeDefinition attribDef = cSurveyFile.Attributes[j];
                        // Null attribute values are skipped entirely, so the matching struct field
                        // keeps its previous value.
                        object attribVal = cShape.GetAttribute(attribDef);

                        if (null != attribVal)
                        {
                            AttributeTypes eType = attribDef.Type;
                            switch (eType)
                            {
                                case AttributeTypes.STRING:
                                    {
                                        szData = attribVal.ToString();
                                        // SVCLASS is set from a field only when that field is the
                                        // first attribute (j == 0): SURVEY gives "10", SECT "20",
                                        // ABSTRACT "30" and BLK "40". Example: in a file whose
                                        // first field is SECT, every row gets "20" and SECT is
                                        // also copied into SECTION.
                                        if (attribDef.Name == "SURVEY")
                                        {
                                            if (j == 0)
                                            {
                                                sai_s.SVCLASS = "10";
                                            }
                                            sai_s.SURVEY = szData;
                                        }
                                       
                                        else if (attribDef.Name == "RRD")
                                        {
                                            sai_s.RR_DISTRICT = szData;

                                        }
                                        else if (attribDef.Name == "ABSTRACT")
                                        {
                                            if (j == 0)
                                            {
                                                sai_s.SVCLASS = "30";
                                            }

                                        }
                                        else if (attribDef.Name == "SECT")
                                        {
                                            if (j == 0)
                                            {
                                                sai_s.SVCLASS = "20";
                                            }
                                            sai_s.SECTION = szData;
                                        }
                                        else if (attribDef.Name == "BLK")
                                        {
                                            if (j == 0)
                                            {
                                                sai_s.SVCLASS = "40";
                                            }
                                        }

                                        m_cEgLog.LogMsg("STRING, " + attribDef.Name + "," + attribVal.ToString(), 0);
                                    }
                                    break;

                                case AttributeTypes.INTEGER:
                                    {
                                        // The county code arrives as an integer and is stored as
                                        // text; string fields named STCTY do not reach this
                                        // branch.
                                        if (attribDef.Name == "STCTY")
                                        {
                                            sai_s.AREACODE = attribVal.ToString();
                                        }
                                        m_cEgLog.LogMsg("INTEGER, " + attribDef.Name + "," + attribVal.ToString(), 0);
                                    }

                                    break;

                                case AttributeTypes.DOUBLE:
                                    m_cEgLog.LogMsg("DOUBLE, " + attribDef.Name + "," + attribVal.ToString(), 0);
                                    break;

                                default:
                                    m_cEgLog.LogMsg("UNKNOWN, " + attribDef.Name, 0);
                                    break;
                            } // switch
                        } // if
                    } // Attributes

                    // Traverse all parts in this sector

                    Shape.PartList partList = cShape.Parts;
                    int nParts = partList.Count;
                    string szSql = "";
                    bool bOK = false;
                    for (int part = 0; part < nParts; part++)
                    {
                        // REFNUM advances once per part, not once per shape. Example: max REFNUM
                        // 100 and a shape with two parts give SAI rows 101 and 102, each with its
                        // own vertex rows, and the next shape starts at 103.
                        sai_s.REFNUM++;
                        Shape.Part part2 = partList[part];
                        int nVertexCnt = part2.Count;

                        ShapeTypes shapeType = cShape.Type;
                        m_cEgLog.LogMsg(shapeType.ToString() + "," + nVertexCnt.ToString() + " pts",0);

                        // Traverse all vertexes in a part
                        for (int v = 0; v < nVertexCnt; v++)
                        {
                            Vertex vertex = part2[v];
                         
                            sav_s.REFNUM = sai_s.REFNUM;
                            // PTNUM is 1-based and restarts for each part.
                            sav_s.PTNUM = v + 1;
                            sav_s.PTYPE = "d";
                            sav_s.LAT = (float)vertex.Y;
                            sav_s.LON = (float)vertex.X;

                            // The first vertex of a part is typed "u" and resets the bounds to
                            // itself, so bounds from the previous part do not carry over. Example:
                            // (x -91.5, y 30.2) followed by (x -91.4, y 30.1) gives MINLON -91.5,
                            // MAXLON -91.4, MINLAT 30.1 and MAXLAT 30.2.
                            if (v == 0)
                            {
                                sav_s.PTYPE = "u";
                                sai_s.MAXLAT = (float)vertex.Y;             //: MAXLAT     Number  //: BG query
                                sai_s.MINLAT = (float)vertex.Y;            //: MINLAT     Number  //: BG query
                                sai_s.MAXLON = (float)vertex.X;            //: MAXLON     Number  //: BG query
                                sai_s.MINLON = (float)vertex.X;            //: MINLON     Number  //: BG query

                            }
                            // The Min/Max steps also run at v == 0, where they leave the values
                            // just reset unchanged.
                            sai_s.MAXLAT = Math.Max((float)vertex.Y, sai_s.MAXLAT);  //: MAXLAT Nu
                            sai_s.MINLAT = Math.Min((float)vertex.Y, sai_s.MINLAT);   //: MINLAT Nu
                            sai_s.MAXLON = Math.Max((float)vertex.X, sai_s.MAXLON);  //: MAXLON Nu
                            sai_s.MINLON = Math.Min((float)vertex.X, sai_s.MINLON);  //: MINLON Nu

                            // Each vertex becomes its own INSERT into the table named by the combo
                            // text plus "_SAV". Numbers are appended with their default ToString
                            // and PTYPE goes in single quotes.
                            szSql = "insert into " + comboBoxDS.Text;
                            szSql += "_SAV (REFNUM, PTNUM, PTYPE, LAT, LON) " +
                                "values (" + sav_s.REFNUM + "," + sav_s.PTNUM + ",'" + sav_s.PTYPE + "'," + sav_s.LAT + "," + sav_s.LON + ")";

                            bOK = m_dbOracle.InsertRecordToTable(szSql);
                            // A failed vertex insert stops the rest of this part's vertices, but
                            // the SAI row for the part is still attempted.
                            if(bOK == false)
                            {
                                break;
                            }
                        }
                        // This INSERT has no column list, so the values must follow the table's
                        // column order: REFNUM, MAXLON, MINLON, MAXLAT, MINLAT, then the class and
                        // name columns, then the twelve sub-class 02 numbers.
                        szSql = "insert into " + comboBoxDS.Text + "_SAI ";
                        szSql += "values(";
                        szSql += sai_s.REFNUM + ",";
                        szSql += sai_s.MAXLON + ",";
                        szSql += sai_s.MINLON + ",";
                        szSql += sai_s.MAXLAT + ",";
                        szSql += sai_s.MINLAT + ",";
                        szSql += "'" + sai_s.SVCLASS + "',";
                        szSql += "'" + sai_s.SUBCLASS + "',";
                        szSql += "'" + sai_s.AREACODE + "',";
                        // Doubling single quotes keeps an apostrophe inside the SQL literal; for
                        // example, A'B becomes 'A''B'. Only SECTION, SURVEY and RR_DISTRICT are
                        // treated this way.
                        szSql += "'" + sai_s.SECTION.Replace("'", "''") + "',";
                        szSql += "'" + sai_s.NCTNAM + "',";
                        szSql += "'" + sai_s.SURVEY.Replace("'", "''") + "',";
                        szSql += "'" + sai_s.RR_DISTRICT.Replace("'", "''") + "',";
                        szSql += sai_s.SCLAT + ",";
                        szSql += sai_s.SCLON + ",";
                        szSql += sai_s.ABLAT + ",";
                        szSql += sai_s.ABLON + ",";
                        szSql += sai_s.SULAT + ",";
                        szSql += sai_s.SULON + ",";
                        szSql += sai_s.SCANG + ",";
                        szSql += sai_s.ABANG + ",";
                        szSql += sai_s.SUANG + ",";
                        szSql += sai_s.SCTHT + ",";
                        szSql += sai_s.ABTHT + ",";
                        szSql += sai_s.SUTHT;
                        szSql += ")";

                        m_cEgLog.LogMsg(szSql);
                        bOK = m_dbOracle.InsertRecordToTable(szSql);

                        // A failed SAI insert skips the remaining parts of this shape. The shape
                        // loop goes on with the next shape, and bGood is not cleared.
                        if (bOK == false)
                        {
                            break;
                        }

                    } // Parts

                    m_cEgLog.LogMsg("  **********");
                    nRed++;

                } // Sectors

                // Disposed only on the normal path; the early returns above dispose it themselves.
                cSurveyFile.Dispose();
            } // else
            return bGood;

        }

        /// <summary>
        /// Can be called from any thread. Off the UI thread, it re-invokes itself through Invoke
        /// with the same argument and returns, so the table recreation and the modal dialog always
        /// run on the UI thread.
        /// </summary>
        private void LoadTobinTownshipShape2(object obj)  /* sender */
        {
            
            if (this.InvokeRequired)
            {
                ObjectDelegate cb = new ObjectDelegate(LoadTobinTownshipShape2);
                this.Invoke(cb, new object[] { obj });
                return;
            }
            
            // Same recreate rule as the survey loader, applied to the three township tables.
            if (m_bFreshTable == false && m_bApendData == false)
            {
                m_dbOracle.RecreateTable(m_GoodTable, comboBoxDS.Text, "TRV2");
                m_dbOracle.RecreateTable(m_GoodTable, comboBoxDS.Text, "TRV");
                m_dbOracle.RecreateTable(m_GoodTable, comboBoxDS.Text, "TRI");
            }

                EgTownshipLoader townshipLoader = new EgTownshipLoader();
                townshipLoader.SetLogin(m_strUID, m_strPW, m_strServer);
                townshipLoader.Dataset = comboBoxDS.Text;
                townshipLoader.Filename = m_strFileName;
                // ShowDialog is modal and blocks the caller until the loader window closes.
                townshipLoader.ShowDialog();
              
        }


        /// <summary>
        /// Shows the same township loader, but without the thread check or table recreation.
        /// </summary>
        private void LoadTobinTownshipShape3()  /* sender */
        {
            EgTownshipLoader townshipLoader = new EgTownshipLoader();
            townshipLoader.SetLogin(m_strUID, m_strPW, m_strServer);
            townshipLoader.Dataset = comboBoxDS.Text;
            townshipLoader.Filename = m_strFileName;
            townshipLoader.ShowDialog();
        }

        /// <summary>
        /// Township load used by button_Load_Click. Like LoadTobinSurveyShape2, it gives login,
        /// file and DS name to the loader and returns true once the thread starts. It does not
        /// recreate tables or read the append flags.
        /// </summary>
        private bool LoadTobinTownshipShape4()
        {
            bool bGood = true; // the loader dialog runs on its own thread
            string ds = this.comboBoxDS.Text;

            EgTownshipLoader townshipLoader = new EgTownshipLoader();
            townshipLoader.ThreadWithState(m_strUID, m_strPW, m_strServer, m_strFileName, ds);
            Thread newThread = new Thread(townshipLoader.ThreadProc);
            newThread.Start();
            return bGood;
        }

        /// <summary>
        /// In-process township load. Each part becomes one TRI row and each vertex one TRV2 row.
        /// TRV is recreated alongside them, but no rows are written to it here.
        /// </summary>
        private bool LoadTobinTownshipShape()
        {
            button_Load.UseWaitCursor = true;
            bool bGood = true;
            m_cEgLog.LogMsg("LoadTobinTownshipShape-" + m_strFileName);
            string szErrMsg;
            string szData;
            AccessModes eMode = AccessModes.END;
            // A null result means the open failed, and szErrMsg holds the reason that is logged
            // and shown.
            ShapeFile cTownshipFile = ShapeFile.Open(m_strFileName, eMode, out szErrMsg);
            int nRed = 0;

            if (null == cTownshipFile)
            {
                m_cEgLog.LogMsg("LoadTobinLeaseShape-Error-" + szErrMsg, 0);
                MessageBox.Show(szErrMsg);
                bGood = false;
            }
            else
            {
                // Recreate rule as in LoadTobinSurveyShape: only when neither m_bFreshTable nor
                // m_bApendData is set.
                if (m_bFreshTable == false && m_bApendData == false)
                {
                    m_dbOracle.RecreateTable(m_GoodTable, comboBoxDS.Text, "TRV2");
                    m_dbOracle.RecreateTable(m_GoodTable, comboBoxDS.Text, "TRV");
                    m_dbOracle.RecreateTable(m_GoodTable, comboBoxDS.Text, "TRI");

                }
                CommonType.TRI_STRUCT tri_s;
                CommonType.TRV2_STRUCT trv2_s;

                List<Shape> list = new List<Shape>(cTownshipFile.GetAllShapes());
                int nFieldCnt = cTownshipFile.Attributes.Length;
                int nCnt = list.Count;

                m_cEgLog.LogMsg("#Fields, " + nFieldCnt.ToString(),0);
                m_cEgLog.LogMsg("#Records, " + nCnt.ToString(),0);

                // Both early returns dispose the file, because the Dispose call at the end is
                // skipped.
                if (nFieldCnt < 1)
                {
                    MessageBox.Show("There is not any field information");
                    cTownshipFile.Dispose();
                    return false;
                }
                if (nCnt < 1)
                {
                    MessageBox.Show("There is not any data record");
                    cTownshipFile.Dispose();
                    return false;
                }


                // Int32.Parse throws on a non-integer result. Rows start at max + 1 because REFNUM
                // is incremented before the first part is written.
                int iRefnum = Int32.Parse(m_dbOracle.GetMaxRefnum(comboBoxDS.Text + "_TRI"));

                // Defaults are set once before the shape loop. TRKEY and AREACODE stay "??" until
                // an MTR or STCTY value is seen, and any value found afterwards carries over to
                // later shapes.
                tri_s.REFNUM = iRefnum;             //: Unique number for each township
                tri_s.SVCLASS = "10";               //: Any township piece (10) or Section (20)
                tri_s.EDITFLAG = "n";               //: flag ie "n"
                tri_s.REGFLAG = "n";                //: flag ie "n"
                tri_s.TRKEY = "??";                 //: aka "Township-Range Key" aka Block-Abstract-Text
                tri_s.AREACODE = "??";              //: FIPS County Code
                tri_s.MAXLAT = 90.0f;               //: BG ??
                tri_s.MINLAT = 90.0f;               //: BG ??
                tri_s.MAXLON = -90.0f;              //: BG ??
                tri_s.MINLON = -90.0f;              //: BG ??

                // SECNUM stays 0 until a SECT attribute is read. After that it keeps the last
                // parsed number for later shapes.
                trv2_s.SECNUM = 0;                   //: Section 1-36, blank for non-section qualifying piece

                // Begin to process each shape
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 2)
                    {
                        m_cEgLog.Diagnostics = true;
                    }

                    Shape cShape = list[i];
                    // Traverse all attributes in this sector
                    for (int j = 0; j < nFieldCnt; j++)
                    {
                        AttributeDefinition attribDef = cTownshipFile.Attributes[j];
                        object attribVal = cShape.GetAttribute(attribDef);
                        int pos;

                        if (null != attribVal)
                        {
                            AttributeTypes eType = attribDef.Type;
                            switch (eType)
                            {
                                case AttributeTypes.STRING:
                                    {
                                        szData = attribVal.ToString();
                                        // The key is taken from the first space onward and then
                                        // trimmed. Example: "12S 05E" gives pos 3, Substring
                                        // yields " 05E", and the trims leave "05E".
                                        pos = szData.IndexOf(" ");
                                        if (pos < 0) pos = 0; // no space: the whole value is the key
                                        if (attribDef.Name == "MTR")
                                        {
                                            
                                            tri_s.TRKEY = szData.Substring(pos, szData.Length - pos);
                                            // With an empty char array, TrimStart and TrimEnd
                                            // strip white space from the ends.
                                            tri_s.TRKEY = tri_s.TRKEY.TrimStart(new char[0]);
                                            tri_s.TRKEY = tri_s.TRKEY.TrimEnd(new char[0]);
                                        }

                                        else if (attribDef.Name == "SECT")
                                        {
                                            // A SECT value switches the class to "20" for this and
                                            // all later shapes. Int32.Parse throws on a
                                            // non-integer section text, and that exception leaves
                                            // the whole load.
                                            tri_s.SVCLASS = "20";
                                            trv2_s.SECNUM = Int32.Parse(attribVal.ToString());
                                        }

                                        m_cEgLog.LogMsg("STRING, " + attribDef.Name + "," + attribVal.ToString(), 0);
                                    }
                                    break;

                                case AttributeTypes.INTEGER:
                                    {
                                        // Only an integer STCTY sets the area code; it is stored
                                        // as text.
                                        if (attribDef.Name == "STCTY")
                                        {
                                            tri_s.AREACODE = attribVal.ToString();
                                        }
                                        m_cEgLog.LogMsg("INTEGER, " + attribDef.Name + "," + attribVal.ToString(), 0);
                                    }

                                    break;

                                case AttributeTypes.DOUBLE:
                                    m_cEgLog.LogMsg("DOUBLE, " + attribDef.Name + "," + attribVal.ToString(), 0);
                                    break;

                                default:
                                    m_cEgLog.LogMsg("UNKNOWN, " + attribDef.Name, 0);
                                    break;
                            } // switch
                        } // if
                    } // Attributes

                    // Traverse all parts in this sector

                    Shape.PartList partList = cShape.Parts;
                    int nParts = partList.Count;
                    string szSql = "";
                    bool bOK = false;
                    for (int part = 0; part < nParts; part++)
                    {
                        // One REFNUM per part, as in the survey loader; the first part of the
                        // first shape gets max + 1.
                        tri_s.REFNUM++;

                        Shape.Part part2 = partList[part];
                        int nVertexCnt = part2.Count;

                        ShapeTypes shapeType = cShape.Type;
                        m_cEgLog.LogMsg(shapeType.ToString() + "," + nVertexCnt.ToString() + " pts",0);
                        
                        // Traverse all vertexes in a part
                        for (int v = 0; v < nVertexCnt; v++)
                        {
                            Vertex vertex = part2[v];

                            trv2_s.REFNUM = tri_s.REFNUM;   //: REFNUM   Number  //: [PK]
                            // SNO equals REFNUM, so all vertices of one part share a single SNO.
                            trv2_s.SNO = trv2_s.REFNUM;     //: SNO      Number  //: Unique number for each lines form a township
                            trv2_s.PTNUM = v + 1;    //: PTNUM    Number  //: [PK]
                            trv2_s.PTYPE = "d";             //: PTYPE    STRING  //: Point type, "u" for up, "d" for general
                            trv2_s.LAT = (float)vertex.Y;   //: LAT      Number  //:
                            trv2_s.LON = (float)vertex.X;   //: LON      Number  //:
                            // The class is copied from the TRI struct, so each vertex row carries
                            // the class current while its part is written.
                            trv2_s.SVCLASS = tri_s.SVCLASS; //: SVCLASS  Number  //:
                            trv2_s.SECTEXT = " ";           //: SECTEXT  STRING  //: Section text concatenations if any fo the section texts are "?"

                            // The first vertex is typed "u" and resets the part's bounds. Later
                            // vertices only widen them through the Min/Max steps below.
                            if (v == 0)
                            {
                                trv2_s.PTYPE = "u";
                                tri_s.MAXLAT = (float)vertex.Y;     //: BG query
                                tri_s.MINLAT = (float)vertex.Y;    //: BG query
                                tri_s.MAXLON = (float)vertex.X;    //: BG query
                                tri_s.MINLON = (float)vertex.X;    //: BG query
                            }
                            tri_s.MAXLAT = Math.Max((float)vertex.Y, tri_s.MAXLAT);  //: MAXLAT Nu
                            tri_s.MINLAT = Math.Min((float)vertex.Y, tri_s.MINLAT);   //: MINLAT Nu
                            tri_s.MAXLON = Math.Max((float)vertex.X, tri_s.MAXLON);  //: MAXLON Nu
                            tri_s.MINLON = Math.Min((float)vertex.X, tri_s.MINLON);  //: MINLON Nu

                            // Columns are listed explicitly here, so their order matches the
                            // values that follow; SVCLASS and SECTEXT are quoted as text.
                            szSql = "insert into " + comboBoxDS.Text;
                            szSql += "_TRV2 (REFNUM, SNO, PTNUM, PTYPE, LAT, LON, SVCLASS, SECNUM, SECTEXT) " +
                                "values (" + trv2_s.REFNUM + "," + trv2_s.SNO + "," + trv2_s.PTNUM + ",'" + trv2_s.PTYPE + "'," +
                                trv2_s.LAT + "," + trv2_s.LON + ",'" + trv2_s.SVCLASS + "'," + trv2_s.SECNUM + ",'" + trv2_s.SECTEXT + "')";

                            bOK = m_dbOracle.InsertRecordToTable(szSql);
                            // A failed vertex insert ends this part's vertex loop, but the TRI row
                            // is still attempted.
                            if(bOK == false)
                            {
                                break;
                            }
                        }
                        // One TRI row per part, holding the bounds gathered from its vertices.
                        // Only TRKEY has its quotes doubled.
                        szSql = "insert into " + comboBoxDS.Text;
                        szSql += "_TRI (REFNUM, MAXLON, MINLON, MAXLAT, MINLAT, TRKEY, SVCLASS, AREACODE, REGFLAG, EDITFLAG) " +
                            "values (" + tri_s.REFNUM + "," + tri_s.MAXLON + "," + tri_s.MINLON + "," + tri_s.MAXLAT + "," + tri_s.MINLAT +
                            ",'" + tri_s.TRKEY.Replace("'", "''") + "','" + tri_s.SVCLASS + "','" + tri_s.AREACODE + "','" + tri_s.REGFLAG + "','" + tri_s.EDITFLAG + "')";

                        m_cEgLog.LogMsg(szSql);
                        bOK = m_dbOracle.InsertRecordToTable(szSql);
                        // A failed TRI insert skips the remaining parts of this shape and
                        // continues with the next shape; bGood stays true.
                        if (bOK == false)
                        {
                            break;
                        }

                    } // Parts

                    m_cEgLog.LogMsg("  **********");
                    nRed++;

                } // Sectors

                cTownshipFile.Dispose();
            } // else
            return bGood;

        }

        /// <summary>
        /// Checks the lease file without writing to the database. It logs each shape's attribute
        /// values, and every vertex of multi-part shapes, then compares each field's name and type
        /// against fixed lists. Any unknown name or type shows a message and makes the result
        /// false.
        /// </summary>
        private bool LoadTobinLeaseShape()   /* sender */
        {
            button_Load.UseWaitCursor = true;
            bool bGood = true;
            m_cEgLog.LogMsg("LoadTobinLeaseShape-" + m_strFileName);

            string szErrMsg;
            AccessModes eMode = AccessModes.END;
            ShapeFile cLeaseTractFile = ShapeFile.Open(m_strFileName, eMode, out szErrMsg);
            // On an open failure, the reason is logged and shown, and false is returned.
            if (null == cLeaseTractFile)
            {
                m_cEgLog.LogMsg("LoadTobinLeaseShape-Error-" + szErrMsg, 0);
                MessageBox.Show(szErrMsg);
                bGood = false;
            }
            else
            {
                List<Shape> list = new List<Shape>(cLeaseTractFile.GetAllShapes());
                int nFieldCnt = cLeaseTractFile.Attributes.Length;
                int nCnt = list.Count;

                m_cEgLog.LogMsg("#Fields, " + nFieldCnt.ToString(),0);
                m_cEgLog.LogMsg("#Records, " + nCnt.ToString(),0);
               
                // A file with no fields only triggers a warning; processing continues.
                if (nFieldCnt < 1)
                {
                    MessageBox.Show("There is not any field information");
                }
                // With no records, the field definitions are logged by type before returning
                // false.
                if (nCnt < 1)
                {
                    MessageBox.Show("There is not any data record");
                    for (int j = 0; j < nFieldCnt; j++)
                    {
                        AttributeDefinition attribDef = cLeaseTractFile.Attributes[j];
                        switch (attribDef.Type)
                        {
                            case AttributeTypes.STRING:
                                m_cEgLog.LogMsg("STRING, " + attribDef.Name,0);
                                break;

                            case AttributeTypes.INTEGER:
                                m_cEgLog.LogMsg("INTEGER, " + attribDef.Name, 0);
                                break;

                            case AttributeTypes.DOUBLE:
                                m_cEgLog.LogMsg("DOUBLE, " + attribDef.Name, 0);
                                break;

                            default:
                                m_cEgLog.LogMsg("UNKNOWN, " + attribDef.Name,0);
                                break;
                        }

                    }
                    cLeaseTractFile.Dispose(); // no record to check the field names on
                    return false;
                }

                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 2)
                    {
                        m_cEgLog.Diagnostics = true;
                    }

                    Shape cShape = list[i];
                    // Traverse all attributes in this sector
                    for (int j = 0; j < nFieldCnt; j++)
                    {
                        AttributeDefinition attribDef = cLeaseTractFile.Attributes[j];
                        // The value is logged even when it is null; string concatenation then adds
                        // nothing for it.
                        object attribVal = cShape.GetAttribute(attribDef);

                        switch (attribDef.Type)
                        {
                            case AttributeTypes.STRING:
                                m_cEgLog.LogMsg("STRING, " + attribDef.Name + "," + attribVal,0);
                                break;

                            case AttributeTypes.INTEGER:
                                m_cEgLog.LogMsg("INTEGER, " + attribDef.Name + "," + attribVal, 0);
                                break;

                            case AttributeTypes.DOUBLE:
                                m_cEgLog.LogMsg("DOUBLE, " + attribDef.Name + "," + attribVal, 0);
                                break;

                            default:
                                m_cEgLog.LogMsg("UNKNOWN, " + attribDef.Name,0);
                                break;
                        }
                    } // Attributes

                    // Traverse all parts in this sector
                    Shape.PartList partList = cShape.Parts;
                    int nParts = partList.Count;
                    for (int part = 0; part < nParts; part++)
                    {
                        Shape.Part part2 = partList[part];
                        int nVertexCnt = part2.Count;

                        ShapeTypes shapeType = cShape.Type;
                        m_cEgLog.LogMsg(shapeType.ToString() + "," + nVertexCnt.ToString() + " pts",0);

                        // Traverse all vertexes in a part
                        for (int v = 0; v < nVertexCnt; v++)
                        {
                            Vertex vertex = part2[v];
                            // Vertex coordinates are logged only for shapes with more than one
                            // part; single-part shapes log just their point count.
                            if (nParts > 1)
                            {
                                m_cEgLog.LogMsg(vertex.X.ToString() + " , " + vertex.Y.ToString(),0);
                            }
                        }
                    } // Parts

                    m_cEgLog.LogMsg("  **********",0);
                }

                // Retrieve Table definitions
                for (int i = 0; i < cLeaseTractFile.Attributes.Length; i++)
                {
                    // Names are checked per type, so a known name stored under another type fails.
                    // Example: AREA stored as STRING shows "Unknown field name-string type-AREA".
                    // AGENCY_ID, APPRAISAL_ and REVISION_T are accepted as both STRING and
                    // INTEGER.
                    AttributeDefinition attribDef = cLeaseTractFile.Attributes[i];
                    Shape cShape = list[0];
                    object attribVal = cShape.GetAttribute(attribDef);
                    switch (attribDef.Type)
                    {
                        case AttributeTypes.STRING:
                            m_cEgLog.LogMsg("STRING, " + attribDef.Name,0);
                            switch (attribDef.Name)
                            {
                                case "LCN": 
                                case "LCN_KEY":
                                case "PTCN":
                                case "AGENCY_ID": 
                                case "APPRAISAL_":
                                case "REVISION_T":
                                case "TERM_UNIT":
                                case "PCN":
                                case "STATUS_TR":
                                case "LTCN": 
                                case "LESSOR_NAM":
                                case "ADDID_EE": 
                                case "UNIT_DEPTH": 
                                case "FROM_FORM":
                                case "FROM_FORM_": 
                                case "IND_FROM":
                                case "TO_FORM":
                                case "TO_FORM_NA": 
                                case "IND_TO": 
                                case "RESTRICT_D": 
                                    break;

                                default:
                                    // Each unknown field shows its own message box, and the loop
                                    // goes on, so every unknown field in the file is reported.
                                    bGood = false;
                                    MessageBox.Show("Unknown field name-string type-" + attribDef.Name);
                                    break;

                            }
                            break;

                        case AttributeTypes.INTEGER:
                            m_cEgLog.LogMsg("INTEGER, " + attribDef.Name,0);
                            switch (attribDef.Name)
                            {
                                case "TRACT_":   
                                case "TRACT_ID":  
                                case "POLY_SEQ_I": 
                                case "AGENCY_ID": 
                                case "APPRAISAL_":
                                case "REVISION_T":
                                case "AGENCY_TYP":
                                case "ATTRIBUTE_": 
                                case "REVISION_D":
                                case "OWN_DATE": 
                                case "CAPTURE_DA": 
                                case "LEASE_":
                                case "LEASE_ID": 
                                    break;

                                default:
                                    bGood = false;
                                    MessageBox.Show("Unknown field name-integer type-" + attribDef.Name);
                                    break;
                            }
                            break;

                        case AttributeTypes.DOUBLE:
                            m_cEgLog.LogMsg("Double, " + attribDef.Name,0);
                            switch (attribDef.Name)
                            {
                                case "AREA":
                                case "PERIMETER": 
                                case "DEED_ACRES":
                                case "CALC_ACRES": 
                                case "SW_LAT_OWN": 
                                case "SW_LONG_OW":
                                case "NE_LAT_OWN": 
                                case "NE_LONG_OW": 
                                    break;

                                default:
                                    bGood = false;
                                    MessageBox.Show("Unknown field name-double type-" + attribDef.Name);
                                    break;
                            }
                            break;

                        default:
                            // A field whose type is not STRING, INTEGER or DOUBLE fails regardless
                            // of its name.
                            bGood = false;
                            MessageBox.Show("Unknown type");
                            break;
                    }
                    
                }

                cLeaseTractFile.Dispose();
            }
            return bGood;
        }

        private bool LoadOwnerShipShape() /* sender */
        { 
            bool bGood = true;
            
            return bGood;
        }

        private bool LoadTobinWellsShape() /* sender */
        {
            bool bGood = true;
            return bGood;
        }

        private bool LoadTobinASCIIFile()
        {
            bool bGood = true;
            return bGood;
        }

        /// <summary>
        /// OOSA load used by button_Load_Click. It creates its own loader rather than using
        /// cOOSADlg, hands over the login, file and DS name, and returns true once the thread
        /// starts.
        /// </summary>
        private bool LoadTobinOOSA3()
        {
            bool bGood = true;
            string ds = this.comboBoxDS.Text;

            EgOOSALoader oosaLoader = new EgOOSALoader();
            oosaLoader.ThreadWithState(m_strUID, m_strPW, m_strServer, m_strFileName,ds);
            Thread newThread = new Thread(oosaLoader.ThreadProc);
            newThread.Start();
            return bGood;
        }

        /// <summary>
        /// SCOUT load, built the same way as LoadTobinOOSA3, with its own loader on a new thread;
        /// the result says only that the thread started.
        /// </summary>
        private bool LoadTobinSCOUT()
        {
            bool bGood = true;
            string ds = this.comboBoxDS.Text;

            EgScoutLoader scoutLoader = new EgScoutLoader();
            scoutLoader.ThreadWithState(m_strUID, m_strPW, m_strServer, m_strFileName, ds);
            Thread newThread = new Thread(scoutLoader.ThreadProc);
            newThread.Start();
            return bGood;
        }


        private void LoadTobinOOSA2(object obj)
        {
            // Off the UI thread, it re-enters itself through Invoke and returns, so cOOSADlg is
            // always shown from the UI thread.
            if (this.InvokeRequired)
            {
                ObjectDelegate cb = new ObjectDelegate(LoadTobinOOSA2);
                this.Invoke(cb, new object[] { obj });
                return;
            }

            // Reuses the field's existing loader instance; login, DS name and file are set on it
            // before each show.
            cOOSADlg.SetLogin(m_strUID, m_strPW, m_strServer);
            cOOSADlg.Dataset = comboBoxDS.Text;
            cOOSADlg.Filename = m_strFileName;
            cOOSADlg.ShowDialog();
        }

        private void LoadTobinOOSA()
        {

            // A new loader replaces cOOSADlg each time, so settings from an earlier show are not
            // kept.
            cOOSADlg = new EgOOSALoader();

            cOOSADlg.SetLogin(m_strUID, m_strPW, m_strServer);
            cOOSADlg.Dataset = comboBoxDS.Text;
            cOOSADlg.Filename = m_strFileName;
            cOOSADlg.ShowDialog();
        }



        /// <summary>
        /// Also called directly by buttonFileBrowser_Click right after a file is chosen, so loading
        /// starts as soon as a file is picked.
        /// </summary>
        private void button_Load_Click(object sender, EventArgs e)
        {
            m_cEgLog.Diagnostics = true;
            m_cEgLog.LogMsg("button_Load_Click-" + m_strFileName,1);
            // Defaults to appending. It is cleared only if the user answers No below.
            m_bApendData = true;

            string ds = this.comboBoxDS.Text;
            string szMsg;
            if (m_strListDS != null)
            {
                // The question is asked only when the upper-cased typed name is already in the DS
                // list and no fresh clone was made. Answering No leaves both flags false, which
                // makes the in-process loaders recreate their tables.
                if (m_strListDS.Contains(ds.ToUpper()) && m_bFreshTable == false)
                {
                    szMsg = "Existing table contains data! Do you want to append data to the existing table ? ";
                    DialogResult result1 = MessageBox.Show(szMsg, "Recreate Table", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result1 == DialogResult.No)
                    {
                        m_bApendData = false;
                    }
                }
            }

            button_Load.Enabled = false;
            bool bGood = false;
            // Update repaints the disabled button before a synchronous loader blocks the UI
            // thread.
            this.Update();
            this.UseWaitCursor = true;
            // Township, survey, OOSA and SCOUT start worker threads and return at once; lease runs
            // here on the UI thread. Types without a case, such as culture and the DNR types,
            // leave bGood false.
            switch (m_eLoadType)
            {
                case CommonType.LoadType.LOAD_TOBIN_LEASE_SHAPE:
                    bGood = LoadTobinLeaseShape();
                    break;
                case CommonType.LoadType.LOAD_TOBIN_OWNERSHIP_SHAPE:
                    bGood = LoadOwnerShipShape();
                    break;
                case CommonType.LoadType.LOAD_TOBIN_WELLS_SHAPE:
                    bGood = LoadTobinWellsShape();
                    break;
                case CommonType.LoadType.LOAD_TOBIN_TOWNSHIP_SHAPE:
                    bGood = LoadTobinTownshipShape4();
                    break;

                case CommonType.LoadType.LOAD_TOBIN_SURVEY_SHAPE:
                    bGood = LoadTobinSurveyShape2();
                    break;

                case CommonType.LoadType.LOAD_TOBIN_BAS_FILE:
                case CommonType.LoadType.LOAD_TOBIN_WCS_FILE:
                    bGood = LoadTobinASCIIFile();
                    break;
  
                case CommonType.LoadType.LOAD_OOSA:
                    bGood = LoadTobinOOSA3();
                    break;

                case CommonType.LoadType.LOAD_SCOUT:
                    bGood = LoadTobinSCOUT();
                    break;

                default:
                    break;
            }


            // Load is re-enabled only after a failure so the user can retry, and Create DS is
            // enabled only after a success. Example: LOAD_TOBIN_CULTURE_SHAPE has no case, so
            // bGood stays false, Load is re-enabled and Create DS is disabled.
            button_Load.Enabled = (!bGood) ? true : false;
            this.UseWaitCursor = false;
            buttonCreateDS.Enabled = bGood;


        }

        /// <summary>
        /// Lets the caller set the description label's text.
        /// </summary>
        public void SetEGText(string szText)
        {
            this.label_Description.Text = szText;
        }




        #region PROPERTY
        /// <summary>
        /// Read once in FileSelectDialog_Load, so changes after the form has loaded have no effect.
        /// </summary>
        public int MainSelection
        {
            get { return m_MainSelect; }
            set { m_MainSelect = value; }
        }

        /// <summary>
        /// Interpreted against a different enum for each main choice; like MainSelection, it is
        /// read only at load.
        /// </summary>
        public int SubSelection
        {
            get { return m_SubSelect; }
            set { m_SubSelect = value; }
        }

        #endregion
        /// <summary>
        /// Gives a file-name pattern per load type: "*twp.*" for township and "*.*" for every other
        /// type, including default.
        /// </summary>
        private String GetFilenameSuffix()
        {
            String strSuffix;
            switch (m_eLoadType)
            {
                case CommonType.LoadType.LOAD_TOBIN_LEASE_SHAPE:
                    strSuffix = "*.*";
                    break;
                case CommonType.LoadType.LOAD_TOBIN_OWNERSHIP_SHAPE:
                    strSuffix = "*.*";
                    break;
                case CommonType.LoadType.LOAD_TOBIN_WELLS_SHAPE:
                    strSuffix = "*.*";
                    break;
                case CommonType.LoadType.LOAD_TOBIN_TOWNSHIP_SHAPE:
                    strSuffix = "*twp.*";
                    break;

                case CommonType.LoadType.LOAD_TOBIN_SURVEY_SHAPE:
                    strSuffix = "*.*";
                    break;

                case CommonType.LoadType.LOAD_TOBIN_CULTURE_SHAPE:
                    strSuffix = "*.*";
                    break;
                case CommonType.LoadType.LOAD_TOBIN_BAS_FILE:
                    strSuffix = "*.*";
                    break;
                case CommonType.LoadType.LOAD_TOBIN_WCS_FILE:
                    strSuffix = "*.*";
                    break;

                case CommonType.LoadType.LOAD_DNR_TOBIN_TOWNSHIPS:
                    strSuffix = "*.*";
                    break;
                case CommonType.LoadType.LOAD_DNR_TOBIN_SURVEYS:
                    strSuffix = "*.*";
                    break;
                case CommonType.LoadType.LOAD_DNR_TIDELAND_COUNTY:
                    strSuffix = "*.*";
                    break;

                case CommonType.LoadType.LOAD_DNR_TIDELAND_PLATS:
                    strSuffix = "*.*";
                    break;
                case CommonType.LoadType.LOAD_DNR_TIDELAND_STATE:
                    strSuffix = "*.*";
                    break;
                case CommonType.LoadType.LOAD_DNR_TOBIN_WELLS:
                    strSuffix = "*.*";
                    break;
                case CommonType.LoadType.LOAD_DNR_DEPTH_DATA:
                    strSuffix = "*.*";
                    break;
                case CommonType.LoadType.LOAD_DNR_LEASE_FIELDS:
                    strSuffix = "*.*";
                    break;
                case CommonType.LoadType.LOAD_DNR_HUISCH_LOCATIONS:
                    strSuffix = "*.*";
                    break;
                case CommonType.LoadType.LOAD_DNR_MINERAL_CONTROL:
                    strSuffix = "*.*";
                    break;
                default:
                    strSuffix = "*.*";
                    break;
            }
            return strSuffix;
        }

        /// <summary>
        /// Returns "OOSA" for the OOSA load type and "N/A" for every other type.
        /// </summary>
        private string GetParentDataset()
        {
            string strData = "";

            switch (m_eLoadType)
            {
                case CommonType.LoadType.LOAD_OOSA:
                    strData = "OOSA"; 
                    break;


                default:
                    strData = "N/A";
                    break;
            }
            return strData;
        }

        /// <summary>
        /// Table prefixes for a load type. PopulateDS uses only the first entry, while Create DS
        /// clones all of them. Types without a case get an empty list, which makes
        /// buttonCreateDS_Click return before asking anything.
        /// </summary>
        public List<string> GetDSPrefix(CommonType.LoadType eLoadType)
        {
            List<string> strList = new List<string>();
            switch (eLoadType)
            {
                case CommonType.LoadType.LOAD_TOBIN_LEASE_SHAPE:
                    strList.Add("LEH");
                    break;
                case CommonType.LoadType.LOAD_TOBIN_OWNERSHIP_SHAPE:
                    strList.Add("LEH");

                    break;
                case CommonType.LoadType.LOAD_TOBIN_WELLS_SHAPE:
                    strList.Add("WELL_HDR");

                    break;
                case CommonType.LoadType.LOAD_TOBIN_TOWNSHIP_SHAPE:
                    strList.Add("TRI");
                    strList.Add("TRV");
                    strList.Add("TRV2");
                    break;

                case CommonType.LoadType.LOAD_TOBIN_SURVEY_SHAPE:
                    strList.Add("SAI");
                    strList.Add("SAV");
                    break;
                case CommonType.LoadType.LOAD_TOBIN_CULTURE_SHAPE:
                    strList.Add("CUI");
                    strList.Add("CUV");
                    break;
                case CommonType.LoadType.LOAD_DNR_TOBIN_TOWNSHIPS:
                    strList.Add("TRI");
                    strList.Add("TRV");
                    break;
 
                // SCOUT and OOSA share these fourteen prefixes. Create DS passes the whole list in
                // one CreateCloneDS call with "OOSA" as the parent.
                case CommonType.LoadType.LOAD_SCOUT:
                case CommonType.LoadType.LOAD_OOSA:
                    strList.Add("WELL_HDR");
                    strList.Add("WEH_HDR");
                    strList.Add("WELL_OFFSHORE");
                    strList.Add("WELL_LOC");
                    strList.Add("WELL_COMM");
                    strList.Add("WELL_ONSHORE");
                    strList.Add("WELL_ONSTEXAS");
                    strList.Add("WEH_SPBHLOC");
                    strList.Add("WEH_ABHLOC");
                    strList.Add("WEH_CASE_INFO");
                    strList.Add("WEH_CASCOMP");
                    strList.Add("WEH_COMP_INFO");
                    strList.Add("WEH_DRLG");
                    strList.Add("WEH_MAINT");
                    break;

                default:
                    break;

            }
            return strList;
        }

        /// <summary>
        /// Fills the DS combo for the current load type. Example: for survey, the first prefix is
        /// "SAI", so GetDatasets("SAI") supplies the names. It returns true only when the
        /// connection call succeeded and at least one name came back.
        /// </summary>
        private bool PopulateDS()
        {
            int iCount = 0;
            List<string> strList = GetDSPrefix(m_eLoadType);
            string strDS = "";
            bool bOK = false;
            if (strList != null)
            {
                iCount = strList.Count;
                if(iCount > 0)
                {
                    strDS = strList[0];
                }
            }

            // Clears the typed text before the list is reloaded.
            this.comboBoxDS.ResetText();
            if (this.m_strListDS != null && this.m_strListDS.Count > 0)
            {
                // Empties the old list object, which may still be the combo's DataSource, before a
                // new list replaces the field.
                this.m_strListDS.Clear();
            }
            // If the connect call reports failure, m_strListDS is left as the emptied old list and
            // false is returned.
            if (MakeOracleConnection())
            {
                m_strListDS = m_dbOracle.GetDatasets(strDS);
                iCount = m_strListDS.Count;
                if (iCount > 0)
                {
                    // Binding selects the first item, so m_GoodTable becomes the first name in the
                    // list.
                    this.comboBoxDS.DataSource = m_strListDS;
                    bOK = true;
                    m_GoodTable = this.comboBoxDS.Text;
                }
            }
            return bOK;
        }

        /// <summary>
        /// Connects through the native library, then reads the login string in two steps: first its
        /// length, then its bytes. From the parsed parts it builds a new DBMgrOracle, and it
        /// returns the native connect result.
        /// </summary>
        private bool MakeOracleConnection()
        {
            bool bDBGood = false;

            bDBGood = EGLib_ConnectDB(true);

            int[] nSize = new int[1];
            nSize[0] = 0;
            // nSize[0] comes back as the byte count used to size the buffer for GetLoginInfo.
            GetLoginInfoLength(0, nSize);
            Byte[] buffer = new Byte[nSize[0]];
            GetLoginInfo(buffer, nSize);


            // Parse User:PW:Srv
            String key = "\\";
            // Bytes are decoded as ASCII and split on backslashes. Example: "a\b\c" gives user a,
            // password b and server c. Extra parts are ignored, and fewer than three leave the
            // previous values in place.
            String data = System.Text.Encoding.ASCII.GetString(buffer);
            String[] strInfo = data.Split(key.ToCharArray());
            int nCnt = strInfo.Length;
            if (nCnt >= 3)
            {
                m_strUID = strInfo[0];
                m_strPW = strInfo[1];
                m_strServer = strInfo[2];
            }

            // The manager is built even when the connect call returned false or the parse left the
            // login fields unchanged.
            m_dbOracle = new DBMgrOracle(m_strUID, m_strPW, m_strServer);
            object oraConnection = m_dbOracle.M_oraConnection;

            return bDBGood;
        }

        private void comboBoxDS_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter drops the text highlight and moves focus to Create DS without running the
            // match check below.
            if (e.KeyCode == Keys.Enter)
            {
                this.comboBoxDS.Select(0, 0);
                buttonCreateDS.Focus();
                return;
            }
            string strData = this.comboBoxDS.Text;
            if (null != m_strListDS)
            {
                // An exact match with an existing name (after upper-casing) labels the button
                // "Recreate DS" and opens the list; any other text labels it "Create DS" and
                // closes the list.
                if (m_strListDS.Contains(strData.ToUpper()))
                {
                    this.buttonCreateDS.Text = "Recreate DS";
                    this.comboBoxDS.DroppedDown = true;
                }
                else
                {
                    this.buttonCreateDS.Text = "Create DS";
                    this.comboBoxDS.DroppedDown = false;
                }

            }
            // After every other key, Load follows file readiness only, whatever the typed name is.
            this.button_Load.Enabled = m_bFileReady;
        }

        private void comboBoxDS_SelectedValueChanged(object sender, EventArgs e)
        {
            string strData = this.comboBoxDS.Text;
            if (null != m_strListDS)
            {
                // A match sets m_bDSExisted to true, but a miss here does not set it back to
                // false; only DropDownClosed clears it.
                if (m_strListDS.Contains(strData.ToUpper()))
                {
                    this.buttonCreateDS.Text = "Recreate DS";
                    this.m_bDSExisted = true;
                }
                else
                {
                    this.buttonCreateDS.Text = "Create DS";
                }
                // Create DS is enabled whenever a list exists, whether or not the name matched.
                buttonCreateDS.Enabled = true;
                this.comboBoxDS.Select(0, 0);
                buttonCreateDS.Focus();
            }

        }


        private void comboBoxDS_DropDownClosed(object sender, EventArgs e)
        {
            // Closing the drop-down always disables Load; picking a file or typing a key enables
            // it again.
            this.button_Load.Enabled = false;

            string strData = this.comboBoxDS.Text;
            if (null != m_strListDS)
            {
                // Sets the button label and m_bDSExisted in both directions from the current text.
                if (m_strListDS.Contains(strData.ToUpper()))
                {
                    this.buttonCreateDS.Text = "Recreate DS";
                    this.m_bDSExisted = true;
                }
                else
                {
                    this.buttonCreateDS.Text = "Create DS";
                    this.m_bDSExisted = false;
                }
            }
        }
 
        private void buttonFileBrowser_Click(object sender, EventArgs e)
        {
            string strFolder = "";
            RegistryKey baseKey = Registry.LocalMachine;
            // Reads a WORK_DIR value from this machine-wide key into strFolder when the key and
            // value exist.
            baseKey = baseKey.OpenSubKey(@"SOFTWARE\SOLLETRO\INTELLEX EXTENSION");
            if (baseKey != null)
            {
                if (baseKey.GetValue(@"WORK_DIR") != null)
                {
                    strFolder = baseKey.GetValue(@"WORK_DIR").ToString();
                    if (strFolder == null)
                    {
                        baseKey.Close();
                    }
                }
                baseKey.Close();
            }

            // Readiness is cleared before the dialog opens, so cancelling leaves Load disabled.
            m_bFileReady = false;
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            // OOSA and SCOUT take any file; every other type is limited to .SHP files.
            if (m_eLoadType == CommonType.LoadType.LOAD_OOSA || m_eLoadType == CommonType.LoadType.LOAD_SCOUT)
            {
                openFileDialog1.Title = "Text Files";
                openFileDialog1.Filter = "All files (*.*)|*.*";

            }
            else
            {
                openFileDialog1.Title = "Shape Files";
                openFileDialog1.Filter = "All files (*.SHP)|*.SHP";
            }

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string strFile = openFileDialog1.FileName;
                richTextFileBrowser.Clear();
                // Writing through SelectedText after Clear puts the full path into the box.
                richTextFileBrowser.SelectedText = strFile;
                m_strFileName = strFile;
                this.m_bFileReady = true;
                // Starts the load immediately. The line after this block then sets Load from
                // m_bFileReady, overriding what button_Load_Click left, so after a successful pick
                // Load ends enabled.
                button_Load_Click(sender, e);
            }
            button_Load.Enabled = m_bFileReady;
        }

        /// <summary>
        /// Clones the load type's tables into the name in the combo after a Yes/No confirmation,
        /// and records the outcome in m_bFreshTable.
        /// </summary>
        protected void buttonCreateDS_Click(object sender, EventArgs e)
        {
            // Reconnects first, which also replaces m_dbOracle; a failed connect returns before
            // any change.
            bool bCreated = MakeOracleConnection();
            if (bCreated == false)
            {
                return;
            }
            string strDataset = this.comboBoxDS.Text;
            List<string> strList = GetDSPrefix(m_eLoadType);
            int nCount = strList.Count;
            // The button's current label, "Create DS" or "Recreate DS", is placed in the
            // confirmation text.
            string clickButton =this.buttonCreateDS.Text;
            if (nCount < 1)
            {
                return;
            }

            string strMsg = "Are you sure that you want to " + clickButton 
            + " dataset " + strDataset.ToUpper();
            DialogResult result1 = MessageBox.Show(strMsg, "Create Dataset", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result1 == DialogResult.No)
            {
                return;
            }

            if (m_eLoadType == CommonType.LoadType.LOAD_OOSA || m_eLoadType == CommonType.LoadType.LOAD_SCOUT)
            {
                // OOSA and SCOUT make a single clone call, with "OOSA" as the parent and the whole
                // prefix list.
                bCreated = m_dbOracle.CreateCloneDS("OOSA", strDataset,strList);
            }
            else
            {
                string strParent = (m_strListDS.Count > 0) ? m_strListDS[0] : ""; // none: each prefix's own first dataset
                // Prefixes are cloned from last to first. For township that means TRV2, then TRV,
                // then TRI.
                for (int i = nCount - 1; i >= 0; i--)
                {
                    string strPrefix = strList[i];
                    if (result1 == DialogResult.Yes)
                    {
                        List<string> strTemp = m_dbOracle.GetDatasets(strPrefix);
                        int tmpCount = strTemp.Count;
                        if (tmpCount > 0)
                        {
                            // The parent comes from the first dataset found for this prefix. If
                            // there is none, the parent from the previous prefix, or the initial
                            // value, is used.
                            strParent = strTemp[0];
                        }

                        tmpCount = m_strListDS.Count;
                        if (tmpCount > 0)
                        {
                            // The combo is re-bound to m_strListDS on each pass, refreshing
                            // m_GoodTable from its text.
                            this.comboBoxDS.DataSource = m_strListDS;
                            bCreated = true;
                            m_GoodTable = this.comboBoxDS.Text;
                        }

                        // bCreated is overwritten on each pass, so only the last clone call, the
                        // first prefix in the list, decides m_bFreshTable.
                        bCreated = m_dbOracle.CreateCloneDS(strParent, strDataset,strPrefix);
                        buttonCreateDS.Enabled = false;
                        button_Load.Enabled = m_bFileReady;
                    }
                }
            }
            // A true value here makes the next Load skip both the append question and table
            // recreation.
            m_bFreshTable = bCreated;
        }
    }


       
}
