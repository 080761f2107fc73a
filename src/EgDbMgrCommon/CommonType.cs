/*
 * Declares the shared vocabulary of the loaders: enums that name each load choice and each kind of
 * source file, and plain value structs that each hold one record, from Oracle column info to
 * lease, survey, township and well rows. The structs only store fields, except that the lease
 * records can reset themselves through Initialize. Lease records embed a LEASE_HDR_STRUCT and the
 * casing and completion records embed a WEH_CASCOMP_STRUCT, so copying one of them copies the
 * nested record too. Because every type here is a struct or an enum, values pass by copy: changing
 * a struct taken out of a list or array leaves the stored element as it was.
 */
namespace EgDbMgrCommon
{
    /// <summary>
    /// Load choices, Oracle column info and the record structures that the loaders fill.
    /// </summary>
    public static class CommonType
    {
        #region Load choices
        /// <summary>
        /// Members have no explicit values, so they number from 0 in the order written: OWNERSHIP
        /// is 0, LOAD_TOBIN_LEASE_SHAPE 3, LOAD_DNR_TOBIN_TOWNSHIPS 11 and LOAD_SCOUT 22. Inserting
        /// or reordering a member shifts every later number, which matters wherever a value is
        /// stored, compared as an int or cast from one.
        /// </summary>
        public enum LoadType
        {
            OWNERSHIP,
            LEASE,
            PALEO,
            LOAD_TOBIN_LEASE_SHAPE,
            LOAD_TOBIN_OWNERSHIP_SHAPE,
            LOAD_TOBIN_WELLS_SHAPE,
            LOAD_TOBIN_TOWNSHIP_SHAPE,
            LOAD_TOBIN_CULTURE_SHAPE,
            LOAD_TOBIN_SURVEY_SHAPE,
            LOAD_TOBIN_BAS_FILE,
            LOAD_TOBIN_WCS_FILE,
            LOAD_DNR_TOBIN_TOWNSHIPS,
            LOAD_DNR_TOBIN_SURVEYS,
            LOAD_DNR_TIDELAND_COUNTY,
            LOAD_DNR_TIDELAND_PLATS,
            LOAD_DNR_TIDELAND_STATE,
            LOAD_DNR_TOBIN_WELLS,
            LOAD_DNR_DEPTH_DATA,
            LOAD_DNR_LEASE_FIELDS,
            LOAD_DNR_HUISCH_LOCATIONS,
            LOAD_DNR_MINERAL_CONTROL,
            LOAD_OOSA,
            LOAD_SCOUT
        }

        /// <summary>
        /// Five members valued 0 to 4 in order. default(E_EG_DBMGR_MAIN_SHAPEFILE_CHOICE) is
        /// LOAD_SHAPE_FILE, so an unset field of this type reads as that choice.
        /// </summary>
        public enum E_EG_DBMGR_MAIN_SHAPEFILE_CHOICE
        {
            LOAD_SHAPE_FILE,
            LOAD_ASCII_FILE,
            LOAD_SHAPE_LA_DEPT_NAT_RES,
            LOAD_WELL_LOG_OOSA,
            LOAD_WELL_SCOUT
        }

        /// <summary>
        /// Runs in the same order as the six LOAD_TOBIN_*_SHAPE members of LoadType, offset by 3:
        /// LA_TOBIN_WELLS is 2 and LOAD_TOBIN_WELLS_SHAPE is 5. The second pair is named
        /// differently (MINERAL_RIGHT against OWNERSHIP), so they line up only by position.
        /// </summary>
        public enum E_EG_DBMGR_TOBINshapeFile
        {
            LA_TOBIN_LEASE,
            LA_TOBIN_MINERAL_RIGHT,
            LA_TOBIN_WELLS,
            LA_TOBIN_TOWNSHIPS,
            LA_TOBIN_CULTURE_FEATURES,
            LA_TOBIN_SURVEYS
        }

        /// <summary>
        /// OG_TOBIN_103 is 0 and OG_TOBIN_109 is 1; the numbers in the names are not their values.
        /// </summary>
        public enum E_EG_DBMGR_TOBINasciiFile
        {
            OG_TOBIN_103,
            OG_TOBIN_109
        }

        /// <summary>
        /// Ten members in the same order as the LOAD_DNR_* run of LoadType, offset by 11:
        /// LA_DNR_DEPTH_DATA is 6 and LOAD_DNR_DEPTH_DATA is 17. The sixth member is LA_TOBIN_WELLS
        /// (5), which sits where LOAD_DNR_TOBIN_WELLS (16) does. E_EG_DBMGR_TOBINshapeFile also has
        /// an LA_TOBIN_WELLS, valued 2, so the bare name needs its enum qualifier.
        /// </summary>
        public enum E_EG_DBMGR_LA_DeptNatRes
        {
            LA_DNR_TOBIN_TOWNSHIPS,
            LA_DNR_TOBIN_SURVEYS,
            LA_DNR_TIDELAND_COUNTY,
            LA_DNR_TIDELAND_PLATS,
            LA_DNR_TIDELAND_STATE,
            LA_TOBIN_WELLS,
            LA_DNR_DEPTH_DATA,
            LA_DNR_LEASE_FIELDS,
            LA_DNR_HUISCH_LOCATIONS,
            LA_DNR_MINERAL_CONTROL
        }
        #endregion

        #region Database
        /// <summary>
        /// Name, type and value all travel as text, so numeric and date values must be formatted by
        /// whoever fills the struct and parsed by whoever reads it. In a default instance all three
        /// are null, not empty.
        /// </summary>
        public struct ORACLE_COLUMN_INFO
        {
            public string ColName;
            public string ColType;
            public string ColValue;
        }

        public struct EG_AREACODE_STRUCT
        {
        }

        public struct EGI_OPERATORS_STRUCT
        {
            public string CODE;
            public string NAME;
        }

        /// <summary>
        /// nRecords and nFields start at 0 and Filename and Type at null until a loader sets them.
        /// </summary>
        public struct FILE_INFO_STRUCT
        {
            public string Filename;
            public string Type;
            public int nRecords;
            public int nFields;
        }
        #endregion

        #region Lease
        /// <summary>
        /// Embedded as hdr in five of the six lease records, every one except LEASE_LEL_STRUCT. Its
        /// fields default to null, false, 0 and 0, and each record's Initialize restores those
        /// defaults along with the rest of the record.
        /// </summary>
        public struct LEASE_HDR_STRUCT
        {
            public string LCN;
            public bool LCN_EXIST;
            public int oldREFNUM;
            public int newREFNUM;
        }

        /// <summary>
        /// Holds both hdr.LCN and its own LCN; nothing here keeps the two equal, so code that reads
        /// both must set both. Coordinates and amounts are double, while the *_DATE, REVISION_D and
        /// CAPTURE_DA fields are plain ints whose encoding depends on the loader that fills them.
        /// </summary>
        public struct LEASE_LEH_STRUCT
        {
            public LEASE_HDR_STRUCT hdr;
            public string LCN;
            public string AREACODE;
            public string AGENCY_ID;
            public string APPRAISAL_;
            public string REVISION_T;
            public string TERM_UNIT;
            public string LSE_TYPE;
            public string OPN;
            public int OPC;
            public double DEED_ACRES;
            public double CALC_ACRES;
            public double SW_LAT_LSE;
            public double SW_LONG_LS;
            public double NE_LAT_LSE;
            public double NE_LONG_LS;
            public double BONUS_AMT;
            public double RENT_AMT;
            public double ROY_PERCEN;
            public int AGENCY_TYP;
            public int ATTRIBUTE_;
            public int REVISION_D;
            public int NUM_TRACTS;
            public int EFF_DATE;
            public int EXPR_DATE;
            public int INSTR_DATE;
            public int CAPTURE_DA;
            public int TERM_DATE;

            /// <summary>
            /// Assigning a new instance to this resets every field to its default in one step, the
            /// nested hdr included: strings become null, numbers 0 and LCN_EXIST false. If one
            /// variable is reused across records without this call, the previous record's values
            /// stay in any field the next record leaves unset. Called on a copy, it resets only
            /// that copy.
            /// </summary>
            public void Initialize()
            {
                this = new LEASE_LEH_STRUCT();
            }
        }

        /// <summary>
        /// The only lease record without hdr. LAT and LON are double, whereas the survey, township
        /// and well coordinates below are float.
        /// </summary>
        public struct LEASE_LEL_STRUCT
        {
            public int REFNUM;
            public int PTNUM;
            public double LAT;
            public double LON;
        }

        public struct LEASE_LSE_STRUCT
        {
            public LEASE_HDR_STRUCT hdr;
            public double AREA;
            public double PERIMETER;
            public int LEASE_;
            public int LEASE_ID;

            /// <summary>
            /// Resets this record and its hdr to defaults in the same way; the LSR, LTR and LSS
            /// records do likewise.
            /// </summary>
            public void Initialize()
            {
                this = new LEASE_LSE_STRUCT();
            }
        }

        /// <summary>
        /// Shares LTCN, UNIT_DEPTH, LCN_KEY, GROUP_ID, DATE_OPEN, DATE_CLOSE, FROM_DEPTH and
        /// TO_DEPTH, with the same types, with LEASE_LSS_STRUCT. The two differ in the name field
        /// and in their interest amounts.
        /// </summary>
        public struct LEASE_LSR_STRUCT
        {
            public LEASE_HDR_STRUCT hdr;
            public string LTCN;
            public string LESSOR_NAM;
            public string UNIT_DEPTH;
            public string TO_FORM;
            public string TO_FORM_NA;
            public string IND_TO;
            public string RESTRICT_D;
            public string LCN_KEY;
            public string FROM_FORM;
            public string FROM_FORM_;
            public string IND_FROM;
            public string ADDRESS_ID;
            public int GROUP_ID;
            public int DATE_OPEN;
            public int DATE_CLOSE;
            public int FROM_DEPTH;
            public int TO_DEPTH;
            public double MIN_INT;

            public void Initialize()
            {
                this = new LEASE_LSR_STRUCT();
            }
        }

        public struct LEASE_LTR_STRUCT
        {
            public LEASE_HDR_STRUCT hdr;
            public string LCN_KEY;
            public string LTCN;
            public double AREA;
            public double PERIMETER;
            public int TRACT_;
            public int TRACT_ID;
            public int POLY_SEQ_I;

            public void Initialize()
            {
                this = new LEASE_LTR_STRUCT();
            }
        }

        public struct LEASE_LSS_STRUCT
        {
            public LEASE_HDR_STRUCT hdr;
            public string LTCN;
            public string LESSEE_NAM;
            public string UNIT_DEPTH;
            public string LCN_KEY;
            public int GROUP_ID;
            public int DATE_OPEN;
            public int DATE_CLOSE;
            public int FROM_DEPTH;
            public int TO_DEPTH;
            public double WORK_INT;
            public double ORR_INT;
            public double NET_ACRES;
            public double NRI_ASIGN;

            public void Initialize()
            {
                this = new LEASE_LSS_STRUCT();
            }
        }
        #endregion

        #region Survey and township
        /// <summary>
        /// The bounds and the SC, AB and SU groups of latitude, longitude, angle and THT values are
        /// float. A float keeps about seven significant digits, so a longitude near -91 is stored
        /// in steps of about 0.0000076 degrees; widening it to double later does not bring back
        /// digits lost when it was assigned.
        /// </summary>
        public struct SAI_STRUCT
        {
            public int REFNUM;
            public string SVCLASS;
            public float MAXLAT;
            public float MINLAT;
            public float MAXLON;
            public float MINLON;
            public string SUBCLASS;
            public string AREACODE;
            public string SECTION;
            public string NCTNAM;
            public string SURVEY;
            public string RR_DISTRICT;
            public float SCLAT;
            public float SCLON;
            public float ABLAT;
            public float ABLON;
            public float SULAT;
            public float SULON;
            public float SCANG;
            public float ABANG;
            public float SUANG;
            public float SCTHT;
            public float ABTHT;
            public float SUTHT;
        }

        public struct SAV_STRUCT
        {
            public int REFNUM;
            public int PTNUM;
            public string PTYPE;
            public float LAT;
            public float LON;
        }

        /// <summary>
        /// Shares REFNUM, SVCLASS, AREACODE and the four float bounds, with the same names and
        /// types, with SAI_STRUCT.
        /// </summary>
        public struct TRI_STRUCT
        {
            public int REFNUM;
            public string SVCLASS;
            public string EDITFLAG;
            public string REGFLAG;
            public string TRKEY;
            public string AREACODE;
            public float MAXLAT;
            public float MINLAT;
            public float MAXLON;
            public float MINLON;
        }

        /// <summary>
        /// Has the SAV_STRUCT fields plus SNO, SVCLASS, SECNUM and SECTEXT; LAT and LON are float,
        /// as in SAV_STRUCT.
        /// </summary>
        public struct TRV2_STRUCT
        {
            public int REFNUM;
            public int SNO;
            public int PTNUM;
            public string PTYPE;
            public float LAT;
            public float LON;
            public string SVCLASS;
            public int SECNUM;
            public string SECTEXT;
        }
        #endregion

        #region Wells
        /// <summary>
        /// A float pair, so it has the same precision limit as the survey structs.
        /// </summary>
        public struct LAT_LON_STRUCT
        {
            public float LAT;
            public float LON;
        }

        /// <summary>
        /// TD_DATE and SUSP_DATE are strings while the depth fields are ints. HORIZONTAL, SUBSALT,
        /// EXPLORATRY and PLUG are strings too, so any test of them compares text.
        /// </summary>
        public struct WEH_HDR_STRUCT
        {
            public int REFNUM;
            public string WELL_ID;
            public int SEQNUM;
            public string WELLKEY;
            public string FIELD_DESC;
            public string PERMIT_NUM;
            public string TD_DATE;
            public string SUSP_DATE;
            public int PROP_TVD;
            public int ATD_OH;
            public int ATD_ST1;
            public int ATD_ST2;
            public int ATD_ST3;
            public int ATD_ST4;
            public int ATD_ST5;
            public int ATD_ST6;
            public int PLGBK_TD;
            public int PROP_MD;
            public int DEEPEST_MD;
            public int PRES_ATD;
            public string HORIZONTAL;
            public string SUBSALT;
            public string EXPLORATRY;
            public string PLUG;
        }

        /// <summary>
        /// OPERATOR_CODE is an int here, but EGI_OPERATORS_STRUCT holds CODE as a string, so
        /// matching the two needs a conversion; an unset OPERATOR_CODE reads as 0.
        /// </summary>
        public struct WELL_HDR_STRUCT
        {
            public int REFNUM;
            public string WELL_ID;
            public string WELL_TYPE;
            public string WELL_NUMBER;
            public int OPERATOR_CODE;
            public string COMP_DATE;
            public string SPUD_DATE;
            public string RIGOPER;
            public string RIGNAME;
            public string FIELD_NAME;
        }

        public struct WELL_LOC_STRUCT
        {
            public int REFNUM;
            public int PRIORITY;
            public string LOCATION_TYPE;
            public float SURF_LAT27;
            public float SURF_LONG27;
            public float BOTT_LAT27;
            public float BOTT_LONG27;
        }

        public struct WELL_OFFSHORE_STRUCT
        {
            public int REFNUM;
            public string SURF_AREA;
            public int SURF_BLOCK;
            public string SURF_BEXT;
            public int SURF_NS_OFFSET;
            public string SURF_NS_TEXT;
            public int SURF_EW_OFFSET;
            public string SURF_EW_TEXT;
            public string BOTT_AREA;
            public int BOTT_BLOCK;
            public string BOTT_BEXT;
            public string LEASE_NUMBER;
            public string LEASE_TYPE;
            public int WATER_DEPTH;
            public int DRILLING_ELEVATION;
            public string ELEVATION_DATUM;
        }

        public struct WEH_MAINT_STRUCT
        {
            public int REFNUM;
            public string REACTIV_DATE;
            public int PROSPECT_CODE;
            public string PROSPECT_NAME;
        }

        public struct WEH_CASCOMP_STRUCT
        {
            public int REFNUM;
            public int REC_SEQ;
            public string DATA_TYPE;
            public string REMARK;
        }

        /// <summary>
        /// The offsets are ints and the directions are strings, in the same pattern as
        /// WEH_ABHLOC_STRUCT.
        /// </summary>
        public struct WEH_SPBHLOC_STRUCT
        {
            public int REFNUM;
            public int REC_SEQ;
            public string LOC_TYPE;
            public int NS_OFFSET;
            public string NS_DIR;
            public int EW_OFFSET;
            public string EW_DIR;
            public string AREA_CODE;
            public int BLK_NUM;
            public string BLK_EXT;
            public string REMARK;
        }

        public struct WEH_ABHLOC_STRUCT
        {
            public int REFNUM;
            public int REC_SEQ;
            public int ABHL_MD;
            public int ABHL_TVD;
            public int NS_OFFSET;
            public string NS_DIR;
            public int EW_OFFSET;
            public string EW_DIR;
            public string REMARK;
            public string HOLE_ID;
        }

        /// <summary>
        /// REFNUM here and CASCOMP.REFNUM are separate fields; nothing in the struct keeps them in
        /// step, and the same holds for WEH_COMP_INFO_STRUCT.
        /// </summary>
        public struct WEH_CASE_INFO_STRUCT
        {
            public int REFNUM;
            public string CASING_TYPE;
            public double SIZE_AT_BASE;
            public int DEPTH_AT_TOP;
            public int DEPTH_AT_BASE;
            public int PENETRATION_DEPTH;
            public int SACKS;
            public string COMMENTS;
            public WEH_CASCOMP_STRUCT CASCOMP; // the record's own remark row
        }

        public struct WEH_COMP_INFO_STRUCT
        {
            public int REFNUM;
            public string STATUS;
            public string COMP_DATE;
            public string COMP_NAME;
            public string SAND_NAME;
            public float TOP_OF_PERF;
            public float BASE_OF_PERF;
            public float INITIAL_PROD_GAS;
            public float INITIAL_PROD_OIL;
            public float INITIAL_PROD_COND;
            public float INITIAL_PROD_SEDIMENT;
            public float INITIAL_PROD_WATER;
            public float FLOWING_TUBING_PRESSURE;
            public float SHUT_IN_TUBING_PRESSURE;
            public float CASING_PRESSURE;
            public float GAS_OIL_RATIO;
            public float GAS_CONDENSATE_RATIO;
            public float GRAVITY;
            public float CHOKE_SIZE;
            public string COMMENTS;
            public WEH_CASCOMP_STRUCT CASCOMP; // the record's own remark row
        }

        public struct WEH_DRLG_INFO_STRUCT
        {
            public int REFNUM;
            public int REC_SEQ;
            public string SCOUT_DATE;
            public string ACTIVITY;
            public int PRESDEP;
            public string HOLE_IND;
            public float MUD_WT;
            public string REMARK;
        }
        #endregion
    }
}
