/*
 * Reads a fixed-column well scout text file line by line and sorts each line into a record struct
 * by the two-digit type in zero-based columns 6-7. It then writes each well's records to Oracle
 * tables whose names start with the Dataset prefix. ParseSCOUT drives the work: a type 1 line
 * starts a new well, so the previous well's buffered header fields and child lists are written by
 * Load_OOSA and emptied by INITIALIZE before the new header is parsed, and the last well is
 * written at end of file. The Parse_ methods fill the shared m_ fields and lists, and the Load_
 * methods build INSERT statements from them. SetLogin and DbLoaderLog must run before ParseSCOUT,
 * since the lookup and every insert go through the connection it creates and the error and
 * record-count paths write to the logs DbLoaderLog opens. Bottom-hole positions reach
 * Load_WELL_LOC through m_well_loc, m_lis_LatLon_spbhloc and m_bNeedBottLoc.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.IO;
using EgDbMgrCommon;

namespace FenlaLin
{
  internal partial class EgOOSA_IO
  {
    /// <summary>
    /// Number of type 1 (well header) lines seen in the current file; ParseSCOUT resets it to 0 and
    /// uses a nonzero count to know a previous well is waiting to be written.
    /// </summary>
    int nOOSA;
    /// <summary>
    /// Created by SetLogin; every lookup and insert goes through it, so it is null until SetLogin
    /// runs.
    /// </summary>
    DBMgrOracle m_dbOracle;

    /// <summary>
    /// Per-well header structs filled by Parse_Well_Header through ref arguments and read by the
    /// matching Load_ methods; INITIALIZE does not clear them, so each new type 1 line overwrites
    /// only the fields it parses.
    /// </summary>
    CommonType.WEH_HDR_STRUCT m_weh_hdr;
    CommonType.WELL_HDR_STRUCT m_well_hdr;
    CommonType.WELL_LOC_STRUCT m_well_loc;
    CommonType.WELL_OFFSHORE_STRUCT m_well_offshore;
    CommonType.WEH_MAINT_STRUCT m_weh_maint;
    CommonType.WEH_CASCOMP_STRUCT m_weh_cascomp;
    /// <summary>
    /// Child record lists for the current well, one entry per matching line; INITIALIZE creates or
    /// empties them before each new well.
    /// </summary>
    List<CommonType.WEH_SPBHLOC_STRUCT> m_weh_spbhloc;
    List<CommonType.WEH_ABHLOC_STRUCT> m_weh_abhloc;
    List<CommonType.WEH_CASE_INFO_STRUCT> m_weh_case;
    List<CommonType.WEH_COMP_INFO_STRUCT> m_weh_comp;
    List<CommonType.WEH_DRLG_INFO_STRUCT> m_weh_drlg;
    /// <summary>
    /// Valid bottom-hole positions from type 3 lines, in file order, read by Load_WELL_LOC; this
    /// list is created at declaration, the others in INITIALIZE.
    /// </summary>
    List<CommonType.LAT_LON_STRUCT> m_lis_LatLon_spbhloc = new List<CommonType.LAT_LON_STRUCT>();
    List<CommonType.LAT_LON_STRUCT> m_lis_LatLon_abhloc;
    /// <summary>
    /// Area code lookup rows fetched from the database by INITIALIZE, ParseSCOUT and
    /// SetupEgAreaCodeLookUp.
    /// </summary>
    protected List<CommonType.EG_AREACODE_STRUCT> m_lisEG_AREACODE;

    /// <summary>
    /// Becomes true once ParseSCOUT has parsed a type 1 line, so the end-of-file write runs only
    /// when the file held at least one well.
    /// </summary>
    public bool m_bLoadData = false;
    /// <summary>
    /// True means Load_WELL_LOC derives the bottom location from the surface and the type 3
    /// positions; Parse_WEH_ABHLOC sets it false after a valid lat/lon so its own bottom location
    /// is kept. INITIALIZE does not reset it.
    /// </summary>
    private bool m_bNeedBottLoc = true;
    /// <summary>
    /// When false, every Load_ method and Parse_WEH_SPBHLOC return at once without doing anything.
    /// </summary>
    private bool bGoForward = true;

    /// <summary>
    /// Table name prefix set through Dataset; every INSERT targets this text followed by a suffix
    /// such as _WELL_HDR.
    /// </summary>
    private string m_DS_Text = null;
    /// <summary>
    /// Path of the scout file opened by ParseSCOUT; set through Filename.
    /// </summary>
    private string m_strFileName = null;
    private int m_nRecords = 0;
    /// <summary>
    /// Static, so SetLogin on any instance replaces the credentials seen by all instances.
    /// </summary>
    static string m_UID = null;
    static string m_PWD = null;
    static string m_DB = null;

    EgDbMgrCommon.UnixLib m_EgLibWell = null;
    private EgDbMgrCommon.EgLog m_cEgLog = null;
    private EgDbMgrCommon.EgLog m_cEgLogDbg = null;
    private EgDbMgrCommon.EgLog m_cEgLogSQL = null;
    private EgDbMgrCommon.EgLog m_cEgLogSCOUT = null;
    private EgDbMgrCommon.EgLog m_cEgLogMisc = null;

    //---------------------------------------------
    private void WrapperUnix()
    {
      // Creates the library object only once; SetLogin and INITIALIZE use the same null check, so
      // whichever runs first creates it.
      if (m_EgLibWell == null)
        m_EgLibWell = new EgDbMgrCommon.UnixLib();
    }

    //---------------------------------------------
    public void DbLoaderLog(string FileName)
    {
      // Opens four logs keyed by FileName with different suffixes. m_cEgLog receives failing SQL
      // and exceptions, and m_cEgLogDbg receives the record-count notes from the Load_ methods.
      // Must run before ParseSCOUT, whose error paths write to m_cEgLog.
      m_cEgLog = new EgDbMgrCommon.EgLog(true, "Ie" + FileName, FileName);
      m_cEgLogDbg = new EgDbMgrCommon.EgLog(true, "Ie" + FileName + "Dbg", FileName);
      m_cEgLogSQL = new EgDbMgrCommon.EgLog(true, "Ie" + FileName + "SQL", FileName);
      m_cEgLogMisc = new EgDbMgrCommon.EgLog(true, "Ie" + FileName + "Misc", FileName);

      m_cEgLog.LogMsg("Start Eg" + FileName + "_IO ", 1);
      m_cEgLogDbg.LogMsg("Start " + FileName + " Loader ", 1);
      m_cEgLogSQL.LogMsg("Start " + FileName + " Loader ", 1);
      m_cEgLogMisc.LogMsg("Start " + FileName + " Loader ", 1);

      WrapperUnix();
    }

    //---------------------------------------------
    private void INITIALIZE()
    {
      // Runs before the first well and after each written well. It creates any missing list and
      // then empties them all, so records of one well never reach the next. It leaves the header
      // structs and m_bNeedBottLoc alone. The final lookup uses m_dbOracle, so SetLogin must have
      // run first.
      if (m_EgLibWell == null)
        m_EgLibWell = new EgDbMgrCommon.UnixLib();

      if (m_weh_spbhloc == null)
        m_weh_spbhloc = new List<CommonType.WEH_SPBHLOC_STRUCT>();
      if (m_weh_abhloc == null)
        m_weh_abhloc = new List<CommonType.WEH_ABHLOC_STRUCT>();
      if (m_weh_case == null)
        m_weh_case = new List<CommonType.WEH_CASE_INFO_STRUCT>();
      if (m_weh_comp == null)
        m_weh_comp = new List<CommonType.WEH_COMP_INFO_STRUCT>();
      if (m_weh_drlg == null)
        m_weh_drlg = new List<CommonType.WEH_DRLG_INFO_STRUCT>();
      if (m_lis_LatLon_spbhloc == null)
        m_lis_LatLon_spbhloc = new List<CommonType.LAT_LON_STRUCT>();
      if (m_lis_LatLon_abhloc == null)
        m_lis_LatLon_abhloc = new List<CommonType.LAT_LON_STRUCT>();

      if (m_weh_spbhloc != null && m_weh_spbhloc.Count > 0)
        m_weh_spbhloc.Clear();
      if (m_weh_abhloc != null && m_weh_abhloc.Count > 0)
        m_weh_abhloc.Clear();
      if (m_weh_case != null && m_weh_case.Count > 0)
        m_weh_case.Clear();
      if (m_weh_comp != null && m_weh_comp.Count > 0)
        m_weh_comp.Clear();
      if (m_weh_drlg != null && m_weh_drlg.Count > 0)
        m_weh_drlg.Clear();
      if (m_lis_LatLon_spbhloc != null && m_lis_LatLon_spbhloc.Count > 0)
        m_lis_LatLon_spbhloc.Clear();
      if (m_lis_LatLon_abhloc != null && m_lis_LatLon_abhloc.Count > 0)
        m_lis_LatLon_abhloc.Clear();

      m_lisEG_AREACODE = m_dbOracle.GetEgAreacodeLookup();
    }

    //-----------------------------------------------------
    public void Load_OOSA()
    {
      // Writes the buffered well in a fixed order: the header and offshore tables, then location
      // and maintenance rows, then drilling, completion, casing and the two bottom-hole tables.
      // Load_WELL_LOC reads m_lis_LatLon_spbhloc and m_bNeedBottLoc, so the whole well must be
      // parsed before any of it is loaded.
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

    //-----------------------------------------------------
    public void SetLogin(string UID, string PWD, string DB)
    {
      // Stores the credentials in the static fields, then opens a new DBMgrOracle with them,
      // replacing any earlier one.
      m_UID = UID;
      m_PWD = PWD;
      m_DB = DB;

      m_dbOracle = new DBMgrOracle(m_UID, m_PWD, m_DB);

      if (m_EgLibWell == null)
        m_EgLibWell = new EgDbMgrCommon.UnixLib();
    }

    //-----------------------------------------------------
    public int Records
    {
      get { return m_nRecords; }
      set { m_nRecords = value; }
    }

    //-----------------------------------------------------
    public string Dataset
    {
      get { return m_DS_Text; }
      set { m_DS_Text = value; }
    }
    //-----------------------------------------------------
    public string Filename
    {
      get { return m_strFileName; }
      set { m_strFileName = value; }
    }

    //-------------------------------------------
    public string ParseSubString(string strIN, int strLen, int from, int to, string szLogInfo)
    {
      // Here to is a length, not an end index. A field running past the line end is cut to what
      // remains, and a field starting at or beyond the end becomes a single space, which the Load_
      // methods turn into NULL for dates. With strLen 10: from 2, to 5 gives Substring(2,5); from
      // 8, to 5 gives Substring(8,2); from 12 gives a space.
      return (((from + to) > strLen) ? ((from < strLen) ? strIN.Substring(from, strLen - from) : " ") : strIN.Substring(from, to));
    }

    //-------------------------------------------
    public bool ParseInteger(string strIN, int nLen, int fromIdx, int toIdx, ref int iResult, string szLogInfo)
    {
      bool bRet = false;
      return (bRet);
    }

    //-------------------------------------------
    public bool ParseWellID(string strIN, int nLen, int fromIdx, int toIdx, ref string WellID)
    {
      bool bRet = false;
      // Trims the 12-character field and pads it on the right with '0' to 12 characters, so
      // "12345" becomes "123450000000". A blank or missing field becomes twelve zeros, because the
      // single space from ParseSubString trims to empty.
      string strWell = ParseSubString(strIN, nLen, fromIdx, toIdx, "bool ParseWellID").Trim().PadRight(12, '0');
      WellID = strWell;
      return (bRet);
    }

    //-------------------------------------------
    private bool IsFloat(float fTemp)
    {
      bool bRet = false;

      if (float.IsNaN(fTemp))
        bRet = false;
      else
        bRet = true;

      return (bRet);
    }

    //-------------------------------------------
    private bool IsLatLon(byte code, float fTemp)
    {
      // Code 1 checks a latitude in [-90, 90] and code 2 a longitude in [-180, 180]. Any other
      // code gives false, and so does NaN, since NaN fails every comparison.
      bool bRet = false;
      if (code == 1)
      {
        if (fTemp <= 90 && -90 <= fTemp)
          bRet = true;
      }
      else
        if (code == 2)
        {
          if (fTemp <= 180 && -180 <= fTemp)
            bRet = true;
        }

      return (bRet);
    }

    //-------------------------------------------
    private bool IsEGLatLon(float fTemp)
    {
      bool bRet = false;
      if (float.IsNaN(fTemp))
        bRet = false;
      else
        bRet = true;

      return (bRet);
    }

    //-------------------------------------------
    public bool ParseLatLon(string strIN, int nLen, int fromLatIdx, int toLatIdx, int fromLonIdx, int toLonIdx, ref CommonType.LAT_LON_STRUCT eLatLon, string szLogInfo)
    {
      bool bRet = false;
      float fLatTemp = 0f, fLonTemp = 0f;
      string szTemp;

      // Both fields must parse as floats and lie in range; only then are LAT and LON written. On
      // failure eLatLon keeps what the caller put in it, which is the surface position in both
      // callers. Example: "28.5" and "-91.25" pass, while "95.0" fails the latitude range and
      // leaves eLatLon unchanged.
      szTemp = ParseSubString(strIN, nLen, fromLatIdx, toLatIdx, "bool ParseLatLon");
      bool bLat = float.TryParse(szTemp, out fLatTemp);

      szTemp = ParseSubString(strIN, nLen, fromLonIdx, toLonIdx, "bool ParseLatLon");
      bool bLon = float.TryParse(szTemp, out fLonTemp);

      if (bLat && bLon && IsLatLon(1, fLatTemp))
      {
        bRet = IsLatLon(2, fLonTemp);
      }
      if (bRet)
      {
        eLatLon.LAT = fLatTemp;
        eLatLon.LON = fLonTemp;
      }

      return (bRet);
    }

    //-------------------------------------------
    public CommonType.LAT_LON_STRUCT GetLatLonFromPBHLoc(List<CommonType.LAT_LON_STRUCT> eStruct)
    {
      // Scans from the last entry back and stops at the first with both LAT and LON nonzero. If
      // none qualifies, the loop ends holding the entry at index 0, and an empty list gives (0,
      // 0). Example: [(28.1, -90.2), (0, 0)] returns (28.1, -90.2); [(0, -90.2), (0, 0)] returns
      // (0, -90.2).
      CommonType.LAT_LON_STRUCT eTemp;
      int count = eStruct.Count;

      eTemp.LAT = 0f;
      eTemp.LON = 0f;
      for (int i = (count - 1); i >= 0; i--)
      {
        eTemp = eStruct[i];
        if (eTemp.LAT != 0f && eTemp.LON != 0f)
        {
          break;
        }
      }

      return (eTemp);
    }

    //-------------------------------------------
    public void SetupEgAreaCodeLookUp()
    {
      // Replaces the lookup with a fresh copy from the database; needs SetLogin first.
      m_lisEG_AREACODE = new List<CommonType.EG_AREACODE_STRUCT>();
      m_lisEG_AREACODE = m_dbOracle.GetEgAreacodeLookup();
    }

    //-------------------------------------------
    public bool ParseFloat(string szInput, int from, int to, ref float result)
    {
      float val;
      // Unlike ParseSubString, this takes the substring directly, so from plus to past the input
      // length throws ArgumentOutOfRangeException. A parsed NaN counts as failure but is still
      // stored in result; a failed parse stores 0.
      string szTemp = szInput.Substring(from, to);
      bool b = float.TryParse(szTemp, out val);
      if (b)
        b = !float.IsNaN(val);
      result = val;
      return b;
    }

    //-------------------------------------------
    public bool ParseInt(string szInput, int from, int to, ref int iResult)
    {
      int val;
      // Uses Substring directly as ParseFloat does, so the caller must check the length; a failed
      // parse sets iResult to 0 and returns false.
      string szTemp = szInput.Substring(from, to);
      bool b = int.TryParse(szTemp, out val);
      iResult = val;
      return b;
    }

    //-------------------------------------------
    public bool ParseDate(string szInput, int from, int to, ref string iResult)
    {
      long val;
      // The field must be digits forming a number between the lower bound below and today's date
      // written as yyyyMMdd. The check is numeric only, so month and day are not validated. On
      // failure iResult becomes "0"; the callers then replace it with a space so the date loads as
      // NULL.
      string szTemp = szInput.Substring(from, to);
      string szyear = szTemp.Substring(0, 4);
      bool b = long.TryParse(szTemp, out val);
      if (b)
        b = (val >= 19000101 && val <= long.Parse(DateTime.Today.ToString("yyyyMMdd")));

      if (b)
        iResult = szTemp;
      else
        iResult = "0";
      return b;
    }

    //-------------------------------------------
    public string ParseEgAreaCode(string szAreacode, int Blk, string Ext)
    {
      string EgAreacode = szAreacode;
      return EgAreacode;
    }

    //-------------------------------------------
    public string ParseRemarkString(string strIN, int from, string strSize, int MaxLen)
    {
      // The remark is length-prefixed: strSize holds the length read from the 4 characters just
      // before from. That many characters are taken through ParseSubString, so a remark running
      // past the line end is cut short, and the result is capped at MaxLen. Example: line length
      // 120, from 95, strSize "0040", MaxLen 126 gives Substring(95, 25), which is under 126 and
      // returned as is. An unparsable strSize counts as 0 and yields an empty string, or a space
      // if from is past the end.
      int strLen = strIN.Length;
      int _strSize, _strLen = 0;
      int.TryParse(strSize, out _strSize);
      string ret = ParseSubString(strIN, strLen, from, _strSize, "ParseRemarkString");
      _strLen = ret.Length;
      if (_strLen < 1) return ret;
      if (MaxLen > ret.Length)
        return ret;
      else
        return ret.Substring(0, MaxLen);
    }

    //-------------------------------------------
    public void Load_WEH_MAINT()
    {
      // Builds one INSERT for the maintenance row. PROSPECT_CODE goes in unquoted as a number and
      // PROSPECT_NAME as quoted text.
      if (bGoForward == false) return;

      string szSQL = "insert into " + m_DS_Text + "_WEH_MAINT (";
      try
      {
        szSQL += "REFNUM, REACTIV_DATE, PROSPECT_CODE, PROSPECT_NAME)";
        szSQL += " values(";
        szSQL += m_weh_maint.REFNUM + ",";
        // Date rule shared by every Load_ method: a date field containing a space (a blank field
        // or one past a short line) becomes NULL, and any other value goes through to_date with
        // yyyymmdd.
        if (m_weh_maint.REACTIV_DATE.Contains(" "))
          szSQL += "NULL,";
        else
          szSQL += "to_date('" + m_weh_maint.REACTIV_DATE + "', 'yyyymmdd'),";

        szSQL += m_weh_maint.PROSPECT_CODE + ",";
        szSQL += "'" + m_weh_maint.PROSPECT_NAME + "'";
        szSQL += ")";
        m_dbOracle.InsertRecordToTable(szSQL);
      }
      catch (Exception ex)
      {
        // On failure the statement is logged to m_cEgLog and the exception is shown in a message
        // box. The method then returns normally, so Load_OOSA goes on with the next table.
        m_cEgLog.LogMsg(szSQL);
        MessageBox.Show(ex.ToString());
      }
    }

    //-------------------------------------------
    private CommonType.LAT_LON_STRUCT GetLatLonFromPBHLoc()
    {
      // Same backward scan as the public overload, applied to m_lis_LatLon_spbhloc.
      CommonType.LAT_LON_STRUCT sTemp;
      int count = m_lis_LatLon_spbhloc.Count;

      sTemp.LAT = 0f;
      sTemp.LON = 0f;
      for (int i = (count - 1); i >= 0; i--)
      {
        sTemp = m_lis_LatLon_spbhloc[i];
        if (sTemp.LAT != 0f && sTemp.LON != 0f)
        {
          break;
        }
      }

      return (sTemp);
    }

    //-------------------------------------------
    public void Load_WELL_LOC()
    {
      if (bGoForward == false) return;

      string szSQL = "insert into " + m_DS_Text + "_WELL_LOC (";
      try
      {
        szSQL += "REFNUM, PRIORITY, LOCATION_TYPE, SURF_LAT, SURF_LONG, ";
        szSQL += "BOTT_LAT, BOTT_LONG)";
        szSQL += " values(";
        szSQL += m_well_loc.REFNUM + ",";
        szSQL += m_well_loc.PRIORITY + ",";
        szSQL += "'" + m_well_loc.LOCATION_TYPE + "',";
        szSQL += m_well_loc.SURF_LAT27 + ",";
        szSQL += m_well_loc.SURF_LONG27 + ",";
        // With the flag true, the bottom starts as the surface position and is replaced by the
        // latest type 3 position with nonzero LAT and LON, or by the first listed one if none
        // qualifies. With it false, the bottom set by Parse_WEH_ABHLOC is kept. Any type 3 line
        // sets the flag back to true, so an ABHLOC bottom survives only if no type 3 line follows
        // it. Example: surface (28.0, -90.0) and list [(28.2, -90.1)] give bottom (28.2, -90.1).
        if (m_bNeedBottLoc == true)
        {
          m_well_loc.BOTT_LAT27 = m_well_loc.SURF_LAT27;
          m_well_loc.BOTT_LONG27 = m_well_loc.SURF_LONG27;
          int lat_lon_cnt = m_lis_LatLon_spbhloc.Count;
          if (lat_lon_cnt > 0)
          {
            CommonType.LAT_LON_STRUCT sLatLon = GetLatLonFromPBHLoc();
            m_well_loc.BOTT_LAT27 = sLatLon.LAT;
            m_well_loc.BOTT_LONG27 = sLatLon.LON;
          }
        }
        szSQL += m_well_loc.BOTT_LAT27 + ",";
        szSQL += m_well_loc.BOTT_LONG27;
        szSQL += ")";
        m_dbOracle.InsertRecordToTable(szSQL);
      }
      catch (Exception ex)
      {
        m_cEgLog.LogMsg(szSQL);
        MessageBox.Show(ex.ToString());
      }
    }

    //-------------------------------------------
    public void Load_WELL_OFFSHORE()
    {
      if (bGoForward == false) return;

      // Inserts the offshore row in the order of the column list, with numeric fields unquoted and
      // text fields in single quotes.
      string szSQL = "insert into " + m_DS_Text + "_WELL_OFFSHORE (";
      try
      {
        szSQL += "REFNUM, SURF_AREA, SURF_BLOCK, SURF_BEXT, SURF_NS_OFFSET, SURF_NS_TEXT, ";
        szSQL += "SURF_EW_OFFSET, SURF_EW_TEXT,";
        szSQL += "BOTT_AREA, BOTT_BLOCK, BOTT_BEXT, LEASE_NUMBER, LEASE_TYPE, WATER_DEPTH, ";
        szSQL += "DRILLING_ELEVATION,";
        szSQL += "ELEVATION_DATUM)";
        szSQL += " values(";
        szSQL += m_well_offshore.REFNUM + ",";
        szSQL += "'" + m_well_offshore.SURF_AREA + "',";
        szSQL += m_well_offshore.SURF_BLOCK + ",";
        szSQL += "'" + m_well_offshore.SURF_BEXT + "',";
        szSQL += m_well_offshore.SURF_NS_OFFSET + ",";
        szSQL += "'" + m_well_offshore.SURF_NS_TEXT + "',";
        szSQL += m_well_offshore.SURF_EW_OFFSET + ",";
        szSQL += "'" + m_well_offshore.SURF_EW_TEXT + "',";
        szSQL += "'" + m_well_offshore.BOTT_AREA + "',";
        szSQL += m_well_offshore.BOTT_BLOCK + ",";
        szSQL += "'" + m_well_offshore.BOTT_BEXT + "',";
        szSQL += "'" + m_well_offshore.LEASE_NUMBER + "',";
        szSQL += "'" + m_well_offshore.LEASE_TYPE + "',";
        szSQL += m_well_offshore.WATER_DEPTH + ",";
        szSQL += m_well_offshore.DRILLING_ELEVATION + ",";
        szSQL += "'" + m_well_offshore.ELEVATION_DATUM + "'";
        szSQL += ")";
        m_dbOracle.InsertRecordToTable(szSQL);

      }
      catch (Exception ex)
      {
        m_cEgLog.LogMsg(szSQL);
        MessageBox.Show(ex.ToString());
      }
    }
    //-------------------------------------------
    public void Load_WEH_SPBHLOC()
    {
      if (bGoForward == false) return;

      // The list holds the header's own surface entry (LOC_TYPE 02) plus one entry per type 3
      // line, so a parsed well has at least one. An empty list is only noted in the debug log;
      // more than one is noted and all are inserted.
      int nWEH_SPBHLOCs = m_weh_spbhloc.Count;
      if (nWEH_SPBHLOCs < 1) //1 or more than 1 
      {
        m_cEgLogDbg.LogMsg("           **********");  // debbuging only
        m_cEgLogDbg.LogMsg("Load_WEH_SPBHLOC - no record found");  // debbuging only
        m_cEgLogDbg.LogMsg("Well ID = " + m_well_hdr.WELL_ID + ", refnum = " + m_weh_hdr.REFNUM.ToString());  // debbuging only
        return;
      }

      if (nWEH_SPBHLOCs > 1)
      {
        m_cEgLogDbg.LogMsg("           **********");  // debbuging only
        m_cEgLogDbg.LogMsg("Load_WEH_SPBHLOC - more than one record found");  // debbuging only
        m_cEgLogDbg.LogMsg("Well ID = " + m_well_hdr.WELL_ID + ",  refnum = " + m_weh_hdr.REFNUM.ToString() + ",  count = " + nWEH_SPBHLOCs.ToString());  // debbuging only
      }

      // Each row has its own try, so a failed insert is logged and the loop goes on with the next
      // row.
      for (int ii = 0; ii < nWEH_SPBHLOCs; ii++)
      {
        string szSQL = "insert into " + m_DS_Text + "_WEH_SPBHLOC (";
        try
        {
          szSQL += "REFNUM, REC_SEQ, LOC_TYPE, NS_OFFSET, NS_DIR, EW_OFFSET, EW_DIR, ";
          szSQL += "AREA_CODE, BLK_NUM, BLK_EXT, REMARK) ";
          szSQL += " values(";
          szSQL += m_weh_spbhloc[ii].REFNUM + ",";
          szSQL += m_weh_spbhloc[ii].REC_SEQ + ",";
          szSQL += "'" + m_weh_spbhloc[ii].LOC_TYPE + "',";
          szSQL += m_weh_spbhloc[ii].NS_OFFSET + ",";
          szSQL += "'" + m_weh_spbhloc[ii].NS_DIR + "',";
          szSQL += m_weh_spbhloc[ii].EW_OFFSET + ",";
          szSQL += "'" + m_weh_spbhloc[ii].EW_DIR + "',";
          szSQL += "'" + m_weh_spbhloc[ii].AREA_CODE + "',";
          szSQL += m_weh_spbhloc[ii].BLK_NUM + ",";
          szSQL += "'" + m_weh_spbhloc[ii].BLK_EXT + "',";
          szSQL += "'" + m_weh_spbhloc[ii].REMARK + "'";
          szSQL += ")";
          m_dbOracle.InsertRecordToTable(szSQL);
        }
        catch (Exception ex)
        {
          m_cEgLog.LogMsg(szSQL);
          MessageBox.Show(ex.ToString());
        }
      }
    }

    //-------------------------------------------
    public void Load_WEH_ABHLOC()
    {
      if (bGoForward == false) return;

      // Entries come only from type 4 lines, so an empty list is an ordinary case and is only
      // noted in the debug log.
      int nWEH_ABHLOCs = m_weh_abhloc.Count;
      if (nWEH_ABHLOCs < 1) //1 or more than 1 
      {
        m_cEgLogDbg.LogMsg("           **********");  // debbuging only
        m_cEgLogDbg.LogMsg("Load_WEH_ABHLOC - no record found");  // debbuging only
        m_cEgLogDbg.LogMsg("Well ID = " + m_well_hdr.WELL_ID + ", refnum = " + m_weh_hdr.REFNUM.ToString());  // debbuging only
        return;
      }
      if (nWEH_ABHLOCs > 1)
      {
        m_cEgLogDbg.LogMsg("           **********");  // debbuging only
        m_cEgLogDbg.LogMsg("Load_WEH_ABBHLOC - more than one record found");  // debbuging only
        m_cEgLogDbg.LogMsg("Well ID = " + m_well_hdr.WELL_ID + ",  refnum = " + m_weh_hdr.REFNUM.ToString() + ",  count = " + nWEH_ABHLOCs.ToString());  // debbuging only
      }

      for (int ii = 0; ii < nWEH_ABHLOCs; ii++)
      {
        // No column list: values are positional and must follow the table's column order.
        string szSQL = "insert into " + m_DS_Text + "_WEH_ABHLOC values";
        try
        {
          szSQL += "(";
          szSQL += m_weh_abhloc[ii].REFNUM + ",";
          szSQL += m_weh_abhloc[ii].REC_SEQ + ",";
          szSQL += m_weh_abhloc[ii].ABHL_MD + ",";
          szSQL += m_weh_abhloc[ii].ABHL_TVD + ",";
          szSQL += m_weh_abhloc[ii].NS_OFFSET + ",";
          szSQL += "'" + m_weh_abhloc[ii].NS_DIR + "',";
          szSQL += m_weh_abhloc[ii].EW_OFFSET + ",";
          szSQL += "'" + m_weh_abhloc[ii].EW_DIR + "',";
          szSQL += "'" + m_weh_abhloc[ii].REMARK + "',";
          szSQL += "'" + m_weh_abhloc[ii].HOLE_ID + "'";
          szSQL += ")";
          m_dbOracle.InsertRecordToTable(szSQL);
        }
        catch (Exception ex)
        {
          m_cEgLog.LogMsg(szSQL);
          MessageBox.Show(ex.ToString());
        }
      }
    }

    //-------------------------------------------
    public void Load_WELL_HDR()
    {
      if (bGoForward == false) return;

      // Inserts the well row. COMP_DATE and SPUD_DATE are raw 8-character fields, so a blank one
      // contains a space and loads as NULL.
      string szSQL = "insert into " + m_DS_Text + "_WELL_HDR (";
      try
      {
        szSQL += "REFNUM, WELL_ID, WELL_TYPE, WELL_NUMBER, OPERATOR_CODE,COMP_DATE,";
        szSQL += "SPUD_DATE,RIGOPER,RIGNAME, FIELD_NAME) values(";
        szSQL += m_well_hdr.REFNUM + ",";
        szSQL += "'" + m_well_hdr.WELL_ID + "',";
        szSQL += "'" + m_well_hdr.WELL_TYPE + "',";
        szSQL += "'" + m_well_hdr.WELL_NUMBER + "',";
        szSQL += m_well_hdr.OPERATOR_CODE + ",";
        if (m_well_hdr.COMP_DATE.Contains(" "))
          szSQL += "NULL,";
        else
          szSQL += "to_date('" + m_well_hdr.COMP_DATE + "', 'yyyymmdd'),";

        if (m_well_hdr.SPUD_DATE.Contains(" "))
          szSQL += "NULL,";
        else
          szSQL += "to_date('" + m_well_hdr.SPUD_DATE + "', 'yyyymmdd'),";

        szSQL += "'" + m_well_hdr.RIGOPER + "',";
        szSQL += "'" + m_well_hdr.RIGNAME + "',";
        szSQL += "'" + m_well_hdr.FIELD_NAME + "')";
        m_dbOracle.InsertRecordToTable(szSQL);
      }
      catch (Exception ex)
      {
        m_cEgLog.LogMsg(szSQL);
        MessageBox.Show(ex.ToString());
      }
    }

    //-------------------------------------------
    public void Load_WEH_HDR()
    {
      if (bGoForward == false) return;

      // Positional INSERT without a column list, so the value order must match the table's
      // columns. TD_DATE and SUSP_DATE follow the same space-means-NULL rule.
      string szSQL = "insert into " + m_DS_Text + "_WEH_HDR ";
      try
      {
        szSQL += "values(";
        szSQL += m_weh_hdr.REFNUM + ",";
        szSQL += "'" + m_weh_hdr.WELL_ID + "',";
        szSQL += m_weh_hdr.SEQNUM + ",";
        szSQL += "'" + m_weh_hdr.WELLKEY + "',";
        szSQL += "'" + m_weh_hdr.FIELD_DESC + "',";
        szSQL += "'" + m_weh_hdr.PERMIT_NUM + "',";
        if (m_weh_hdr.TD_DATE.Contains(" "))
          szSQL += "NULL,";
        else
          szSQL += "to_date('" + m_weh_hdr.TD_DATE + "', 'yyyymmdd'),";

        if (m_weh_hdr.SUSP_DATE.Contains(" "))
          szSQL += "NULL,";
        else
          szSQL += "to_date('" + m_weh_hdr.SUSP_DATE + "', 'yyyymmdd'),";

        szSQL += m_weh_hdr.PROP_TVD + ",";
        szSQL += m_weh_hdr.ATD_OH + ",";
        szSQL += m_weh_hdr.ATD_ST1 + ",";
        szSQL += m_weh_hdr.ATD_ST2 + ",";
        szSQL += m_weh_hdr.ATD_ST3 + ",";
        szSQL += m_weh_hdr.ATD_ST4 + ",";
        szSQL += m_weh_hdr.ATD_ST5 + ",";
        szSQL += m_weh_hdr.ATD_ST6 + ",";
        szSQL += m_weh_hdr.PLGBK_TD + ",";
        szSQL += m_weh_hdr.PROP_MD + ",";
        szSQL += m_weh_hdr.DEEPEST_MD + ",";
        szSQL += m_weh_hdr.PRES_ATD + ",";
        szSQL += "'" + m_weh_hdr.HORIZONTAL + "',";
        szSQL += "'" + m_weh_hdr.SUBSALT + "',";
        szSQL += "'" + m_weh_hdr.EXPLORATRY + "',";
        szSQL += "'" + m_weh_hdr.PLUG + "'";
        szSQL += ")";
        m_dbOracle.InsertRecordToTable(szSQL);

      }
      catch (Exception ex)
      {
        m_cEgLog.LogMsg(szSQL);
        MessageBox.Show(ex.ToString());
      }
    }

    //-------------------------------------------
    public void Load_WEH_DRLG()
    {
      if (bGoForward == false) return;

      // SCOUT_DATE is a space whenever Parse_WEH_DRLG found no valid date, so it loads as NULL.
      int nWEH_DRLGs = m_weh_drlg.Count;
      if (nWEH_DRLGs < 1) //1 or more than 1 
      {
        m_cEgLogDbg.LogMsg("           **********");  // debbuging only
        m_cEgLogDbg.LogMsg("Load_WEH_DRLG - no record found");  // debbuging only
        m_cEgLogDbg.LogMsg("Well ID = " + m_well_hdr.WELL_ID + ", refnum = " + m_weh_hdr.REFNUM.ToString());  // debbuging only
        return;
      }
      if (nWEH_DRLGs > 1)
      {
        m_cEgLogDbg.LogMsg("           **********");  // debbuging only
        m_cEgLogDbg.LogMsg("Load_WEH_DRLG - more than one record found");  // debbuging only
        m_cEgLogDbg.LogMsg("Well ID = " + m_well_hdr.WELL_ID + ",  refnum = " + m_weh_hdr.REFNUM.ToString() + ",  count = " + nWEH_DRLGs.ToString());  // debbuging only
      }

      for (int ii = 0; ii < nWEH_DRLGs; ii++)
      {
        string szSQL = "insert into " + m_DS_Text + "_WEH_DRLG ";
        try
        {
          szSQL += "(REFNUM, REC_SEQ, SCOUT_DATE,ACTIVITY, PRESDEP, HOLE_IND, MUD_WT, REMARK)";
          szSQL += " values(";
          szSQL += m_weh_drlg[ii].REFNUM + ",";
          szSQL += m_weh_drlg[ii].REC_SEQ + ",";
          if (m_weh_drlg[ii].SCOUT_DATE.Contains(" "))
            szSQL += "NULL,";
          else
            szSQL += "to_date('" + m_weh_drlg[ii].SCOUT_DATE + "', 'yyyymmdd'),";
          szSQL += "'" + m_weh_drlg[ii].ACTIVITY + "',";
          szSQL += m_weh_drlg[ii].PRESDEP + ",";
          szSQL += "'" + m_weh_drlg[ii].HOLE_IND + "',";
          szSQL += m_weh_drlg[ii].MUD_WT + ",";
          szSQL += "'" + m_weh_drlg[ii].REMARK + "'";
          szSQL += ")";
          m_dbOracle.InsertRecordToTable(szSQL);
        }
        catch (Exception ex)
        {
          // This catch also logs the exception text before showing it.
          m_cEgLog.LogMsg(szSQL);
          m_cEgLog.LogMsg(ex.ToString());
          MessageBox.Show(ex.ToString());
        }
      }
    }

    //-------------------------------------------
    public void Parse_WEH_DRLG(string szBuffer, ref CommonType.WEH_DRLG_INFO_STRUCT eDRLG)
    {
      // Fills one drilling record from a type 7 line using zero-based start and length: REC_SEQ
      // 8-10, HOLE_IND 11-14, SCOUT_DATE 15-22, ACTIVITY 31-40, PRESDEP 41-46, MUD_WT 47-50, and a
      // remark whose length sits at 51-54. REFNUM comes from the current header.
      int nLen = szBuffer.Length;
      eDRLG.REFNUM = m_weh_hdr.REFNUM;
      int.TryParse(ParseSubString(szBuffer, nLen, 8, 3, "Parse_WEH_DRLG.REFNUM"), out eDRLG.REC_SEQ);

      // ParseDate takes its substring directly, so the line must reach 15 + 8 = 23 characters
      // before it is called.
      if (nLen < 23 || !ParseDate(szBuffer, 15, 8, ref eDRLG.SCOUT_DATE))
        eDRLG.SCOUT_DATE = " "; // no valid date: loaded as NULL

      eDRLG.ACTIVITY = ParseSubString(szBuffer, nLen, 31, 10, "Parse_WEH_DRLG.ACTIVITY");
      // A failed TryParse stores 0, so blank numeric columns load as 0.
      int.TryParse(ParseSubString(szBuffer, nLen, 41, 6, "Parse_WEH_DRLG.PRESDEP"), out eDRLG.PRESDEP);
      eDRLG.HOLE_IND = ParseSubString(szBuffer, nLen, 11, 4, "Parse_WEH_DRLG.HOLE_IND");
      float.TryParse(ParseSubString(szBuffer, nLen, 47, 4, "Parse_WEH_DRLG.MUD_WT"), out eDRLG.MUD_WT);

      eDRLG.REMARK = '\0'.ToString();
      // Remark text starts at 55 and is capped at 120 characters.
      eDRLG.REMARK = ParseRemarkString(szBuffer, 55, ParseSubString(szBuffer, nLen, 51, 4, "Parse_WEH_DRLG.REMARK"), 120);
    }

    //-------------------------------------------
    public void Load_WEH_COMP_INFO()
    {
      if (bGoForward == false) return;

      int nWEH_COMP_INFOs = m_weh_comp.Count;
      if (nWEH_COMP_INFOs < 1) //1 or more than 1 
      {
        m_cEgLogDbg.LogMsg("           **********");  // debbuging only
        m_cEgLogDbg.LogMsg("Load_WEH_COMP_INFO - no record found");  // debbuging only
        m_cEgLogDbg.LogMsg("Well ID = " + m_well_hdr.WELL_ID + ", refnum = " + m_weh_hdr.REFNUM.ToString());  // debbuging only
        return;
      }
      if (nWEH_COMP_INFOs > 1)
      {
        m_cEgLogDbg.LogMsg("           **********");  // debbuging only
        m_cEgLogDbg.LogMsg("Load_WEH_COMP_INFO - more than one record found");  // debbuging only
        m_cEgLogDbg.LogMsg("Well ID = " + m_well_hdr.WELL_ID + ",  refnum = " + m_weh_hdr.REFNUM.ToString() + ",  count = " + nWEH_COMP_INFOs.ToString());  // debbuging only
      }

      // Here one try wraps the whole loop, so the first failed insert stops the remaining
      // completions of this well. szSQL is declared outside the try so the catch can log the
      // statement that failed.
      string szSQL = "";
      try
      {
        for (int ii = 0; ii < nWEH_COMP_INFOs; ii++)
        {
          szSQL = "insert into " + m_DS_Text + "_WEH_COMP_INFO ";
          szSQL += "(REFNUM,STATUS,COMP_DATE,COMP_NAME,SAND_NAME,TOP_OF_PERF, BASE_OF_PERF, INITIAL_PROD_GAS,";
          szSQL += " INITIAL_PROD_OIL, INITIAL_PROD_COND, INITIAL_PROD_SEDIMENT,";
          szSQL += " INITIAL_PROD_WATER, FLOWING_TUBING_PRESSURE, SHUT_IN_TUBING_PRESSURE,  CASING_PRESSURE,";
          szSQL += " GAS_OIL_RATIO,  GAS_CONDENSATE_RATIO, GRAVITY, CHOKE_SIZE";
          szSQL += ") ";
          szSQL += "values(";
          szSQL += m_weh_comp[ii].REFNUM + ",";
          szSQL += "'" + m_weh_comp[ii].STATUS + "',";

          if (m_weh_comp[ii].COMP_DATE.Contains(" "))
            szSQL += "NULL,";
          else
            szSQL += "to_date('" + m_weh_comp[ii].COMP_DATE + "', 'yyyymmdd'),";

          szSQL += "'" + m_weh_comp[ii].COMP_NAME + "',";
          szSQL += "'" + m_weh_comp[ii].SAND_NAME + "',";
          szSQL += m_weh_comp[ii].TOP_OF_PERF + ",";
          szSQL += m_weh_comp[ii].BASE_OF_PERF + ",";
          szSQL += m_weh_comp[ii].INITIAL_PROD_GAS + ",";
          szSQL += m_weh_comp[ii].INITIAL_PROD_OIL + ",";
          szSQL += m_weh_comp[ii].INITIAL_PROD_COND + ",";
          szSQL += m_weh_comp[ii].INITIAL_PROD_SEDIMENT + ",";
          szSQL += m_weh_comp[ii].INITIAL_PROD_WATER + ",";
          szSQL += m_weh_comp[ii].FLOWING_TUBING_PRESSURE + ",";
          szSQL += m_weh_comp[ii].SHUT_IN_TUBING_PRESSURE + ",";
          szSQL += m_weh_comp[ii].CASING_PRESSURE + ",";
          szSQL += m_weh_comp[ii].GAS_OIL_RATIO + ",";
          szSQL += m_weh_comp[ii].GAS_CONDENSATE_RATIO + ",";
          szSQL += m_weh_comp[ii].GRAVITY + ",";
          szSQL += m_weh_comp[ii].CHOKE_SIZE;

          szSQL += ")";
          m_dbOracle.InsertRecordToTable(szSQL);

          // Each completion row is followed by its CASCOMP row; this insert runs only if the
          // completion insert did not throw.
          szSQL = "insert into " + m_DS_Text + "_WEH_CASCOMP values(";
          szSQL += m_weh_comp[ii].CASCOMP.REFNUM + ",";
          szSQL += m_weh_comp[ii].CASCOMP.REC_SEQ + ",";
          szSQL += "'" + m_weh_comp[ii].CASCOMP.DATA_TYPE + "',";
          szSQL += "'" + m_weh_comp[ii].CASCOMP.REMARK + "')";
          m_dbOracle.InsertRecordToTable(szSQL);
        }
      }
      catch (Exception ex)
      {
        m_cEgLog.LogMsg(szSQL);
        m_cEgLog.LogMsg(ex.ToString());
        MessageBox.Show(ex.ToString());
      }
    }

    //-------------------------------------------
    public void Parse_WEH_COMP_INFO(string szBuffer, ref CommonType.WEH_COMP_INFO_STRUCT eCOMP, ref CommonType.WEH_CASCOMP_STRUCT eCASCOMP)
    {
      // Fills a completion record and its CASCOMP row from a type 6 line. eCOMP.REFNUM must be set
      // beforehand because it is copied into eCASCOMP here, and ParseSCOUT does this. Numeric
      // fields use float.TryParse, so a blank field becomes 0.
      int nLen = szBuffer.Length;

      eCOMP.STATUS = ParseSubString(szBuffer, nLen, 28, 10, "");
      // The date at 20-27 needs a line of at least 28 characters before ParseDate's direct
      // Substring.
      if (nLen < 28 || !ParseDate(szBuffer, 20, 8, ref eCOMP.COMP_DATE))
        eCOMP.COMP_DATE = " "; // no valid date: loaded as NULL
      eCOMP.COMP_NAME = ParseSubString(szBuffer, nLen, 15, 5, "");
      eCOMP.SAND_NAME = ParseSubString(szBuffer, nLen, 159, 30, "");
      float.TryParse(ParseSubString(szBuffer, nLen, 38, 12, ""), out eCOMP.CHOKE_SIZE);
      float.TryParse(ParseSubString(szBuffer, nLen, 50, 8, ""), out eCOMP.FLOWING_TUBING_PRESSURE);
      float.TryParse(ParseSubString(szBuffer, nLen, 58, 8, ""), out eCOMP.TOP_OF_PERF);
      float.TryParse(ParseSubString(szBuffer, nLen, 66, 8, ""), out eCOMP.BASE_OF_PERF);
      float.TryParse(ParseSubString(szBuffer, nLen, 74, 8, ""), out eCOMP.INITIAL_PROD_COND);
      float.TryParse(ParseSubString(szBuffer, nLen, 82, 8, ""), out eCOMP.INITIAL_PROD_OIL);
      float.TryParse(ParseSubString(szBuffer, nLen, 90, 8, ""), out eCOMP.INITIAL_PROD_GAS);
      float.TryParse(ParseSubString(szBuffer, nLen, 98, 8, ""), out eCOMP.INITIAL_PROD_WATER);
      float.TryParse(ParseSubString(szBuffer, nLen, 114, 8, ""), out eCOMP.SHUT_IN_TUBING_PRESSURE);
      float.TryParse(ParseSubString(szBuffer, nLen, 122, 8, ""), out eCOMP.CASING_PRESSURE);
      float.TryParse(ParseSubString(szBuffer, nLen, 130, 8, ""), out eCOMP.GAS_OIL_RATIO);
      float.TryParse(ParseSubString(szBuffer, nLen, 138, 8, ""), out eCOMP.GAS_CONDENSATE_RATIO);
      float.TryParse(ParseSubString(szBuffer, nLen, 146, 5, ""), out eCOMP.INITIAL_PROD_SEDIMENT);
      float.TryParse(ParseSubString(szBuffer, nLen, 151, 8, ""), out eCOMP.GRAVITY);

      eCOMP.COMMENTS = '\0'.ToString();
      m_weh_cascomp.REMARK = '\0'.ToString();
      // COMMENTS has its length at 189-192 and text from 193, capped at 256; the CASCOMP remark
      // below keeps at most its first 126 characters.
      eCOMP.COMMENTS = ParseRemarkString(szBuffer, 193, ParseSubString(szBuffer, nLen, 189, 4, ""), 256);

      eCASCOMP.REFNUM = eCOMP.REFNUM;
      // REC_SEQ comes from columns 8-10, and DATA_TYPE from 6-7, the same two characters
      // ParseSCOUT reads as the record type.
      int.TryParse(ParseSubString(szBuffer, nLen, 8, 3, ""), out eCASCOMP.REC_SEQ);
      eCASCOMP.DATA_TYPE = ParseSubString(szBuffer, nLen, 6, 2, "");
      eCASCOMP.REMARK = ParseSubString(eCOMP.COMMENTS, eCOMP.COMMENTS.Length, 0, 126, "");
      eCOMP.CASCOMP = eCASCOMP;
    }

    //-------------------------------------------
    public void Load_WEH_CASE_INFO()
    {
      // An empty list returns without a debug note, unlike the other child loads. Each casing row
      // and its CASCOMP row share one per-row try, so a failure skips only the rest of that row.
      if (bGoForward == false) return;

      int nWEH_CASE_INFOs = m_weh_case.Count;
      if (nWEH_CASE_INFOs < 1) //1 or more than 1 
        return;

      for (int ii = 0; ii < nWEH_CASE_INFOs; ii++)
      {
        string szSQL = "insert into " + m_DS_Text + "_WEH_CASE_INFO ";
        try
        {
          szSQL += "(REFNUM, CASING_TYPE, SIZE_AT_BASE, DEPTH_AT_TOP,";
          szSQL += " DEPTH_AT_BASE, PENETRATION_DEPTH, SACKS";
          szSQL += ") ";

          szSQL += "values(";
          szSQL += m_weh_case[ii].REFNUM + ",";
          szSQL += "'" + m_weh_case[ii].CASING_TYPE + "',";
          szSQL += m_weh_case[ii].SIZE_AT_BASE + ",";
          szSQL += m_weh_case[ii].DEPTH_AT_TOP + ",";
          szSQL += m_weh_case[ii].DEPTH_AT_BASE + ",";
          szSQL += m_weh_case[ii].PENETRATION_DEPTH + ",";
          szSQL += m_weh_case[ii].SACKS;
          szSQL += ") ";

          m_dbOracle.InsertRecordToTable(szSQL);

          szSQL = "insert into " + m_DS_Text + "_WEH_CASCOMP values(";
          szSQL += m_weh_case[ii].CASCOMP.REFNUM + ",";
          szSQL += m_weh_case[ii].CASCOMP.REC_SEQ + ",";
          szSQL += "'" + m_weh_case[ii].CASCOMP.DATA_TYPE + "',";
          szSQL += "'" + m_weh_case[ii].CASCOMP.REMARK + "')";
          m_dbOracle.InsertRecordToTable(szSQL);

        }
        catch (Exception ex)
        {
          m_cEgLog.LogMsg(szSQL);
          m_cEgLog.LogMsg(ex.ToString());
          MessageBox.Show(ex.ToString());
        }
      }
    }

    //-------------------------------------------
    public void Parse_WEH_CASE_INFO(string szBuffer, ref CommonType.WEH_CASE_INFO_STRUCT eCASE)
    {
      // Fills a casing record from a type 5 line by zero-based start and length, with SACKS at 57
      // and PENETRATION_DEPTH at 63. Its CASCOMP row is built in the shared m_weh_cascomp field
      // and then assigned to eCASE.CASCOMP; all four of its fields are reassigned on each call.
      int nLen = szBuffer.Length;

      eCASE.REFNUM = m_weh_hdr.REFNUM;
      eCASE.CASING_TYPE = ParseSubString(szBuffer, nLen, 15, 12, "");
      double.TryParse(ParseSubString(szBuffer, nLen, 27, 18, ""), out eCASE.SIZE_AT_BASE);
      int.TryParse(ParseSubString(szBuffer, nLen, 45, 6, ""), out eCASE.DEPTH_AT_TOP);
      int.TryParse(ParseSubString(szBuffer, nLen, 51, 6, ""), out eCASE.DEPTH_AT_BASE);
      int.TryParse(ParseSubString(szBuffer, nLen, 63, 6, ""), out eCASE.PENETRATION_DEPTH);
      int.TryParse(ParseSubString(szBuffer, nLen, 57, 6, ""), out eCASE.SACKS);

      eCASE.COMMENTS = '\0'.ToString();
      // Remark length at 79-82, text from 83, capped at 256; the CASCOMP remark below takes at
      // most its first 126 characters.
      eCASE.COMMENTS = ParseRemarkString(szBuffer, 83, ParseSubString(szBuffer, nLen, 79, 4, ""), 256);

      m_weh_cascomp.REFNUM = eCASE.REFNUM;
      int.TryParse(ParseSubString(szBuffer, nLen, 8, 3, ""), out m_weh_cascomp.REC_SEQ);

      m_weh_cascomp.DATA_TYPE = ParseSubString(szBuffer, nLen, 6, 2, " ");
      m_weh_cascomp.REMARK = '\0'.ToString();
      m_weh_cascomp.REMARK = ParseSubString(eCASE.COMMENTS, eCASE.COMMENTS.Length, 0, 126, " ");
      eCASE.CASCOMP = m_weh_cascomp;

    }

    //-------------------------------------------
    public void Parse_WEH_SPBHLOC(string szBuffer, ref CommonType.WEH_SPBHLOC_STRUCT eSPBHLOC)
    {
      // Fills a separate bottom-hole location from a type 3 line with LOC_TYPE 04. It first resets
      // m_well_loc's bottom to the surface and uses that as the fallback, then reads the latitude
      // at 39 and the longitude at 52, 13 characters each. A valid pair becomes the new bottom and
      // is appended to m_lis_LatLon_spbhloc for Load_WELL_LOC. REFNUM and the surface come from
      // the current header, so this line must follow its type 1 line.
      if (bGoForward == false) return;

      int nLen = szBuffer.Length;

      eSPBHLOC.REFNUM = m_weh_hdr.REFNUM;
      int.TryParse(ParseSubString(szBuffer, nLen, 8, 3, ""), out eSPBHLOC.REC_SEQ);
      eSPBHLOC.LOC_TYPE = "04";
      int.TryParse(ParseSubString(szBuffer, nLen, 27, 5, ""), out eSPBHLOC.NS_OFFSET);
      eSPBHLOC.NS_DIR = ParseSubString(szBuffer, nLen, 32, 1, " ");
      int.TryParse(ParseSubString(szBuffer, nLen, 33, 5, ""), out eSPBHLOC.EW_OFFSET);
      eSPBHLOC.EW_DIR = ParseSubString(szBuffer, nLen, 38, 1, " ");
      eSPBHLOC.AREA_CODE = ParseSubString(szBuffer, nLen, 15, 5, " ");
      SplitBlkExt(ParseSubString(szBuffer, nLen, 20, 7, ""), ref eSPBHLOC.BLK_NUM, ref eSPBHLOC.BLK_EXT);
      eSPBHLOC.REMARK = '\0'.ToString();
      eSPBHLOC.REMARK = ParseRemarkString(szBuffer, 95, ParseSubString(szBuffer, nLen, 91, 4, ""), 126);
      // Setting the flag here makes Load_WELL_LOC recompute the bottom from the list, even if an
      // earlier type 4 line had cleared it.
      m_bNeedBottLoc = true;
      CommonType.LAT_LON_STRUCT sLatLon;
      sLatLon.LAT = m_well_loc.BOTT_LAT27 = m_well_loc.SURF_LAT27;
      sLatLon.LON = m_well_loc.BOTT_LONG27 = m_well_loc.SURF_LONG27;
      bool bSPHBLatLon = ParseLatLon(szBuffer, nLen, 39, 13, 52, 13, ref sLatLon, "Parse_WEH_SPBHLOC.SURF_LAT27_LON");
      if (bSPHBLatLon)
      {
        m_well_loc.BOTT_LAT27 = sLatLon.LAT;
        m_well_loc.BOTT_LONG27 = sLatLon.LON;
        m_lis_LatLon_spbhloc.Add(sLatLon);
      }

    }

    //-------------------------------------------
    public void Parse_WEH_ABHLOC(string szBuffer, ref CommonType.WEH_ABHLOC_STRUCT weh_abhloc)
    {
      // Fills an actual bottom-hole record from a type 4 line in a local struct that is assigned
      // to weh_abhloc at the end. Lat/lon come from the same columns as in type 3 lines. A valid
      // pair becomes m_well_loc's bottom and clears m_bNeedBottLoc so Load_WELL_LOC keeps it; an
      // invalid one leaves the bottom at the surface and the flag true. The position is not added
      // to any list.
      int nLen = szBuffer.Length;
      CommonType.WEH_ABHLOC_STRUCT eABHLOC = new CommonType.WEH_ABHLOC_STRUCT();
      eABHLOC.REFNUM = m_weh_hdr.REFNUM;
      int.TryParse(ParseSubString(szBuffer, nLen, 8, 3, ""), out eABHLOC.REC_SEQ);
      eABHLOC.HOLE_ID = ParseSubString(szBuffer, nLen, 11, 4, "");
      int.TryParse(ParseSubString(szBuffer, nLen, 27, 5, ""), out eABHLOC.NS_OFFSET);
      eABHLOC.NS_DIR = ParseSubString(szBuffer, nLen, 32, 1, "");
      int.TryParse(ParseSubString(szBuffer, nLen, 33, 5, ""), out eABHLOC.EW_OFFSET);
      eABHLOC.EW_DIR = ParseSubString(szBuffer, nLen, 38, 1, "");
      int.TryParse(ParseSubString(szBuffer, nLen, 91, 6, ""), out eABHLOC.ABHL_MD);
      int.TryParse(ParseSubString(szBuffer, nLen, 97, 6, ""), out eABHLOC.ABHL_TVD);

      m_bNeedBottLoc = true;
      CommonType.LAT_LON_STRUCT sLatLon;
      sLatLon.LAT = m_well_loc.BOTT_LAT27 = m_well_loc.SURF_LAT27;
      sLatLon.LON = m_well_loc.BOTT_LONG27 = m_well_loc.SURF_LONG27;
      bool bABHLatLon = ParseLatLon(szBuffer, nLen, 39, 13, 52, 13, ref sLatLon, "Parse_WEH_ABHLOC.SURF_LAT27_LON");
      if (bABHLatLon)
      {
        m_well_loc.BOTT_LAT27 = sLatLon.LAT;
        m_well_loc.BOTT_LONG27 = sLatLon.LON;
        m_bNeedBottLoc = false;
      }

      eABHLOC.REMARK = '\0'.ToString();
      // Remark length at 103-106, text from 107, capped at 122.
      eABHLOC.REMARK = ParseRemarkString(szBuffer, 107, ParseSubString(szBuffer, nLen, 103, 4, ""), 122);
      weh_abhloc = eABHLOC;
    }

    //-------------------------------------------
    public void Parse_Well_Header(string szBuffer, ref CommonType.WEH_HDR_STRUCT weh_hdr, ref CommonType.WELL_HDR_STRUCT well_hdr,
      ref CommonType.WELL_LOC_STRUCT well_loc, ref CommonType.WELL_OFFSHORE_STRUCT well_offshore,
      ref CommonType.WEH_MAINT_STRUCT weh_maint, ref CommonType.WEH_CASCOMP_STRUCT weh_cascomp,
      ref CommonType.WEH_SPBHLOC_STRUCT eSPBHLOC)
    {
      // Parses a type 1 line into seven structs at once. Lines shorter than 12 characters return
      // before any field is touched. Fields are fixed zero-based columns given as start and
      // length; numbers use TryParse, so blank ones become 0, and fields past the line end become
      // a single space.
      int nLen = szBuffer.Length;
      if (nLen < 12) return;
      m_weh_hdr = weh_hdr;
      // weh_hdr gets the zero-padded ID from ParseWellID, while well_hdr.WELL_ID below keeps the
      // raw 12 characters.
      ParseWellID(szBuffer, nLen, 11, 12, ref weh_hdr.WELL_ID);
      weh_hdr.WELLKEY = ParseSubString(szBuffer, nLen, 000, 6, "Parse_Well_Header.WELLKEY ");
      weh_hdr.FIELD_DESC = ParseSubString(szBuffer, nLen, 083, 24, "Parse_Well_Header.FIELD_DESC ");
      weh_hdr.PERMIT_NUM = ParseSubString(szBuffer, nLen, 165, 10, "Parse_Well_Header.PERMIT_NUM ");

      weh_hdr.TD_DATE = ParseSubString(szBuffer, nLen, 277, 08, " Parse_Well_Header.TD_DATE");
      weh_hdr.SUSP_DATE = ParseSubString(szBuffer, nLen, 285, 08, "Parse_Well_Header.SUSP_DATE ");
      int.TryParse(ParseSubString(szBuffer, nLen, 240, 6, ""), out weh_hdr.PROP_TVD);
      int.TryParse(ParseSubString(szBuffer, nLen, 198, 06, ""), out weh_hdr.ATD_OH);
      int.TryParse(ParseSubString(szBuffer, nLen, 204, 06, ""), out weh_hdr.ATD_ST1);
      int.TryParse(ParseSubString(szBuffer, nLen, 210, 06, ""), out weh_hdr.ATD_ST2);
      int.TryParse(ParseSubString(szBuffer, nLen, 216, 06, ""), out weh_hdr.ATD_ST3);
      int.TryParse(ParseSubString(szBuffer, nLen, 222, 06, ""), out weh_hdr.ATD_ST4);
      int.TryParse(ParseSubString(szBuffer, nLen, 228, 06, ""), out weh_hdr.ATD_ST5);
      int.TryParse(ParseSubString(szBuffer, nLen, 234, 06, ""), out weh_hdr.ATD_ST6);
      int.TryParse(ParseSubString(szBuffer, nLen, 246, 06, ""), out weh_hdr.PLGBK_TD);
      int.TryParse(ParseSubString(szBuffer, nLen, 252, 06, ""), out weh_hdr.PROP_MD);
      int.TryParse(ParseSubString(szBuffer, nLen, 258, 06, ""), out weh_hdr.DEEPEST_MD);
      int.TryParse(ParseSubString(szBuffer, nLen, 192, 06, ""), out weh_hdr.PRES_ATD);
      weh_hdr.HORIZONTAL = ParseSubString(szBuffer, nLen, 357, 01, "");
      weh_hdr.SUBSALT = ParseSubString(szBuffer, nLen, 356, 01, "");
      // EXPLORATRY and PLUG are set to N for every header line.
      weh_hdr.EXPLORATRY = "N";
      weh_hdr.PLUG = "N";

      well_hdr.WELL_ID = ParseSubString(szBuffer, nLen, 011, 12, "");
      well_hdr.WELL_TYPE = ParseSubString(szBuffer, nLen, 334, 8, "");
      well_hdr.WELL_NUMBER = ParseSubString(szBuffer, nLen, 047, 10, "");
      int.TryParse(ParseSubString(szBuffer, nLen, 132, 04, ""), out well_hdr.OPERATOR_CODE);
      well_hdr.COMP_DATE = ParseSubString(szBuffer, nLen, 301, 08, "");
      well_hdr.SPUD_DATE = ParseSubString(szBuffer, nLen, 293, 08, "");
      well_hdr.RIGOPER = ParseSubString(szBuffer, nLen, 136, 15, "");
      well_hdr.RIGNAME = ParseSubString(szBuffer, nLen, 513, 15, "");
      well_hdr.FIELD_NAME = ParseSubString(szBuffer, nLen, 083, 24, "");

      // Surface and bottom areas sit at 23 and 35, each followed by a 7-character block field;
      // SplitBlkExt receives each block field and writes the block number and extension through
      // ref.
      well_offshore.SURF_AREA = ParseSubString(szBuffer, nLen, 23, 5, "");
      SplitBlkExt(ParseSubString(szBuffer, nLen, 28, 7, ""), ref well_offshore.SURF_BLOCK, ref well_offshore.SURF_BEXT);
      well_offshore.SURF_AREA = ParseEgAreaCode(well_offshore.SURF_AREA, well_offshore.SURF_BLOCK, well_offshore.SURF_BEXT);

      int.TryParse(ParseSubString(szBuffer, nLen, 360, 5, ""), out well_offshore.SURF_NS_OFFSET);
      well_offshore.SURF_NS_TEXT = ParseSubString(szBuffer, nLen, 365, 1, "");
      int.TryParse(ParseSubString(szBuffer, nLen, 366, 5, ""), out well_offshore.SURF_EW_OFFSET);
      well_offshore.SURF_EW_TEXT = ParseSubString(szBuffer, nLen, 371, 1, "");
      well_offshore.BOTT_AREA = ParseSubString(szBuffer, nLen, 35, 5, "");
      SplitBlkExt(ParseSubString(szBuffer, nLen, 40, 7, ""), ref well_offshore.BOTT_BLOCK, ref well_offshore.BOTT_BEXT);

      well_offshore.LEASE_TYPE = ParseSubString(szBuffer, nLen, 177, 1, "");
      well_offshore.LEASE_NUMBER = ParseSubString(szBuffer, nLen, 178, 6, "");
      int.TryParse(ParseSubString(szBuffer, nLen, 264, 6, ""), out well_offshore.WATER_DEPTH);
      int.TryParse(ParseSubString(szBuffer, nLen, 270, 5, ""), out well_offshore.DRILLING_ELEVATION);
      well_offshore.ELEVATION_DATUM = ParseSubString(szBuffer, nLen, 275, 2, "");

      // WEH_SPBHLOC
      eSPBHLOC.LOC_TYPE = "02";
      // The header also yields the well's first location entry, LOC_TYPE 02, built from the
      // surface offsets and area; ParseSCOUT appends it to m_weh_spbhloc.
      int.TryParse(ParseSubString(szBuffer, nLen, 8, 3, ""), out eSPBHLOC.REC_SEQ);
      int.TryParse(ParseSubString(szBuffer, nLen, 360, 5, ""), out eSPBHLOC.NS_OFFSET);
      eSPBHLOC.NS_DIR = ParseSubString(szBuffer, nLen, 365, 1, "");
      int.TryParse(ParseSubString(szBuffer, nLen, 366, 5, ""), out eSPBHLOC.EW_OFFSET);
      eSPBHLOC.EW_DIR = ParseSubString(szBuffer, nLen, 371, 1, "");
      eSPBHLOC.AREA_CODE = ParseSubString(szBuffer, nLen, 23, 5, "");
      eSPBHLOC.BLK_NUM = 0; // intger as a default
      eSPBHLOC.BLK_EXT = "   ";
      SplitBlkExt(ParseSubString(szBuffer, nLen, 28, 7, ""), ref eSPBHLOC.BLK_NUM, ref eSPBHLOC.BLK_EXT);
      eSPBHLOC.AREA_CODE = ParseEgAreaCode(eSPBHLOC.AREA_CODE, eSPBHLOC.BLK_NUM, eSPBHLOC.BLK_EXT);
      eSPBHLOC.REMARK = '\0'.ToString();
      // Remark length at 538-541, text from 542, capped at 126.
      eSPBHLOC.REMARK = ParseRemarkString(szBuffer, 542, ParseSubString(szBuffer, nLen, 538, 4, ""), 126);

      // Maintenance fields need a line longer than 494 characters. Shorter lines get REACTIV_DATE
      // as a space (loaded as NULL), PROSPECT_CODE 0 and an empty name.
      if (nLen > 494)
      {
        weh_maint.REACTIV_DATE = ParseSubString(szBuffer, nLen, 317, 08, "").Trim();
        int.TryParse(ParseSubString(szBuffer, nLen, 489, 04, ""), out weh_maint.PROSPECT_CODE);
        weh_maint.PROSPECT_NAME = ParseSubString(szBuffer, nLen, 493, 20, "");
      }
      else
      {
        weh_maint.REACTIV_DATE = " ";
        weh_maint.PROSPECT_CODE = 0;
        weh_maint.PROSPECT_NAME = "";
      }

      // Well_loc
      well_loc.PRIORITY = 1;
      well_loc.LOCATION_TYPE = "OFF";
      // Surface lat/lon sit at 392 and 405, 13 characters each. A failed parse gives 0, and a
      // parsed NaN in either resets both to 0. The bottom starts equal to the surface and may be
      // replaced by type 3 and 4 lines.
      float.TryParse(ParseSubString(szBuffer, nLen, 392, 13, ""), out well_loc.SURF_LAT27);
      float.TryParse(ParseSubString(szBuffer, nLen, 405, 13, ""), out well_loc.SURF_LONG27);
      if (float.IsNaN(well_loc.SURF_LAT27) || float.IsNaN(well_loc.SURF_LONG27))
      {
        well_loc.SURF_LAT27 = 0f;
        well_loc.SURF_LONG27 = 0f;
      }
      well_loc.BOTT_LAT27 = well_loc.SURF_LAT27;
      well_loc.BOTT_LONG27 = well_loc.SURF_LONG27;

      if (well_hdr.WELL_ID.Contains("608074001700"))  // Projected BH loc and Sep BH loc
        bGoForward = true;


    }

    //-------------------------------------------
    public void ParseSCOUT()
    {
      // Needs SetLogin, DbLoaderLog, Dataset and Filename set beforehand. Empties the per-well
      // lists and loads the area code lookup before reading.
      INITIALIZE();    // included AreaCode
      m_lisEG_AREACODE = new List<CommonType.EG_AREACODE_STRUCT>();
      m_lisEG_AREACODE = m_dbOracle.GetEgAreacodeLookup();

      // Counts wells in this file; the first type 1 line sees 0, so nothing is written before it.
      nOOSA = 0;

      try
      {
        using (FileStream fs = new FileStream(m_strFileName, FileMode.Open, FileAccess.Read))
        {
          TextReader chRd = new StreamReader(fs);
          string chLine;

          while ((chLine = chRd.ReadLine()) != null)
          {
            int StructType;
            int nLen = chLine.Length;
            // Lines of 10 characters or fewer are skipped.
            if (nLen > 10)
            {
              if (chLine.Contains("'")) // fix weird punctuation marking
              {
                // Each quote becomes a space, so nLen stays valid. The Load_ methods put text
                // fields inside single quotes, and a quote in the data would end that literal
                // early.
                string strTemp = chLine.Replace("'", " ");
                chLine = strTemp;
              }

              // Columns 6-7 hold the record type. A non-numeric value gives 0, and any type other
              // than 1, 3, 4, 5, 6 or 7 is ignored.
              string strTemp0 = ParseSubString(chLine, nLen, 6, 2, "");
              int.TryParse(strTemp0, out StructType);

              if (StructType == 1)
              {
                // A new header means the previous well is complete, so it is written and then the
                // lists are emptied. m_bLoadData is set again just below, so it stays true while a
                // well is buffered.
                if (nOOSA > 0)
                {
                  Load_OOSA();
                  m_bLoadData = false;
                  INITIALIZE();
                }
                nOOSA++;
                CommonType.WEH_SPBHLOC_STRUCT eSPBHLOC = new CommonType.WEH_SPBHLOC_STRUCT();
                // The member fields are passed by ref, so the header parse writes straight into
                // the state the Load_ methods read.
                Parse_Well_Header(chLine, ref m_weh_hdr, ref m_well_hdr, ref m_well_loc,
                  ref m_well_offshore, ref m_weh_maint, ref m_weh_cascomp, ref eSPBHLOC);
                m_weh_spbhloc.Add(eSPBHLOC);
                m_bLoadData = true;
              }

              if (StructType == 3)
              {
                CommonType.WEH_SPBHLOC_STRUCT eSPBHLOC = new CommonType.WEH_SPBHLOC_STRUCT();
                Parse_WEH_SPBHLOC(chLine, ref eSPBHLOC);
                m_weh_spbhloc.Add(eSPBHLOC);
              }

              if (StructType == 4)
              {
                CommonType.WEH_ABHLOC_STRUCT eABHLOC = new CommonType.WEH_ABHLOC_STRUCT();
                Parse_WEH_ABHLOC(chLine, ref eABHLOC);
                m_weh_abhloc.Add(eABHLOC);
              }

              if (StructType == 5)
              {
                CommonType.WEH_CASE_INFO_STRUCT eCASE = new CommonType.WEH_CASE_INFO_STRUCT();
                Parse_WEH_CASE_INFO(chLine, ref eCASE);
                m_weh_case.Add(eCASE);
              }

              if (StructType == 6)
              {
                CommonType.WEH_COMP_INFO_STRUCT eCOMP = new CommonType.WEH_COMP_INFO_STRUCT();
                CommonType.WEH_CASCOMP_STRUCT eCASCOMP = new CommonType.WEH_CASCOMP_STRUCT();
                // REFNUM is set before parsing because Parse_WEH_COMP_INFO copies it into the
                // CASCOMP row.
                eCOMP.REFNUM = m_weh_hdr.REFNUM;
                eCASCOMP.REFNUM = m_weh_hdr.REFNUM;
                Parse_WEH_COMP_INFO(chLine, ref eCOMP, ref eCASCOMP);
                m_weh_comp.Add(eCOMP);
              }

              if (StructType == 7)
              {
                CommonType.WEH_DRLG_INFO_STRUCT eDRLG = new CommonType.WEH_DRLG_INFO_STRUCT();
                eDRLG.REFNUM = m_weh_hdr.REFNUM;
                Parse_WEH_DRLG(chLine, ref eDRLG);
                m_weh_drlg.Add(eDRLG);
              }
            }  // if nLen > 10
          }
          chRd.Close();
          // Writes the last well, which no following type 1 line will trigger.
          if (m_bLoadData)
            Load_OOSA();
        }
      }
      catch (Exception ex)
      {
        // Any exception that reaches here, such as failing to open the file, ends the read. Wells
        // already passed to Load_OOSA are not undone, and the well being read is not loaded.
        m_cEgLog.LogMsg(ex.ToString());
        MessageBox.Show(ex.ToString());
      }
    }
  }
}
