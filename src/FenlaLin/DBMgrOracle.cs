/*
 * Wraps one Oracle connection and runs all of its SQL as text built by concatenation. The
 * constructor opens the connection from the server, user and password held by the base class. Most
 * read methods share the command and reader fields: each disposes the previous reader, calls
 * DoQuery (which replaces the shared command), reads rows, then disposes the reader again, so
 * calls on one instance must not overlap. Writes go through DoExecuteNonQuery or
 * InsertRecordToTable, which run the statement and then a commit, logging the SQL and rethrowing
 * on error. Dataset builders create families of tables named dataset_suffix, in tablespaces read
 * into static fields by GetDefaultTableSpaceName.
 */
using System;
using System.Collections.Generic;
using System.Data.OracleClient;
using System.Windows.Forms;
using System.Data;

using EgDbMgrCommon;

namespace FenlaLin
{
    /// <summary>
    /// Derives from DBMgrDatabase, whose StrServer, StrUser and StrPassword properties feed the
    /// connection string; StrUser is also written as the owner in the directory rows this class
    /// inserts.
    /// </summary>
    public class DBMgrOracle: DBMgrDatabase 
    {
        #region private and public members
        /// <summary>
        /// Set to null when the constructor fails to open it and again by Close, so a null here is
        /// how a failed construction shows through M_oraConnection. Every query and write method
        /// dereferences it.
        /// </summary>
        private OracleConnection m_oraConnection = null;
        /// <summary>
        /// Program will create log file of SQL statements.
        /// </summary>
        protected EgLog m_cEgLogSQL = new EgLog(true, "OraSQL", "SQL");
        #endregion
        #region DB variables
        /// <summary>
        /// Holds only the command of the most recent DoQuery call; DoQuery disposes the previous
        /// one before creating the next.
        /// </summary>
        protected OracleCommand command;
        /// <summary>
        /// Shared result cursor that most query methods pass as DoQuery's out argument. Each method
        /// disposes it before the query and again after reading, so one method's rows are gone once
        /// another query method runs.
        /// </summary>
        protected OracleDataReader reader;
        #endregion
        #region Datafields for loader
        /// <summary>
        /// Static, so the value is shared by every DBMgrOracle instance in the process.
        /// GetDefaultTableSpaceName sets it, and the CREATE TABLE builders put it in their
        /// TABLESPACE clauses.
        /// </summary>
        private static string m_TableSpaceDataName;
        /// <summary>
        /// Equals the data tablespace unless that is PROD_DATA, in which case it is PROD_INDEXES.
        /// The OPERATORS constraints and all lease indexes are stored here.
        /// </summary>
        private static string m_TableSpaceIndexName;
        #endregion

        /// <summary>
        /// Constructor to initialize oracle database
        /// </summary>
        /// <param name="user"></param>
        /// <param name="pwd"></param>
        /// <param name="serv"></param>
        public DBMgrOracle(string user, string pwd, string serv):base(user,  pwd,  serv)
        {
            // Any failure while building or opening the connection is shown in a message box and
            // swallowed: the caller still gets an object, but one whose connection field is null
            // rather than an exception.
            try
            {
                m_oraConnection = new OracleConnection();
                // The override below builds the string from the base-class credentials, so they
                // must be set by the base constructor before this runs.
                m_oraConnection.ConnectionString = GetConnectionStr();
                m_oraConnection.Open();

                /// to create log file.
                if (m_cEgLogSQL != null)
                {
                    /// diagnostic mode ON
                    m_cEgLogSQL.Diagnostics = true;
                    // Writes an entry once the connection is open, so each successful construction
                    // leaves a line in the SQL log.
                    m_cEgLogSQL.LogMsg("DBMgrOracle", 1);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error");
                /// mark this object as NULL to indicate error
                m_oraConnection = null;
            }

        }
        /// <summary>
        /// Closes the connection and drops the reference. After this, every method that uses
        /// m_oraConnection fails, so the instance cannot be reused.
        /// </summary>
        public void Close()
        {
            m_oraConnection.Close();
            m_oraConnection = null;
        }
        /// <summary>
        /// Get Connection String 
        /// </summary>
        /// <returns></returns>
        public override string GetConnectionStr()
        {
            // Values are concatenated as they are: server S, user A and password B give
            // Server=S;Uid=A;Pwd=B;. InsertLELUsingArrayValue and UpdateLELUsingArrayValue reuse
            // this string to open their own connections.
            return ("Server=" + this.StrServer + ";Uid=" + this.StrUser + ";Pwd=" + this.StrPassword+";");
        }
        /// <summary>
        /// retrieve oracle Connection object
        /// </summary>
        public OracleConnection M_oraConnection
        {
            get { return m_oraConnection; }
        }
        /// <summary>
        /// All logging goes through m_cEgLogSQL, so the object assigned here receives every later
        /// SQL and error entry.
        /// </summary>
        public EgLog LOG_FILE
        {
            get { return m_cEgLogSQL; }
            set { m_cEgLogSQL = value; }
        }
        /// <summary>
        /// Used by the query and write helpers just before they rethrow. Each logs the exception
        /// text first and then the SQL, both prefixed with the method name.
        /// </summary>
        private void LogErrMessage(string szMessage, int code)
        {
            m_cEgLogSQL.LogMsg(szMessage, code);
           
        }
        /// <summary>
        /// escape single quotes of a value placed inside a SQL string literal
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeLiteral(string value)
        {
            // Doubling each quote keeps the value inside its literal: A'B becomes A''B and is
            // stored as A'B. A null value stays null and concatenates as nothing, giving the
            // literal ''.
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// execute query
        /// </summary>
        /// <param name="strSQL"></param>
        public void DoQuery(string strSQL, out OracleDataReader dataReader)
        {

            // Disposes the command left by the previous call before a new one is created. The
            // reader that earlier call handed out is not touched here, which is why callers
            // dispose the shared reader field themselves before calling.
            if (command != null)
            {
                command.Dispose();
                command = null;
            }
            if (command == null)
            { command = m_oraConnection.CreateCommand(); }
            // No parameters are bound, so every value must already be embedded in strSQL, quoted
            // and escaped by the caller.
            command.CommandText = strSQL;
            // The returned reader stays open until the caller disposes it, and it ties up the
            // shared connection until then.
            dataReader = command.ExecuteReader();
        }
        /// <summary>
        /// dispose OracleCommand object and close connection
        /// </summary>
        /// <param name="cmd"></param>
        public void DisposeOracleCommand(OracleCommand cmd)
        {
            // A null command is ignored. A command with no connection is also left as it is, since
            // the Dispose call sits inside the connection check.
            if (cmd == null)
                return;

            if (cmd.Connection != null)
            {
                // Only an open connection is closed and disposed. A command made from
                // m_oraConnection therefore closes the shared connection too, and later methods on
                // this instance then find it closed.
                if (cmd.Connection.State == ConnectionState.Open)
                {
                    cmd.Connection.Close();
                    cmd.Connection.Dispose();
                }
                cmd.Dispose();
            }
        }
        /// <summary>
        /// Lists the dataset prefixes that have a well header table, in table-name order.
        /// all_tables covers every schema the user can see, so a prefix that exists in two schemas
        /// appears twice.
        /// </summary>
        public List<string> GetWellDatasets()
        {
            List<string> strDSs = new List<string>();

            // substr up to instr of the suffix cuts the suffix off: table ABC_WELL_HDR has
            // _WELL_HDR at position 4, so substr(name,1,3) yields ABC.
            string strSQL = "select substr(table_name,1, " +
                        "instr(table_name,'_WELL_HDR')-1) from all_tables " +
                        "where table_name like '%_WELL_HDR' order by table_name";

            // Releases a reader left open by an earlier query before DoQuery overwrites the field.
            if (reader != null)
            { reader.Dispose(); }

            DoQuery(strSQL, out reader);
            while (reader.Read())
            {
                string strDS = (string)reader[0];
                strDSs.Add(strDS);
            }
            if (reader != null)
            { reader.Dispose(); }
            return strDSs;
        }
        /// <summary>
        /// Same query pattern as GetWellDatasets but for the _WDIR_HDR suffix: table XYZ_WDIR_HDR
        /// yields XYZ.
        /// </summary>
        public List<string> GetDirDatasets()
        {
            List<string> strDSs = new List<string>();

            string strSQL = "select substr(table_name,1, " +
                        "instr(table_name,'_WDIR_HDR')-1) from all_tables " +
                        "where table_name like '%_WDIR_HDR' order by table_name";

            if (reader != null)
            { reader.Dispose(); }

            DoQuery(strSQL, out reader);
            while (reader.Read())
            {
                string strDS = (string)reader[0];
                strDSs.Add(strDS);
            }
            if (reader != null)
            { reader.Dispose(); }
            return strDSs;
        }
        /// <summary>
        /// Works in two steps. First it finds the schema that holds the SHOTPOINT_DIR_2D directory,
        /// then it lists the distinct db_name values stored in that directory.
        /// </summary>
        public List<string> Get2DDatasets()
        {
            // get USER.SHOTPOINT_DIR_2D name
            string szQuery = "select owner, object_name from all_objects " +
              "where object_name like '%SHOTPOINT_DIR_2D' and object_type in " +
              "('VIEW', 'TABLE', 'SYNONYM', 'SNAPSHOT') order by owner";
            if (reader != null)
            { reader.Dispose(); }

            DoQuery(szQuery, out reader);
            // Reads only the first row. With the owner ordering, that is the alphabetically first
            // owner of any view, table, synonym or snapshot whose name ends in SHOTPOINT_DIR_2D.
            // If none exists, no row is current and reading column 0 throws.
            reader.Read();
            // Column 0 is the owner, not the object name, so tbl2DDS holds a schema name that is
            // then used as a prefix for shotpoint_dir_2d.
            string tbl2DDS = (string)reader[0];

            List<string> strDSs = new List<string>();
            // For owner OWN this gives select distinct db_name from OWN.shotpoint_dir_2d, with one
            // entry per 2D dataset registered there.
            string strSQL = "select distinct db_name from " + tbl2DDS + ".shotpoint_dir_2d";
            if (reader != null)
            { reader.Dispose(); }

            DoQuery(strSQL, out reader);
            while (reader.Read())
            {
                string strDS = (string)reader[0];
                strDSs.Add(strDS);
            }
            if (reader != null)
            { reader.Dispose(); }
            return strDSs;
        }
        /// <summary>
        /// Uses the same directory-schema lookup as Get2DDatasets, then returns the owner column of
        /// the directory row whose db_name equals strDS.
        /// </summary>
        public string Get2DDatasetOwner(string strDS)
        {
            // get USER.SHOTPOINT_DIR_2D name
            string szQuery = "select owner, object_name from all_objects " +
              "where object_name like '%SHOTPOINT_DIR_2D' and object_type in " +
              "('VIEW', 'TABLE', 'SYNONYM', 'SNAPSHOT') order by owner";
            if (reader != null)
            { reader.Dispose(); }

            DoQuery(szQuery, out reader);
            reader.Read();
            string tbl2DDS = (string)reader[0];

            string strOwner = "";
            // The dataset name is escaped, so a quote in it cannot end the literal. The schema
            // prefix comes straight from the catalog query.
            string strSQL = "select owner from " + tbl2DDS +
                ".shotpoint_dir_2d where db_name = '" + EscapeLiteral(strDS) + "'";
            if (reader != null)
            { reader.Dispose(); }

            DoQuery(strSQL, out reader);
            // If several rows match, the owner read last is returned; if none match, the empty
            // string set above is returned.
            while (reader.Read())
            {
                strOwner = (string)reader[0];
            }
            if (reader != null)
            { reader.Dispose(); }

            return strOwner;
        }
        /// <summary>
        /// Runs SQL supplied by the caller and returns column 0 of the last row as text, or null
        /// when the query yields no rows.
        /// </summary>
        public string Get2DLineRefnum(string strSQL)
        {
            string refnum = null;
            if (reader != null)
            { reader.Dispose(); }

            DoQuery(strSQL, out reader);
            while (reader.Read())
            {
                refnum = reader[0].ToString();
            }
            if (reader != null)
            { reader.Dispose(); }
            return refnum;
        }
        /// <summary>
        /// Computes the next free version number for a line in the given table.
        /// </summary>
        public int Get2DLinenumVersion(string strTable, string strLineNum)
        {
            int iVersion = 0;
            string strSQL = "select max(VERSION) from "+strTable+" where LINE_NUMBER like '"+EscapeLiteral(strLineNum)+"%'";
            
            if(reader!=null)
            {reader.Dispose();}

            DoQuery(strSQL, out reader);
            // max() over no rows still returns one row whose value is NULL; it becomes an empty
            // string here.
            while (reader.Read())
            {
                string strVersion = reader[0].ToString();
                // When TryParse fails on that empty string it sets iVersion to 0, so a line with
                // no rows starts from 0.
                int.TryParse(strVersion, out iVersion);
            }
            // Returns max plus one: an existing maximum of 3 gives 4, and no matching rows gives
            // 1.
            iVersion++;
            if (reader != null)
            { reader.Dispose(); }

            return iVersion;

        }
        /// <summary>
        /// Registers a 2D dataset in the directory table and stores the latitude/longitude bounding
        /// box of its _pts table with it.
        /// </summary>
        public bool InsertShotpointDir2D(string strDbName, string strDbAccess)
        {
            // Returns false without touching the database when the shared connection is not open.
            if (m_oraConnection.State == ConnectionState.Open)
            {
                string szCheckSQL = "select min(lat), max(lat), min(lon), max(lon) from " + strDbName + "_pts";
                if(reader != null)
                { reader.Dispose(); }

                DoQuery(szCheckSQL, out reader);
                // An aggregate query returns one row, so this body runs once and its return true
                // ends the method. The return false after the loop is reached only if no row comes
                // back.
                while (reader.Read())
                {
                    double minlat = 0; double maxlat = 0; double minlong = 0; double maxlong = 0;
                    // A _pts table with no rows yields NULL bounds. They become empty strings,
                    // TryParse fails, and the bound is stored as 0.
                    double.TryParse(reader[0].ToString(), out minlat);
                    double.TryParse(reader[1].ToString(), out maxlat);
                    double.TryParse(reader[2].ToString(), out minlong);
                    double.TryParse(reader[3].ToString(), out maxlong);

                    string szQuery = "select owner, object_name from all_objects " +
                                     "where object_name like '%SHOTPOINT_DIR_2D' and object_type in " +
                                     "('VIEW', 'TABLE', 'SYNONYM', 'SNAPSHOT') order by owner";
                    // The bounds reader is disposed inside its own loop. The body returns before
                    // Read would be called on it again.
                    if(reader != null)
                    { reader.Dispose(); }

                    DoQuery(szQuery, out reader);
                    reader.Read();
                    string tbl2DDS = (string)reader[0];
                    
                    // Uses its own command instead of the shared one. No separate Commit statement
                    // follows, unlike in DoExecuteNonQuery.
                    OracleCommand new_cmd = m_oraConnection.CreateCommand();
                    // Bounds are formatted with the invariant culture so the SQL always gets a dot
                    // decimal separator: 29.5 stays 29.5 even under a locale that would print
                    // 29,5, which would split into two values in the list.
                    string strSQL = "insert into " + tbl2DDS + ".shotpoint_dir_2d (owner, db_name, db_access, minlat, maxlat, minlong, maxlong) values " +
                                                   "('" + EscapeLiteral(this.StrUser) + "','" + EscapeLiteral(strDbName) + "','" + EscapeLiteral(strDbAccess) + "'," +
                                                    minlat.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + maxlat.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," +
                                                    minlong.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + maxlong.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")";
                    new_cmd.CommandText = strSQL;
                    try
                    {
                        new_cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        LogErrMessage("InsertShotpointDir2D-" + ex.ToString(), 0);
                        LogErrMessage("InsertShotpointDir2D-" + szCheckSQL, 0);
                        throw ex;
                    }
                    
                    if (reader != null)
                    { reader.Dispose(); }

                    // The reader disposed here is the directory-schema reader opened inside the
                    // loop.
                    return true;
                }
                
            }
            else { return false; }
            return false;
        }
        /// <summary>
        /// Runs a caller-built statement on a fresh command. Unlike DoExecuteNonQuery and
        /// InsertRecordToTable, it issues no separate Commit statement. It returns false only when
        /// the connection is not open; errors are logged and rethrown.
        /// </summary>
        public bool Insert2dRecordToTable(string strSQL)
        {
            if (m_oraConnection.State == ConnectionState.Open)
            {

                OracleCommand new_cmd = m_oraConnection.CreateCommand();
                new_cmd.CommandText = strSQL;
                try
                {
                    new_cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    LogErrMessage("Insert2dRecordToTable-" + ex.ToString(), 0);
                    LogErrMessage("Insert2dRecordToTable-" + strSQL, 0);
                    throw ex;
                }
                return true;
            }
            else { return false; }
        }

        /// <summary>
        /// Create new 2d dataset with given exist dataset
        /// </summary>
        /// <param name="strExistDS"></param>
        /// <param name="strDS"></param>
        /// <returns></returns>
        public bool CreateNew2dDS(string strExistDS, string strDS)
        {
            // Creates an empty 2D dataset: _hdr and _pts tables shaped like an existing dataset's,
            // a header sequence, and a directory row.
            bool ok = true;
            string strSQL = "";

            // With a null strExistDS no tables are created; only the sequence and the directory
            // row are added.
            if (strExistDS != null)
            {
                strSQL = "Create table " + strDS + "_hdr as select * from ";
                // The condition 1=2 is never true, so CREATE TABLE AS SELECT copies the columns of
                // OLD_hdr into NEW_hdr without copying any rows.
                strSQL = strSQL + strExistDS + "_hdr where 1=2";
                ok = DoExecuteNonQuery(strSQL);
                
                strSQL = "Create table " + strDS + "_pts as select * from ";
                strSQL = strSQL + strExistDS + "_pts where 1=2";
                // The non-short-circuit & still attempts every statement. DoExecuteNonQuery throws
                // on SQL errors instead of returning false, so ok turns false only when the
                // connection is not open.
                ok = ok & DoExecuteNonQuery(strSQL);

               

            }
            // Creates the sequence NEW_hdr_seq starting at 1, named after the new header table.
            strSQL = "create sequence " + strDS + "_hdr_seq start with 1";
            ok = ok & DoExecuteNonQuery(strSQL);

            if (ok)
            {
                string szQuery = "select owner, object_name from all_objects " +
                      "where object_name like '%SHOTPOINT_DIR_2D' and object_type in " +
                      "('VIEW', 'TABLE', 'SYNONYM', 'SNAPSHOT') order by owner";

                DoQuery(szQuery, out reader);
                reader.Read();

                // Same directory-schema lookup as Get2DDatasets; only the first owner found is
                // used.
                string tbl2DDS = (string)reader[0];
                if (reader != null)
                { reader.Dispose(); }

                // The new dataset is registered with db_access public and owned by the connecting
                // user.
                strSQL = "insert into " + tbl2DDS + ".shotpoint_dir_2d (db_name, owner, db_access, creation_date) values ('" +
                            EscapeLiteral(strDS) + "','" + EscapeLiteral(this.StrUser) + "', 'public', to_date(trunc(sysdate), 'dd-mm-yy'))";
                ok = ok & DoExecuteNonQuery(strSQL);
            }
            return ok;
        }
        /// <summary>
        /// Write path for most create and drop helpers. It runs the statement and then a Commit on
        /// the same fresh command. On error it logs the exception and the SQL and rethrows, so a
        /// false return only means the connection was not open.
        /// </summary>
        public bool DoExecuteNonQuery(string strSQL)
        {
            if (m_oraConnection.State == ConnectionState.Open)
            {

                OracleCommand new_cmd = m_oraConnection.CreateCommand();
                new_cmd.CommandText = strSQL;
                try
                {
                    new_cmd.ExecuteNonQuery();
                    // Oracle commits DDL such as CREATE and DROP implicitly; this extra statement
                    // is what commits inserts and updates sent through this method.
                    new_cmd.CommandText = " Commit";
                    new_cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    LogErrMessage("DoExecuteNonQuery-" + ex.ToString(), 0);
                    LogErrMessage("DoExecuteNonQuery-" + strSQL, 0);
                    throw ex;
                }
                return true;
            }
            else { return false; }
        }
        /// <summary>
        /// Get cols name from 2d_wdir_surv tables
        /// </summary>
        /// <returns></returns>
        public List<string> GetWDirCols()
        {
            // Collects column names across every table ending in WDIR_SURV in all visible schemas.
            // distinct merges names the tables share into one entry, and no order is requested.
            List<string> wdirCols = new List<string>();

            string strSQL = "select distinct column_name " +
                        "from all_tab_columns where table_name like '%WDIR_SURV'";

            if (reader != null)
            { reader.Dispose(); }

            DoQuery(strSQL, out reader);
            while (reader.Read())
            {
                string strItem = (string)reader[0];
                wdirCols.Add(strItem);
            }
            if (reader != null)
            { reader.Dispose(); }
            return wdirCols;
        }
        /// <summary>
        /// create clone dataset (created for create empty well producion datasets (DS_WPROD)
        /// </summary>
        /// <param name="strExistDS"></param>
        /// <param name="strDS"></param>
        /// <param name="strPrefx"></param>
        /// <returns></returns>
        public bool CreateCloneDS(string strExistDS, string strDS, string Prefix)
        {
            // Clones one table of an existing dataset into an empty table for a new dataset, and
            // recreates the matching sequence.
            bool ok = false;
            string strSQL = "";


            // With no % in the value, LIKE acts as an equality test except that each underscore
            // matches any one character. For OLD and WPROD it looks for OLD_WPROD among the
            // connecting user's own tables.
            strSQL = "select table_name from user_tables where table_name like '"+strExistDS.ToUpper()+"_"+Prefix.ToUpper()+"'";
            if (reader != null)
            { reader.Dispose(); }
            DoQuery(strSQL, out reader);
            // Returns false and creates nothing when the source table is absent.
            if (!reader.HasRows)
            { return ok; }

            // For dataset NEW and suffix WPROD the sequence name is NEW_WPROD_SEQ.
            string strSeqName = strDS.ToUpper() + "_" + Prefix.ToUpper() + "_SEQ";
            strSQL = "select sequence_name from user_sequences where sequence_name like '"+strSeqName+"'";
            if (reader != null)
            { reader.Dispose(); }
            DoQuery(strSQL, out reader);
            // An existing sequence is dropped so that the create below can recreate it starting at
            // 1.
            if (reader.HasRows)
            {
                strSQL = "drop sequence "+strSeqName;
                ok = ok & DoExecuteNonQuery(strSQL);
                if(reader != null)
                {reader.Dispose(); }
            }
            
            // strExistDS was already passed to ToUpper above, so this branch is only reached with
            // a non-null value.
            if (strExistDS != null)
            {
                strSQL = "select table_name from user_tables where table_name like '" + strDS.ToUpper() + "_" + Prefix.ToUpper() + "'";
                if (reader != null)
                { reader.Dispose(); }
                DoQuery(strSQL, out reader);
                // An existing target table is dropped first, because CREATE TABLE fails when the
                // name is already taken.
                if (reader.HasRows)
                {
                    strSQL = "drop table "+strDS.ToUpper()+"_"+Prefix.ToUpper();
                    ok = ok & DoExecuteNonQuery(strSQL);
                }
                strSQL = "Create table " + strDS.ToUpper()+"_"+Prefix.ToUpper() + " as select * from ";
                strSQL = strSQL + strExistDS.ToUpper()+"_"+Prefix.ToUpper() + " where 1=2";
                // Plain assignment here, so the returned ok depends only on this create and the
                // sequence step that follows.
                ok = DoExecuteNonQuery(strSQL);
            }
            strSQL = "create sequence " + strSeqName + " start with 1";
            ok = ok & DoExecuteNonQuery(strSQL);
            if(reader != null)
            { reader.Dispose(); }
            return ok;
        }
        /// <summary>
        /// For each suffix in the list, drops NEW_suffix if present, clones it from the first
        /// dataset found with that suffix, and makes sure NEW_suffix_SEQ exists.
        /// </summary>
        public bool CreateCloneDS(string strExistDS, string strDS, List<string>listDSPrefix)
        {
            bool ok = true;
            string strSQL = "";
            int count = listDSPrefix.Count;
            for (int nIndex =0; nIndex < count; nIndex++)
            {
                
                string tbl =listDSPrefix[nIndex];
                string strDSTbl = strDS.ToUpper()+"_"+tbl.ToUpper();
                bool ok1 =false;
                // This overload tests the name exactly, while the single-suffix overload uses
                // LIKE.
                strSQL = "select table_name from user_tables where table_name = '"+strDSTbl+"'";
                if (reader != null)
                { reader.Dispose(); }
                DoQuery(strSQL, out reader);
                if (reader.HasRows)
                {
                    if (reader!= null)
                    { reader.Dispose(); }
                    strSQL = "drop table "+strDS.ToUpper()+"_"+tbl.ToUpper();
                    ok = ok &  DoExecuteNonQuery(strSQL);
                    // The commit text is itself sent through DoExecuteNonQuery, which then issues
                    // its own Commit after it.
                    strSQL = "commit ";
                    ok = ok & DoExecuteNonQuery(strSQL);
                    ok1 = true;
                }

                // GetDatasets strips _suffix from each matching table in all_tables; the first
                // name in table-name order becomes the template. NEW_suffix was dropped just
                // above, so it cannot be picked.
                List<string> strExistDSs = GetDatasets(tbl.ToUpper());
                if (strExistDSs.Count > 0)
                {
                    string OldDS = strExistDSs[0];

                    // The single-suffix overload drops and recreates the target table and sequence
                    // itself, and its result decides whether the sequence check below runs.
                    ok1 = CreateCloneDS(OldDS, strDS.ToUpper(), tbl.ToUpper());
                    strSQL = "commit ";
                    ok = ok & DoExecuteNonQuery(strSQL);
                }
                else
                {
                    // When no template exists, a message box names the missing table and the loop
                    // moves on; ok is not changed.
                    System.Windows.Forms.MessageBox.Show("Need Info to create "+strDSTbl, "Error");
                }
                // ok1 is true after the old table was dropped or after a successful clone. The
                // sequence is then created only if absent, since the clone step may already have
                // created it.
                if (ok1)
                {
                    string strSeqName = strDS.ToUpper() + "_" + tbl.ToUpper() + "_SEQ";
                    strSQL = "select sequence_name from user_sequences where sequence_name like '" + strSeqName + "'";
                    if (reader != null)
                    { reader.Dispose(); }
                    DoQuery(strSQL, out reader);
                    if (!reader.HasRows)
                    {
                        if (reader != null)
                        { reader.Dispose(); }
                        strSQL = "create sequence " + strSeqName + " start with 1";
                        ok = ok & DoExecuteNonQuery(strSQL);
                        strSQL = "commit ";
                        ok = ok & DoExecuteNonQuery(strSQL);
                    }
                }
            }


            return ok;
        }
        /// <summary>
        /// Recreate given table that drop if exist
        /// </summary>
        /// <param name="strExistDS"></param>
        /// <param name="strDS"></param>
        /// <param name="Prefix"></param>
        /// <returns></returns>
        public bool RecreateTable(string strExistDS, string strDS, string Prefix)
        {
            // Drops NEW_suffix if it exists and recreates it empty with the columns of OLD_suffix.
            bool ok = false;
            string strSQL = "";
            
            // Only tables owned by the connecting user are checked. Underscores in the value act
            // as single-character wildcards.
            strSQL = "select table_name from user_tables where table_name like '" + strDS.ToUpper() + "_" + Prefix.ToUpper() + "'";
            if (reader != null)
            { reader.Dispose(); }
            DoQuery(strSQL, out reader);
            if (reader.HasRows)
            {
                if (reader != null)
                { reader.Dispose(); }
                strSQL = "drop table " + strDS.ToUpper() + "_" + Prefix.ToUpper();
                ok = DoExecuteNonQuery(strSQL);
            }
            strSQL = "Create table " + strDS.ToUpper() + "_" + Prefix.ToUpper() + " as select * from ";
            strSQL = strSQL + strExistDS.ToUpper() + "_" + Prefix.ToUpper() + " where 1=2";
            // The create runs whether or not a drop happened, and the result of the create alone
            // is returned.
            ok = DoExecuteNonQuery(strSQL);

            return ok;
        }
        /// <summary>
        /// retrieve true if row exist given sql statement
        /// </summary>
        /// <param name="strSQL"></param>
        /// <returns></returns>
        public bool HasRow(string szSQL)
        {
            // The query itself is caller-supplied; only the existence of a first row matters.
            bool ok = false;
            try
            {
                if (reader != null)
                { reader.Dispose(); }
                DoQuery(szSQL, out reader);
                // HasRows reports whether at least one row exists without advancing the reader,
                // and the reader is disposed right after.
                ok = reader.HasRows;
            }
            catch (Exception ex)
            {
                LogErrMessage("HasRow-" + ex.ToString(), 0);
                LogErrMessage("HasRow-" + szSQL, 0);
                throw ex;
            }
            
            if (reader != null)
            { reader.Dispose(); }
            return ok;

        }
        /// <summary>
        /// Get string and integer col from Table
        /// </summary>
        /// <param name="table"></param>
        /// <param name="sItem"></param>
        /// <param name="iItem"></param>
        /// <returns></returns>
        public List<string> GetStringAndInt(string table , string sItem, string iItem)
        {
            // Returns the two columns as one flat list of strings, with values from both columns
            // interleaved.
            List<string> success = new List<string>();
            // Table T, sItem NAME and iItem ID give select NAME, ID from T order by NAME.
            string query = "select " + sItem + ", " + iItem + " from " + table + " order by " + sItem;
            
            List<CommonType.ORACLE_COLUMN_INFO> infos = new List<CommonType.ORACLE_COLUMN_INFO>();
            // GetRecords produces one entry per column per row, so the list alternates: rows (A,1)
            // and (B,2) give A, 1, B, 2.
            GetRecords(query, out infos);
            int count = infos.Count;
            for (int index = 0; index < count; index++)
            {
                success.Add(infos[index].ColValue);
            }

            return success;
        }
        /// <summary>
        /// Retrieve records given sql statement
        /// </summary>
        /// <param name="strSQL"></param>
        /// <param name="eRecords"></param>
        public void GetRecords(string strSQL, out List<CommonType.ORACLE_COLUMN_INFO> eRecords)
        {
            // Flattens the result into FieldCount entries per row, row after row, each with column
            // name, Oracle type name and value as text. A query with no rows gives an empty list.
            List<CommonType.ORACLE_COLUMN_INFO> records = new List<CommonType.ORACLE_COLUMN_INFO>();

            DoQuery(strSQL, out reader);

            int icount = reader.FieldCount;
            bool ok = reader.HasRows;
            if (ok)
            {
                while (reader.Read())
                {
                    for (int iIndex = 0; iIndex < icount; iIndex++)
                    {
                        CommonType.ORACLE_COLUMN_INFO info = new CommonType.ORACLE_COLUMN_INFO();
                        // oraVal is fetched but the value is read again below by a type-specific
                        // call.
                        object oraVal = reader.GetOracleValue(iIndex);
                        info.ColName = reader.GetName(iIndex);
                        string sColType = reader.GetDataTypeName(iIndex);
                        info.ColType = sColType;

                        // DATE columns become yyyyMMdd and lose their time of day: year 7, month
                        // 3, day 9 gives 00070309, because of the padding to 4 and 2 digits.
                        if (sColType.Contains("DATE"))
                        {
                            OracleDateTime date = reader.GetOracleDateTime(iIndex);
                            if (!date.IsNull)
                            {
                                int year = date.Year;
                                string sYear = year.ToString().PadLeft(4, '0');
                                int month = date.Month;
                                string sMonth = month.ToString().PadLeft(2, '0');
                                string sDay = date.Day.ToString().PadLeft(2, '0');

                                info.ColValue = sYear + sMonth + sDay;
                            }
                            else
                            {
                                // A null date is stored as an empty string.
                                info.ColValue = "";
                            }
                            
                           

                        }
                        else if (sColType.Contains("NUMBER"))
                        {
                            // NUMBER columns are turned into text from OracleNumber, which keeps
                            // Oracle's precision instead of going through a .NET double.
                            OracleNumber num = reader.GetOracleNumber(iIndex);
                            info.ColValue = num.ToString();

                        }
                        else
                        {
                            // Any other type is read as an OracleString, and its text form is
                            // taken first.
                            info.ColValue = reader.GetOracleString(iIndex).ToString();

                            if (reader.GetOracleString(iIndex).IsNull)
                            {
                                // A null value is replaced by a single NUL character, so callers
                                // can tell a null column from an empty string.
                                info.ColValue = "\0";
                            }


                        }
                        records.Add(info);
                    }
                }

                if (reader != null)
                { reader.Dispose(); }
                
            }
            eRecords = records;

        }
        /// <summary>
        /// Get lease table from user_table
        /// </summary>
        /// <returns></returns>
        public List<string> GetLeaseTableByDataset(string Dataset)
        {
            // Lists every lease table of one dataset, sorted by name; DropLeaseDataset uses this
            // list to decide what to drop.
            List<string> tbls = new List<string>();

            // For dataset ABC the pattern is ABC_LE%, which matches ABC_LEH, ABC_LEL, ABC_LEL2 and
            // ABC_LEO. The underscore is itself a single-character wildcard.
            string strSQL = "select table_name from all_tables where table_name like '" + Dataset + "_LE%";
            strSQL += "' order by table_name";

            DoQuery(strSQL, out reader);

            while (reader.Read())
            {
                string szTbl = (string)reader[0];
                if (szTbl != null)
                {
                    tbls.Add(szTbl);
                }
            }

            reader.Dispose();

            return tbls;
        }
        /// <summary>
        /// Returns the dataset part of every visible table whose name ends in _strPrefix, in
        /// table-name order.
        /// </summary>
        public List<string> GetDatasets(string strPrefix)
        {
            List<string> strDSs = new List<string>();
            // In LIKE, %_WPROD matches any name that ends in any one character followed by WPROD.
            string strSQL = "select table_name from all_tables where table_name like '%_" + strPrefix + "' order by table_name";
            if (reader != null)
            { reader.Dispose(); }


            DoQuery(strSQL, out reader);
            while (reader.Read())
            {
                string strDS = (string)reader[0];
                // Removes the suffix and its separator: for ABC_WPROD and prefix WPROD the length
                // is 9 - 5 - 1 = 3, giving ABC.
                strDS = strDS.Substring(0, strDS.Length - strPrefix.Length - 1);
                if (strDS != null)
                {
                    strDSs.Add(strDS);
                }
            }
            if (reader != null)
            { reader.Dispose(); }
            return strDSs;
        }
        /// <summary>
        /// NVL makes an empty table return 0, so the result is the text "0" rather than null.
        /// </summary>
        public string GetMaxRefnum(string strTable)
        {
            string refnum = null;
            string strSQL = "SELECT NVL(max(refnum),0) from " + strTable;
            if (reader != null)
            { reader.Dispose(); }
            DoQuery(strSQL, out reader);
            while (reader.Read())
            {
                refnum = reader[0].ToString();
            }
            if (reader != null)
            { reader.Dispose(); }
            return refnum;
        }
        /// <summary>
        /// Insert record into table
        /// </summary>
        /// <param name="strSQL"></param>
        /// <returns></returns>
        public bool InsertRecordToTable(string strSQL)
        {
            // Does the same as DoExecuteNonQuery: runs the statement and then a Commit on one
            // fresh command, logs and rethrows on error, and returns false only when the
            // connection is closed.
            if (m_oraConnection.State == ConnectionState.Open)
            {

                OracleCommand new_cmd = m_oraConnection.CreateCommand();
                new_cmd.CommandText = strSQL;
                try
                {
                    new_cmd.ExecuteNonQuery();
                    new_cmd.CommandText = "Commit";
                    new_cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    LogErrMessage("InsertRecordToTable-" + ex.ToString(), 0);
                    LogErrMessage("InsertRecordToTable-" + strSQL, 0);
                    throw ex;
                }
                return true;
            }
            else { return false; }
        }

        /// <summary>
        /// retrieve area's code
        /// </summary>
        /// <param name="szAreacode"></param>
        /// <param name="blk"></param>
        /// <param name="Ext"></param>
        /// <returns></returns>
        public string GetEgAreacode(string szAreacode, int blk, string Ext)
        {
            // Translates an area code through the pipearea table with up to three lookups in
            // order. If none returns a row, the input comes back unchanged.
            string result = szAreacode;

            // First lookup: the SCCODE of the row for this scout area whose block range contains
            // blk. BETWEEN is inclusive, so blk 200 matches MINBLOCK 100 and MAXBLOCK 200.
            string strSQL = "SELECT SCCODE FROM pipearea WHERE SCOUT_AREA = '"+EscapeLiteral(szAreacode)+"' AND "+blk+" between MINBLOCK and MAXBLOCK ";
            // Second lookup: acode by AREACODE, using the trimmed input. With no % in the value,
            // LIKE acts as an equality test.
            string szSQL = "select acode  from pipearea where AREACODE like '" + EscapeLiteral(szAreacode.Trim()) + "'";
            // Third lookup: acode by sccode, using the untrimmed input.
            string scSQL = "select acode  from pipearea where sccode = '" + EscapeLiteral(szAreacode) + "'";
            bool ok = false;
            try
            {
                if (reader != null)
                { reader.Dispose(); }

                DoQuery(strSQL, out reader);
                // If several rows match, the last one read is kept; ok stops the later lookups
                // from running.
                while (reader.Read())
                {
                    result = reader[0].ToString();
                    ok = true;
                }
                if (reader != null)
                { reader.Dispose(); }
                // Runs only when the block-range lookup found nothing.
                if (!ok)
                {
                    if (reader != null)
                    { reader.Dispose(); }
                    DoQuery(szSQL, out reader);
                    while (reader.Read())
                    {
                        result = reader[0].ToString();
                        ok = true;
                    }
                }
                if (reader != null)
                { reader.Dispose(); }
                // Runs only when both earlier lookups found nothing. Whatever it reads replaces
                // result, and no row leaves the input unchanged.
                if (!ok)
                {
                    if (reader != null)
                    { reader.Dispose(); }
                    DoQuery(scSQL, out reader);
                    while (reader.Read())
                    {
                        result = reader[0].ToString();
                    }
                }
                if (reader != null)
                { reader.Dispose(); }
            }
            catch (Exception ex)
            {
                LogErrMessage("GetEgAreacode-" + ex.ToString(), 0);
                throw ex;
            }
            
            return result;
        }
        /// <summary>
        /// Retrieve area lookup
        /// </summary>
        /// <returns></returns>
        public List<CommonType.EG_AREACODE_STRUCT>GetEgAreacodeLookup()
        {
            // Queries every pipearea row ordered by scout area and reads each row's columns by
            // name.
            List<CommonType.EG_AREACODE_STRUCT> arrAreacode = new List<CommonType.EG_AREACODE_STRUCT>();

            string strSQL = "select * from pipearea order by SCOUT_AREA";
            if (reader != null)
            { reader.Dispose(); }
            DoQuery(strSQL, out reader);
            int icount = reader.FieldCount;
            while (reader.Read())
            {
                for (int iIndex = 0; iIndex < icount; iIndex++)
                {
                    string szScCode = reader[iIndex].ToString();
                    string szAreacode = (string)reader["AREACODE"];
                    string sccode = (string)reader["SCCODE"];
                    string szBlockExt = (string)reader["BLOCKEXT"];
                    string scoutAreacode = (string)reader["SCOUT_AREA"];
                }
            }
            if (reader != null)
            { reader.Dispose(); }
            return arrAreacode;
        }
        /// <summary>
        /// Reports whether any row of the table has Item equal to the integer value.
        /// </summary>
        public bool IsNumberItemExisted(string Item, int value, string table, string prefix)
        {
            // Table and prefix are joined with no separator: ABC and _LEH give ABC_LEH. The int
            // value goes in unquoted, for example where REFNUM = 42.
            string strSQL = "select "+Item+" from "+table+prefix+" where "+Item+" = "+value;

            if (reader != null)
            { reader.Dispose(); }
            DoQuery(strSQL, out reader);
            bool found = reader.HasRows;
            reader.Read();

            if (reader != null)
            { reader.Dispose(); }
            return found;
        }
        /// <summary>
        /// Checks existence by exact name in all_tables in any visible schema. Oracle stores
        /// unquoted names in upper case, so pass ABC_LEH rather than abc_leh.
        /// </summary>
        public bool IsTableExisted(string tableName)
        {
            string strSQL = "select table_name from all_tables where table_name = '" + tableName + "'";
            if (reader != null)
            { reader.Dispose(); }

            DoQuery(strSQL, out reader);
            bool found = reader.HasRows;
            if (reader != null)
            { reader.Dispose(); }
            return found;
        }
        /// <summary>
        /// Same as IsNumberItemExisted but compares against an escaped, quoted string value.
        /// </summary>
        public bool IsStringItemExisted(string Item, string value, string table, string prefix)
        {
            string strSQL = "select " + Item + " from " + table + prefix + " where " + Item + " = '" + EscapeLiteral(value)+"'";

            if (reader != null)
            { reader.Dispose(); }
            DoQuery(strSQL, out reader);
            bool found = reader.HasRows;

            if (found)
            {
                while (reader.Read())
                {
                    string itemValue = (string)reader.GetOracleString(0);
                }
            }
            if (reader != null)
            { reader.Dispose(); }
            return found;
        }
        /// <summary>
        /// Retrieve Refnum of well table
        /// </summary>
        /// <param name="szAPI"></param>
        /// <param name="Prefix"></param>
        /// <returns></returns>
        public int GetRefnum(string strTable, string szAPI)
        {
            // Looks up REFNUM where Well_ID equals szAPI. When no row matches, GetIntItem leaves
            // the value at 0, and that is returned.
            int refnum = 0;
            string szWhereClause = " where Well_ID = '" + EscapeLiteral(szAPI) + "'";
            this.GetIntItem("REFNUM", strTable, szWhereClause, out refnum);
            return refnum;
        }
        /// <summary>
        /// Like GetRefnum for any column, but returns -1 when no row matches, so callers can tell a
        /// missing row from a REFNUM of 0.
        /// </summary>
        public int GetRefnumByItem(string strTable, string Item, string Value)
        {
            bool ok = false;
            int refnum = 0;
            string szWC;
            szWC = " where "+Item+" = '"+EscapeLiteral(Value)+"'";
            ok = this.GetIntItem("REFNUM", strTable, szWC, out refnum);
            if (!ok)
            {
                refnum = -1;
            }
            return refnum;
        }
        /// <summary>
        /// Retrieves one field from row depending on the selection criteria specified.
        /// </summary>
        /// <param name="szItem">Column Header to fetch</param>
        /// <param name="Table">Table to fetch from</param>
        /// <param name="szWhereClause">where clause criteria</param>
        /// <param name="strResult">field value</param>
        /// <returns>true if success else fail</returns>
        public bool GetStringItem(string szItem, string Table, string szWhereClause, out string strResult)
        {
            // Item, table and where clause are all inserted as raw SQL text, so the clause must
            // begin with its own where keyword.
            string result = null;

            // NVL maps a null column to a single space. A matching row with a null value therefore
            // gives " " and true, while no matching row gives null and false.
            string szSql = "SELECT NVL(" + szItem + ",' ') from " + Table + " " + szWhereClause;

            bool bSuccess = false;
            try
            {
                if (reader != null)
                { reader.Dispose(); }

                DoQuery(szSql, out reader);

                if (reader.HasRows)
                {
                    bSuccess = true;
                    // When the clause matches several rows, the last value read is returned.
                    while (reader.Read())
                    {
                        result = (string)reader.GetOracleString(0);
                    }
                }
            }
            catch (Exception ex)
            {
                bSuccess = false;

                LogErrMessage("GetStringItem-" + ex.ToString(), 0);
                LogErrMessage("GetStringItem-" + szSql, 0);
                throw ex;
            }
            strResult = result;
            if (reader != null)
            { reader.Dispose(); }
            return bSuccess;
        }
        /// <summary>
        /// Retrieves one integer field from row depending on the selection criteria specified.
        /// </summary>
        /// <param name="szItem">Column Header to fetch</param>
        /// <param name="Table">Table to fetch from</param>
        /// <param name="szWhereClause">where clause criteria</param>
        /// <param name="iResult">field value</param>
        /// <returns>true if success else fail</returns>
        public bool GetIntItem(string szItem, string Table, string szWhereClause, out int iResult)
        {
            // Integer counterpart of GetStringItem, with the same raw where clause and the same
            // last-row-wins reading.
            int result = 0;

            // NVL maps a null column to 0, so a null value and a missing row both give 0; only the
            // return value tells them apart.
            string szSql = "SELECT NVL(" + szItem + ",0) from " + Table + " " + szWhereClause;

            bool bSuccess = false;
            try
            {
                if (reader != null)
                { reader.Dispose(); }

                DoQuery(szSql, out reader);

                if (reader.HasRows)
                {
                    bSuccess = true;
                    while (reader.Read())
                    {
                        result = reader.GetInt32(0);
                        
                    }
                }
            }
            catch (Exception ex)
            {
                bSuccess = false;
                LogErrMessage("GetIntItem-" + ex.ToString(), 0);
                LogErrMessage("GetIntItem-" + szSql, 0);
                throw ex;
            }
            iResult = result;
            if (reader != null)
            { reader.Dispose(); }
            return bSuccess;
        }

        /// <summary>
        /// Get Default TableSpace's Name
        /// </summary>
        public void GetDefaultTableSpaceName()
        {
            // The lease header, operators and tops builders call this first. Create_LEL_Table,
            // Create_LEL2_Table, Create_LEO_Table and Create_LEASE_Index rely on a call made
            // earlier, for example by Create_LEH_Table inside CreateLeaseDataset.
            string TableSpaceName = null;

            // user_users describes only the connecting user, so the loop below reads one row.
            string query_SQL = "select default_tablespace from user_users";

            try
            {
                DoQuery(query_SQL, out reader);
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        TableSpaceName = (string)reader.GetOracleString(0);
                    }
                }
            }
            catch (Exception e)
            {
                throw (e);
            }
            // Data and index tablespaces start out the same.
            m_TableSpaceDataName = TableSpaceName;
            m_TableSpaceIndexName = TableSpaceName;

            if (m_TableSpaceDataName.ToUpper() == "PROD_DATA")
            {
                // Only PROD_DATA gets a separate index tablespace. In any other case indexes share
                // the data tablespace.
                m_TableSpaceIndexName = "PROD_INDEXES";
            }
            if (reader != null)
            { reader.Dispose(); }
        }
        /// <summary>
        /// Create Lease Header Table
        /// </summary>
        /// <param name="NEW_DATASET"></param>
        /// <returns></returns>
        public bool Create_LEH_Table(string NEW_DATASET)
        {
            // Refreshes the static tablespace names that this statement and the later lease
            // builders use.
            GetDefaultTableSpaceName();

            bool bSuccess = true;

            // Builds the lease header table. REFNUM is the primary key and LENUM is unique; for
            // dataset ABC the constraints are PK_ABC_LEH and UK_ABC_LEH. Both of their indexes go
            // to the data tablespace with 100k extents.
            string szSQL =
                "CREATE TABLE " + NEW_DATASET + "_LEH (REFNUM NUMBER NOT NULL, " + "\r\n" +
                " AREACODE VARCHAR2(6) NOT NULL," + "\r\n" +
                " LBNUM    NUMBER(4) NOT NULL, " + "\r\n" +
                " LBEXT    VARCHAR2(3)," + "\r\n" +
                " LENUM    VARCHAR2(10)," + "\r\n" +
                " SNAM     VARCHAR2(4)," + "\r\n" +
                " OPN      VARCHAR2(31)," + "\r\n" +
                " OPC      NUMBER(6)," + "\r\n" +
                " ACR      NUMBER(10,3)," + "\r\n" +
                " INITA    NUMBER(14,4)," + "\r\n" +
                " BON      NUMBER(16,2)," + "\r\n" +
                " BONA     NUMBER(12,2)," + "\r\n" +
                " STAT     VARCHAR2(25)," + "\r\n" +
                " MINER    VARCHAR2(11)," + "\r\n" +
                " SDATE    DATE," + "\r\n" +
                " STATDAT  DATE," + "\r\n" +
                " EFDATE   DATE," + "\r\n" +
                " TDATE    DATE," + "\r\n" +
                " EDATE    DATE," + "\r\n" +
                " REVDATE  DATE," + "\r\n" +
                " DIST     VARCHAR2(1)," + "\r\n" +
                " LEFLAG   NUMBER(2)," + "\r\n" +
                " INT      VARCHAR2(1)," + "\r\n" +
                " ORD4     VARCHAR2(1)," + "\r\n" +
                " PLOTFLG  VARCHAR2(1)," + "\r\n" +
                " LPLANA   VARCHAR2(1)," + "\r\n" +
                " LSOPAC   VARCHAR2(1)," + "\r\n" +
                " LQUALT   VARCHAR2(1)," + "\r\n" +
                " LLOWAT   NUMBER(5)," + "\r\n" +
                " LHIWAT   NUMBER(5)," + "\r\n" +
                " LMROV    NUMBER(9)," + "\r\n" +
                " LDROV    NUMBER(9)," + "\r\n" +
                " LFPRODAT DATE," + "\r\n" +
                " LYEARS   NUMBER(2)," + "\r\n" +
                " LNUMBLK  NUMBER," + "\r\n" +
                " LEASTYP  VARCHAR2(2)," + "\r\n" +
                " LAHFLAG  VARCHAR2(2)," + "\r\n" +
                " LROYALTY NUMBER(10,7)," + "\r\n" + 
                " LSRCODE  VARCHAR2(4) " + "\r\n" +
                     " ,CONSTRAINT PK_" + NEW_DATASET + "_LEH" + " PRIMARY KEY (REFNUM) USING INDEX " + "\r\n" +
                     " TABLESPACE " + m_TableSpaceDataName + " STORAGE (INITIAL 100k NEXT 100k PCTINCREASE 0) " +
                     "\r\n" +
                " ,CONSTRAINT UK_" + NEW_DATASET + "_LEH" + " UNIQUE (LENUM) USING INDEX " + "\r\n" +
                     " TABLESPACE " + m_TableSpaceDataName + " STORAGE (INITIAL 100k NEXT 100k PCTINCREASE 0) " +
                     "\r\n" +
                ")";

            try
            {
                // Tabs become spaces before execution. Several of the other builders embed \t
                // between column names and types.
                szSQL = szSQL.Replace('\t', ' ');
                // DoExecuteNonQuery's false for a closed connection is not checked, so only a
                // thrown error sets bSuccess to false.
                DoExecuteNonQuery(szSQL);
            }
            catch (Exception ex)
            {
                m_cEgLogSQL.LogMsg(szSQL, 0);
                m_cEgLogSQL.LogMsg(ex.ToString(), 0);
                bSuccess = false;
                // The error is logged, shown and swallowed; the caller sees only the false result.
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }

            return bSuccess;

        }
        /// <summary>
        /// create Lease Land Plat Table
        /// </summary>
        /// <param name="NEW_DATASET"></param>
        /// <returns></returns>
        public bool Create_LEL_Table(string NEW_DATASET)
        {
            // Must run after Create_LEH_Table, because the foreign key below references the header
            // table.
            bool bSuccess = true;

            // REFNUM references ABC_LEH with on delete cascade, so deleting a header removes its
            // plat points. The constraint is named FK_ABC_LEL, which is the name DropLeaseDataset
            // drops.
            string szSQL =
                "CREATE TABLE " + NEW_DATASET + "_LEL (REFNUM NUMBER , " + "\r\n" +
                " PTNUM   NUMBER(4)," + "\r\n" +
                " LAT     NUMBER(11,6), " + "\r\n" +
                " LON     NUMBER(11,6) " + "\r\n" +
                " ,CONSTRAINT FK_" + NEW_DATASET + "_LEL " + " foreign key (refnum) " +
                " references " + NEW_DATASET + "_LEH " + " on delete cascade)" +
                "\r\n" +
                " TABLESPACE " + m_TableSpaceDataName + " STORAGE (INITIAL 100k NEXT 100k PCTINCREASE 0) " +
                "\r\n";

            try
            {
                szSQL = szSQL.Replace('\t', ' ');
                DoExecuteNonQuery(szSQL);
            }
            catch (Exception ex)
            {
                m_cEgLogSQL.LogMsg(szSQL, 0);
                m_cEgLogSQL.LogMsg(ex.ToString(), 0);
                bSuccess = false;
                System.Windows.Forms.MessageBox.Show(ex.ToString());
                // Unlike the other lease builders, this one rethrows after showing the error, so a
                // failure propagates out of CreateLeaseDataset.
                throw ex;
            }

            return bSuccess;

        }
        /// <summary>
        /// create second Lease Land Plat Table
        /// </summary>
        /// <param name="NEW_DATASET"></param>
        /// <returns></returns>
        public bool Create_LEL2_Table(string NEW_DATASET)
        {
            // Same four columns as the LEL table but with no foreign key, so it does not depend on
            // the header table existing.
            bool bSuccess = true;

            string szSQL =
                "CREATE TABLE " + NEW_DATASET + "_LEL2 (REFNUM NUMBER , " + "\r\n" +
                " PTNUM   NUMBER(4)," + "\r\n" +
                " LAT     NUMBER(11,6), " + "\r\n" +
                " LON     NUMBER(11,6)) "+ "\r\n" +
                " TABLESPACE " + m_TableSpaceDataName + " STORAGE (INITIAL 100k NEXT 100k PCTINCREASE 0) " +
                "\r\n";

            try
            {
                szSQL = szSQL.Replace('\t', ' ');
                DoExecuteNonQuery(szSQL);
            }
            catch (Exception ex)
            {
                m_cEgLogSQL.LogMsg(szSQL, 0);
                m_cEgLogSQL.LogMsg(ex.ToString(), 0);
                bSuccess = false;
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }

            return bSuccess;

        }
        /// <summary>
        /// create lease ownership table
        /// </summary>
        /// <param name="NEW_DATASET"></param>
        /// <returns></returns>
        public bool Create_LEO_Table(string NEW_DATASET)
        {
            // Has no key constraints. Rows relate to the header only through the REFNUM value,
            // which Create_LEASE_Index indexes.
            bool bSuccess = true;

            string szSQL =
                "CREATE TABLE " + NEW_DATASET + "_LEO (REFNUM NUMBER , " + "\r\n" +
                " OCSNUM  VARCHAR2(10)," + "\r\n" +
                " ASSIGNMENT VARCHAR2(1), " + "\r\n" +
                " DEPTHGROUP NUMBER(1), " + "\r\n" +
                " BIDORDER   NUMBER(2), " + "\r\n" +
                " APPDATE    DATE, " + "\r\n" +
                " EFFDATE    DATE, " + "\r\n" +
                " OWNER      VARCHAR2(31), " + "\r\n" +
                " OPCENT     NUMBER(9,5), " + "\r\n" +
                " OPDATE     DATE, " + "\r\n" +
                " LEOCODE    VARCHAR2(6), " + "\r\n" +
                " LEACRES    NUMBER(10,3), " + "\r\n" +
                " SCRIPT     VARCHAR2(80)) " + "\r\n" +
                " TABLESPACE " + m_TableSpaceDataName + " STORAGE (INITIAL 100k NEXT 100k PCTINCREASE 0) " +
                "\r\n";

            try
            {
                szSQL = szSQL.Replace('\t', ' ');
                DoExecuteNonQuery(szSQL);
            }
            catch (Exception ex)
            {
                m_cEgLogSQL.LogMsg(szSQL, 0);
                m_cEgLogSQL.LogMsg(ex.ToString(), 0);
                bSuccess = false;
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }

            return bSuccess;

        }
        /// <summary>
        /// create lease oprators table
        /// </summary>
        /// <param name="NEW_DATASET"></param>
        /// <returns></returns>
        public bool Create_OPERATORS_Table(string NEW_DATASET)
        {
            // Refreshes the tablespace names, because this table places its constraint indexes in
            // the index tablespace.
            GetDefaultTableSpaceName();

            bool bSuccess = true;

            // CODE is the primary key and OPERATOR is unique. The constraints are named pk_ABC and
            // uk_ABC from the bare dataset name, so two such tables in one schema would need
            // different dataset names.
            string szSQL =
                "CREATE TABLE " + NEW_DATASET + "_OPERATORS (CODE\tNUMBER       NOT NULL , " + "\r\n" +
                " OPERATOR\tVARCHAR(60)," + "\r\n" +
                " DB_NAME\tVARCHAR(25), " + "\r\n" +
                " MAP_NAME\tVARCHAR(16), " + "\r\n" +
                " SHORT_NAME\tVARCHAR(12), " + "\r\n" +
                " OWNED_BY_CODE NUMBER, " + "\r\n" +
                " ENTRY_DATE\tDATE, " + "\r\n" +
                " REVISION_DATE DATE, " + "\r\n" +
                " SOURCE\tVARCHAR(3), " + "\r\n" +
                " LAST_REV_BY VARCHAR(10), " + "\r\n" +
                " CONSTRAINT pk_" + NEW_DATASET + " PRIMARY KEY (CODE) " +
                " USING INDEX TABLESPACE " + m_TableSpaceIndexName + " STORAGE (INITIAL 100k NEXT 100k PCTINCREASE 0)," +
                " CONSTRAINT uk_" + NEW_DATASET + 
                " UNIQUE  (OPERATOR) " +
                " USING INDEX TABLESPACE " + m_TableSpaceIndexName + " STORAGE (INITIAL 100k NEXT 100k PCTINCREASE 0)) "
                + " TABLESPACE " + m_TableSpaceDataName + " STORAGE ( INITIAL 100k NEXT 100k PCTINCREASE 0 )   " + "\r\n";

            try
            {
                szSQL = szSQL.Replace('\t', ' ');
                DoExecuteNonQuery(szSQL);
            }
            catch (Exception ex)
            {
                m_cEgLogSQL.LogMsg(szSQL, 0);
                m_cEgLogSQL.LogMsg(ex.ToString(), 0);
                bSuccess = false;
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }



            return bSuccess;
        }
        /// <summary>
        /// DROP table
        /// </summary>
        /// <param name="szDATASET"></param>
        public void DropTable(string szTable)
        {
            // Failures are logged and shown but not rethrown, so callers continue after a failed
            // drop.
            string szSQL = "";
            szSQL = " DROP TABLE " + szTable;
            try
            {
                DoExecuteNonQuery(szSQL);
            }
            catch (Exception ex)
            {
                m_cEgLogSQL.LogMsg(szSQL, 0);
                m_cEgLogSQL.LogMsg(ex.ToString(), 0);
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Create Lease Table (Lease_LEH, Lease_LEO, Lease_LEL, Lease_LEL2, Lease_Index)
        ///     Lease Table format: {Lease Dataset}_{postfix}
        /// </summary>
        /// <param name="szDATASET"></param>
        public bool CreateLeaseDataset(string szDATASET)
        {
            // Order matters: LEL's foreign key needs LEH, and the indexes need all four tables.
            // The first false result skips every later step.
            bool ok = true;
            ok = Create_LEH_Table(szDATASET);
            if (ok) { ok = Create_LEL_Table(szDATASET); }
            if (ok) { ok = Create_LEL2_Table(szDATASET); }
            if (ok) { ok = Create_LEO_Table(szDATASET); }
            // The index step returns nothing, so it does not affect ok. If it fails, it throws out
            // of this method.
            if (ok) { Create_LEASE_Index(szDATASET); }

            return ok;
        }
        /// <summary>
        /// drop Lease dataset
        /// </summary>
        /// <param name="szDATASET"></param>
        public bool DropLeaseDataset(string szDATASET)
        {
            // Drops whichever lease tables of the dataset exist, children before the header.
            bool ok = true;
            List<string> Tbls = new List<string>();
            Tbls = GetLeaseTableByDataset(szDATASET);
            bool hasHeader = false;
            bool hasLEO = false;
            bool hasLEL = false;
            bool hasLEL2 = false;

            // LEL2 is tested before LEL because ABC_LEL2 also contains LEL, and the else-if chain
            // lets each table set only one flag.
            foreach (string tbl in Tbls)
            {
                if (tbl.ToUpper().Contains("LEO"))
                {
                    hasLEO = true;
                }
                else if (tbl.ToUpper().Contains("LEH"))
                {
                    hasHeader = true;
                }
                else if (tbl.ToUpper().Contains("LEL2"))
                {
                    hasLEL2 = true;
                }
                else if (tbl.ToUpper().Contains("LEL"))
                {
                    hasLEL = true;
                }

            }

            string szSQL = "";
            try
            {
                // Drop order: LEO and LEL2 first, then LEL after its foreign key is removed, then
                // LEH after its primary key is removed.
                if (hasLEO)
                {
                    DropTable(szDATASET + "_LEO");
                }

                if (hasLEL2)
                {
                    DropTable(szDATASET + "_LEL2");
                }
                if (hasLEL)
                {

                    // Removes FK_ABC_LEL, the constraint Create_LEL_Table named, before the table
                    // itself is dropped.
                    szSQL = "alter table  " + szDATASET + "_lel" + " drop constraint " + "FK_" + szDATASET + "_LEL "; ;
                    DoExecuteNonQuery(szSQL);

                    DropTable(szDATASET + "_LEL");
                }
                if (hasHeader)
                {
                    szSQL = "alter table  " + szDATASET + "_leh" + " drop constraint " + "PK_" + szDATASET + "_LEH "; ;
                    DoExecuteNonQuery(szSQL);
                    DropTable(szDATASET + "_LEH");
                }



            }
            catch (Exception ex)
            {
                // szSQL holds the last alter statement built, or empty if the failure came before
                // any alter.
                m_cEgLogSQL.LogMsg(szSQL, 0);
                m_cEgLogSQL.LogMsg(ex.ToString(), 0);
                ok = false;
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }

            return ok;
        }
        /// <summary>
        /// Create Lease Index for lease header, lease ownership and lease land plat
        /// </summary>
        /// <param name="NEW_DATASET"></param>
        /// <returns></returns>
        public void Create_LEASE_Index(string NEW_DATASET)
        {
            
            // Needs all four lease tables and the static index tablespace. Each index is created
            // and committed separately, so an error partway leaves the earlier indexes in place
            // before the exception is logged, shown and rethrown.
            string szSQL = "";
            try
            {
                // The header index covers (areacode, lbnum, lbext) with 100k extents. The LEL and
                // LEL2 indexes below start at 1M.
                szSQL =
                      "CREATE INDEX " + NEW_DATASET + "_LEH_IDX " +  " ON " + NEW_DATASET + "_LEH (areacode,lbnum,lbext) " +
                             " TABLESPACE " + m_TableSpaceIndexName + 
                             " STORAGE (INITIAL 100k NEXT 100k PCTINCREASE 0) ";
                             
                szSQL = szSQL.Replace('\t', ' ');
                DoExecuteNonQuery(szSQL);

                szSQL =
                    "create index " + NEW_DATASET + "_LEL_IDX " + " ON " + NEW_DATASET + "_LEL (refnum,ptnum) " +
                        " tablespace " + m_TableSpaceIndexName + " STORAGE (INITIAL 1M NEXT 100k PCTINCREASE 0)";
                DoExecuteNonQuery(szSQL);

                // LEL gets three indexes: (refnum, ptnum), lat alone and lon alone.
                szSQL =
                    "create index " + NEW_DATASET + "_LEL_IDX2" + " on " + NEW_DATASET + "_LEL (lat) " +
                        " tablespace " + m_TableSpaceIndexName + " STORAGE (INITIAL 1M NEXT 100k PCTINCREASE 0)";
                DoExecuteNonQuery(szSQL);

                szSQL =
                    "create index " + NEW_DATASET + "_LEL_IDX3" + " on " + NEW_DATASET + "_LEL (lon) " +
                        " tablespace " + m_TableSpaceIndexName + " STORAGE (INITIAL 1M NEXT 100k PCTINCREASE 0)";
                DoExecuteNonQuery(szSQL);

                szSQL =
                    "create index " + NEW_DATASET + "_LEL2_IDX" + " on " + NEW_DATASET + "_LEL2 (refnum,ptnum) " +
                        " tablespace " + m_TableSpaceIndexName + " STORAGE (INITIAL 1M NEXT 100k PCTINCREASE 0)";
                DoExecuteNonQuery(szSQL);

                // LEO gets one index on (ocsnum, assignment, opcent) and one on refnum.
                szSQL =
                    "create index " + NEW_DATASET + "_LEO_IDX" + " on " + NEW_DATASET + "_LEO (ocsnum,assignment,opcent) " +
                        " tablespace " + m_TableSpaceIndexName + " STORAGE (INITIAL 100k NEXT 100k PCTINCREASE 0)";
                DoExecuteNonQuery(szSQL);

                szSQL =
                    "create index " + NEW_DATASET + "_LEO_IDX2" + " on " + NEW_DATASET + "_LEO (refnum) " +
                        " tablespace " + m_TableSpaceIndexName + " STORAGE (INITIAL 100k NEXT 100k PCTINCREASE 0)";
                DoExecuteNonQuery(szSQL);

            }
            catch (Exception ex)
            {
               
                m_cEgLogSQL.LogMsg(szSQL, 1);
                m_cEgLogSQL.LogMsg(ex.ToString(), 0);
                System.Windows.Forms.MessageBox.Show(ex.ToString());
                throw ex;
            }

        }
        private bool Create_PaleoTOPS_CNTL(string NEW_DATASET)
        {
            GetDefaultTableSpaceName();

            bool bSuccess = true;

            // Control table of a tops dataset. REFNUM is the primary key PK_ABC_WTOP_CNTL and
            // WELL_ID is unique as UK_ABCWTOP_CNTL, with no underscore after the dataset name. The
            // three other tops tables reference this one.
            string szSQL =
                "CREATE TABLE " + NEW_DATASET + "_WTOP_CNTL (REFNUM\t            NUMBER      NOT NULL , " + "\r\n" +
                " WELL_ID\t            VARCHAR2(20)," + "\r\n" +
                " FILE_ID             VARCHAR(9), " + "\r\n" +
                " ENTRY_DATE          DATE, " + "\r\n" +
                " REVISION_DATE       DATE, " + "\r\n" +
                " LAST_REV_BY         VARCHAR2(10), " + "\r\n" +
                " DEPTH_UNIT          VARCHAR2(1), " + "\r\n" +
                " ACT             \tVARCHAR2(1)" + "\r\n" +

                     " ,CONSTRAINT PK_" + NEW_DATASET + "_WTOP_CNTL" + " PRIMARY KEY (REFNUM) USING INDEX " + "\r\n" +
                     " TABLESPACE " + m_TableSpaceDataName + " STORAGE (INITIAL 100k NEXT 100k PCTINCREASE 0) " +
                     "\r\n" +
                " ,CONSTRAINT UK_" + NEW_DATASET + "WTOP_CNTL" + " UNIQUE (WELL_ID) USING INDEX " + "\r\n" +
                     " TABLESPACE " + m_TableSpaceDataName + " STORAGE (INITIAL 100k NEXT 100k PCTINCREASE 0) " +
                     "\r\n" +
                ")";

            try
            {
                szSQL = szSQL.Replace('\t', ' ');
                DoExecuteNonQuery(szSQL);
            }
            catch (Exception ex)
            {
                m_cEgLogSQL.LogMsg(szSQL, 0);
                m_cEgLogSQL.LogMsg(ex.ToString(), 0);
                bSuccess = false;
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }

            return bSuccess;

        }
        private bool Create_PaleoTOPS_CALCVAL(string NEW_DATASET)
        {
            GetDefaultTableSpaceName();

            bool bSuccess = true;

            // REFNUM references the control table with on delete cascade, so the control table
            // must exist first, and removing a control row removes its computed values.
            string szSQL =
               "CREATE TABLE " + NEW_DATASET + "_WTOP_CALCVAL (REFNUM\t      NUMBER      NOT NULL , " + "\r\n" +
                " NAME            VARCHAR2(75) , " + "\r\n" +
                " TOP_SSDEPTH     NUMBER , " + "\r\n" +
                " NS_OFFSET       NUMBER , " + "\r\n" +
                " EW_OFFSET       NUMBER , " + "\r\n" +
                " VERT_SECTION    NUMBER , " + "\r\n" +
                " BASE_SSDEPTH    NUMBER , " + "\r\n" +
                " TRUE_VERT_SAND  NUMBER , " + "\r\n" +
                " TRUE_BED_THICK  NUMBER , " + "\r\n" +
                " PERCENT_SAND    NUMBER , " + "\r\n" +
                " GAS_SSDEPTH     NUMBER , " + "\r\n" +
                " TRUE_VERT_GAS   NUMBER , " + "\r\n" +
                " SS_UPPEROIL     NUMBER , " + "\r\n" +
                " TRUE_VERT_OIL   NUMBER , " + "\r\n" +
                " SS_LOWEROIL     NUMBER , " + "\r\n" +
                " SS_WATER        NUMBER" + "\r\n" +
                " ,CONSTRAINT FK_" + NEW_DATASET + "_WTOP_CALCVAL " + " foreign key (refnum) " +
                " references " + NEW_DATASET + "_WTOP_CNTL " + " on delete cascade)" +
                "\r\n" +
                " TABLESPACE " + m_TableSpaceDataName + " STORAGE (INITIAL 100k NEXT 100k PCTINCREASE 0) " +
                "\r\n";

            try
            {
                szSQL = szSQL.Replace('\t', ' ');
                DoExecuteNonQuery(szSQL);
            }
            catch (Exception ex)
            {
                m_cEgLogSQL.LogMsg(szSQL, 0);
                m_cEgLogSQL.LogMsg(ex.ToString(), 0);
                bSuccess = false;
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }

            return bSuccess;

        }
        private bool Create_PaleoTOPS_PAY(string NEW_DATASET)
        {
            GetDefaultTableSpaceName();

            bool bSuccess = true;

            // Pay table, tied to the control table by the same cascading REFNUM foreign key.
            string szSQL =
               "CREATE TABLE " + NEW_DATASET + "_WTOP_PAY (REFNUM\t      NUMBER      NOT NULL , " + "\r\n" +
                " NAME              VARCHAR2(75) , " + "\r\n" +
                " PAY_STATUS        VARCHAR2(4) , " + "\r\n" +
                " GAS_MDEPTH        NUMBER , " + "\r\n" +
                " GAS_CONTACT       VARCHAR2(4) , " + "\r\n" +
                " MD_NETGAS         NUMBER , " + "\r\n" +
                " UPPEROIL_MDEPTH   NUMBER , " + "\r\n" +
                " UPPEROIL_CONTACT  VARCHAR2(4) , " + "\r\n" +
                " MD_NETOIL         NUMBER , " + "\r\n" +
                " LOWEROIL_MDEPTH   NUMBER , " + "\r\n" +
                " LOWEROIL_CONTACT  VARCHAR2(4) , " + "\r\n" +
                " WATER_MDEPTH      NUMBER , " + "\r\n" +
                " WATER_CONTACT        VARCHAR2(4)" + "\r\n" +
                " ,CONSTRAINT FK_" + NEW_DATASET + "_WTOP_PAY " + " foreign key (refnum) " +
                " references " + NEW_DATASET + "_WTOP_CNTL " + " on delete cascade)" +
                "\r\n" +
                " TABLESPACE " + m_TableSpaceDataName + " STORAGE (INITIAL 100k NEXT 100k PCTINCREASE 0) " +
                "\r\n";

            try
            {
                szSQL = szSQL.Replace('\t', ' ');
                DoExecuteNonQuery(szSQL);
            }
            catch (Exception ex)
            {
                m_cEgLogSQL.LogMsg(szSQL, 0);
                m_cEgLogSQL.LogMsg(ex.ToString(), 0);
                bSuccess = false;
                System.Windows.Forms.MessageBox.Show(ex.ToString());

            }

            return bSuccess;

        }
        private bool Create_PaleoTOPS_DATA(string NEW_DATASET)
        {
            GetDefaultTableSpaceName();

            bool bSuccess = true;

            // Tops data table, also tied to the control table by a cascading REFNUM foreign key.
            string szSQL =
               "CREATE TABLE " + NEW_DATASET + "_WTOP_DATA (REFNUM\t            NUMBER      NOT NULL , " + "\r\n" +
                " NAME                                               VARCHAR2(75)," + "\r\n" +
                " CODE                                               NUMBER," + "\r\n" +
                " TYPE                                               VARCHAR2(5)," + "\r\n" +
                " ECOZONE                                            VARCHAR2(6)," + "\r\n" +
                " TOP_MDEPTH                                         NUMBER," + "\r\n" +
                " TOP_TVD                                            NUMBER," + "\r\n" +
                " TOP_TIME                                           NUMBER," + "\r\n" +
                " BASE_MDEPTH                                        NUMBER," + "\r\n" +
                " BASE_TVD                                           NUMBER," + "\r\n" +
                " BASE_TIME                                          NUMBER," + "\r\n" +
                " NETSAND                                            NUMBER," + "\r\n" +
                " FAULT_THROW                                        NUMBER," + "\r\n" +
                " CORR_FACTOR                                        NUMBER," + "\r\n" +
                " DIP_DIRECTION                                      NUMBER," + "\r\n" +
                " DIP_ANGLE                                          NUMBER," + "\r\n" +
                " PICK_QUALITY                                       VARCHAR2(5)," + "\r\n" +
                " TOP_SOURCE                                         VARCHAR2(10)," + "\r\n" +
                " COMPANY_SOURCE                                     VARCHAR2(20)," + "\r\n" +
                " GEOLOGIST                                          VARCHAR2(10)," + "\r\n" +
                " COMM                                               VARCHAR2(100)" + "\r\n" +
                " ,CONSTRAINT FK_" + NEW_DATASET + "_WTOP_DATA " + " foreign key (refnum) " +
                " references " + NEW_DATASET + "_WTOP_CNTL " + " on delete cascade)" +
                "\r\n" +
                " TABLESPACE " + m_TableSpaceDataName + " STORAGE (INITIAL 100k NEXT 100k PCTINCREASE 0) " +
                "\r\n";

            try
            {
                szSQL = szSQL.Replace('\t', ' ');
                DoExecuteNonQuery(szSQL);
            }
            catch (Exception ex)
            {
                m_cEgLogSQL.LogMsg(szSQL, 0);
                m_cEgLogSQL.LogMsg(ex.ToString(), 0);
                bSuccess = false;
                System.Windows.Forms.MessageBox.Show(ex.ToString());

            }

            return bSuccess;

        }

        public bool Create_PaleoTOPS_Dataset(string NEW_DATASET)
        {
           
            // CNTL comes first because the other three tables reference it. & still attempts every
            // step, and since each builder swallows its errors, the result is false if any one of
            // them failed.
            bool ok = Create_PaleoTOPS_CNTL(NEW_DATASET);
            ok = ok & Create_PaleoTOPS_DATA(NEW_DATASET);
            ok = ok & Create_PaleoTOPS_CALCVAL(NEW_DATASET);
            ok = ok & Create_PaleoTOPS_PAY(NEW_DATASET);
            return ok;
        }
        public bool Drop_PaleoTOPS_Dataset(string DATASET)
        {
            
            string szSQL = "";
            string szTbl = "_WTOP_DATA";
            // The child tables DATA, CALCVAL and PAY are handled before CNTL, which their foreign
            // keys reference.
            bool ok = IsTableExisted(DATASET + szTbl);
            if (ok)
            {
               szSQL = "select 'alter table '||owner||'.'||table_name||' ";
               szSQL += " drop constraint '||constraint_name||';' from all_constraints where table_name=";
               szSQL += "'";
               szSQL += DATASET;
               szSQL += szTbl;
               szSQL += "'";
               ok = ok | DoExecuteNonQuery(szSQL);

               DropTable(DATASET + szTbl);
               
            }
            szTbl = "_WTOP_CALCVAL";
            ok = IsTableExisted(DATASET + szTbl);
            if (ok)
            {
                szSQL = "select 'alter table '||owner||'.'||table_name||' ";
                szSQL += " drop constraint '||constraint_name||';' from all_constraints where table_name=";
                szSQL += "'";
                szSQL += DATASET;
                szSQL += szTbl;
                szSQL += "'";
                ok = ok | DoExecuteNonQuery(szSQL);

                DropTable(DATASET + szTbl);
               
            }

            szTbl = "_WTOP_PAY";
            ok = IsTableExisted(DATASET + szTbl);
            if (ok)
            {
                szSQL = "select 'alter table '||owner||'.'||table_name||' ";
                szSQL += " drop constraint '||constraint_name||';' from all_constraints where table_name=";
                szSQL += "'";
                szSQL += DATASET;
                szSQL += szTbl;
                szSQL += "'";
                ok = ok | DoExecuteNonQuery(szSQL);

                DropTable(DATASET + szTbl);
               
            }

            // ok is reassigned by each existence check, so the method returns true exactly when
            // the _WTOP_CNTL table existed.
            ok = IsTableExisted(DATASET + "_WTOP_CNTL");
            if (ok)
            {
                szSQL = "select 'alter table '||owner||'.'||table_name||' ";
                szSQL += " drop constraint '||constraint_name||';' from all_constraints where table_name='";
                szSQL += DATASET;
                szSQL += "_WTOP_CNTL'";
                ok = ok | DoExecuteNonQuery(szSQL);
               DropTable(DATASET + "_WTOP_CNTL");

            }

            return ok;
        }

        public List<CommonType.EGI_OPERATORS_STRUCT> GetEGI_OpCode(string szName)
        {
            // Reads every CODE, DB_NAME row of EGI_OPERATORS and filters by name in memory.
            List<CommonType.EGI_OPERATORS_STRUCT> operators = new List<CommonType.EGI_OPERATORS_STRUCT>();
            CommonType.EGI_OPERATORS_STRUCT info;
            string szSQL = "select CODE, DB_NAME from EGI_OPERATORS order by DB_NAME";
            DoQuery(szSQL, out reader);
            int icount = reader.FieldCount;
            bool bo = reader.HasRows;
            if (bo)
            {
                while (reader.Read())
                {
                    info = new CommonType.EGI_OPERATORS_STRUCT();
                    for (int i = 0; i < icount; i++)
                    {
                        if (i == 0)
                        {
                            info.CODE = reader.GetOracleNumber(i).ToString();
                        }
                        else if (i == 1)
                        {
                            info.NAME = reader.GetOracleString(i).ToString();
                        }
                    }
                    // Contains is case-sensitive: szName AB keeps XABY but not xaby.
                    if (info.NAME.Contains(szName))
                    {
                        operators.Add(info);
                    }
                }
            }
            if (reader != null)
            { reader.Dispose(); }
            return operators;
        }
        /// <summary>
        /// Retrieve count of column in given table
        /// </summary>
        /// <param name="Item"></param>
        /// <returns></returns>
        public int GetColumnCount(string Item, string Table)
        {
            // COUNT(Item) counts the rows where Item is not null; it does not count columns. Item
            // * counts every row of the table.
            string result = null;
            int count = -1;
            string szSql = "SELECT COUNT(" + Item + ") from " + Table;
            if (reader != null)
            { reader.Dispose(); }

            try
            {

                DoQuery(szSql, out reader);
                while (reader.Read())
                {
                    result = reader[0].ToString();
                }
                if (reader != null)
                { reader.Dispose(); }
                // TryParse overwrites count even when it fails, so a missing or unparsable result
                // gives 0, not the initial -1.
                int.TryParse(result, out count);

            }
            catch (Exception ex)
            {
                m_cEgLogSQL.LogMsg(szSql, 0); ;
                m_cEgLogSQL.LogMsg(ex.ToString(), 0);
                System.Windows.Forms.MessageBox.Show(ex.ToString());
                throw ex;
            }
            if (reader != null)
            { reader.Dispose(); }

            return count;
        }
        public int GetMaxIntValue(string strTable, string Item)
        {
            string result = null;
            int count = -1;
            // NVL gives 0 for an empty table or an all-null column.
            string strSQL = "SELECT NVL(max(" + Item + "),0) from " + strTable;
            if (reader != null)
            { reader.Dispose(); }

            try
            {

                DoQuery(strSQL, out reader);
                while (reader.Read())
                {
                    result = reader[0].ToString();
                }
                if (reader != null)
                { reader.Dispose(); }
                // A maximum that is not an integer string, such as 12.5, fails TryParse and also
                // gives 0.
                int.TryParse(result, out count);

            }
            catch (Exception ex)
            {
                m_cEgLogSQL.LogMsg(strSQL, 0); ;
                m_cEgLogSQL.LogMsg(ex.ToString(), 0);
                System.Windows.Forms.MessageBox.Show(ex.ToString());
                throw ex;
            }

            return count;
        }
        /// <summary>
        /// Get OPCODE by its operator
        /// </summary>
        /// <param name="OPER"></param>
        /// <param name="Dataset"></param>
        /// <param name="OPCODE"></param>
        /// <returns></returns>
        public bool GetOpcodeByOpname(string OPER, string Dataset, out int OPCODE)
        {
            bool ok = false;
            int opcode = 0;
            // szSQL is only written to the log on failure. The lookup itself goes through
            // GetIntItem with the equivalent where clause.
            string szSQL = "SELECT code FROM "+Dataset+"_OPERATORS where OPERATOR = '"+EscapeLiteral(OPER)+"'";
            string szWC = "where OPERATOR = '" + EscapeLiteral(OPER) + "'";
            try
            {
                // When no operator has that name, ok is false and OPCODE is 0.
                ok = GetIntItem("CODE", Dataset + "_OPERATORS", szWC, out opcode);
            }
            catch (Exception ex)
            {
                m_cEgLogSQL.LogMsg(szSQL, 0); ;
                m_cEgLogSQL.LogMsg(ex.ToString(), 0);
                System.Windows.Forms.MessageBox.Show(ex.ToString());
                throw ex; 
            }

            OPCODE = opcode;

            if (reader != null)
            { reader.Dispose(); }

            return ok;
        }
        /// <summary>
        /// Insert LEL using array 
        /// </summary>
        /// <param name="strTable"></param>
        /// <param name="arrLEL"></param>
        public void InsertLELUsingArrayValue(string strTable, List<CommonType.LEASE_LEL_STRUCT> arrLEL)
        {

            // Uses a separate connection built from the same credentials, opened here and closed
            // in finally, so the shared connection and reader are left alone.
            OracleConnection conn = new OracleConnection();
            conn.ConnectionString = this.GetConnectionStr();

            try
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }
                if (conn.State == ConnectionState.Open)
                {
                    // VALUES is positional, so the target table's columns must be exactly refnum,
                    // ptnum, lat and lon in that order, as Create_LEL_Table and Create_LEL2_Table
                    // create them.
                    string szSQL = " insert into " + strTable + " VALUES(:refnum,:ptnum,:lat,:lon)";
                    OracleCommand cmdInsert = new OracleCommand();

                    cmdInsert.CommandText = szSQL;
                    cmdInsert.Connection = conn;

                    List<decimal> refnum = new List<decimal>();
                    List<decimal> ptnum = new List<decimal>();
                    List<double> lat = new List<double>();
                    List<double> lon = new List<double>();

                    int value_count = arrLEL.Count;

                    #region Create array of value
                    // Executes one insert per element, binding that element's four values and
                    // clearing the parameters before the next one. An empty list inserts nothing.
                    foreach (CommonType.LEASE_LEL_STRUCT data in arrLEL)
                    {
                        refnum.Add((decimal)data.REFNUM);
                        ptnum.Add((decimal)data.PTNUM);
                        lat.Add(data.LAT);
                        lon.Add(data.LON);

                        // Parameter for the OracleCommand
                        OracleParameter valueRefnum = new OracleParameter();
                        // Decimal for REFNUM and PTNUM and Double for the coordinates sets the
                        // type each value is bound as.
                        valueRefnum.DbType = DbType.Decimal;
                        valueRefnum.Value = data.REFNUM;

                        valueRefnum.ParameterName = "refnum";
                        valueRefnum.Size = value_count; //(equal to the array count).
                        valueRefnum.Direction = ParameterDirection.Input;

                        OracleParameter valuePtnum = new OracleParameter();
                        valuePtnum.DbType = DbType.Decimal;
                        valuePtnum.Value = data.PTNUM;

                        valuePtnum.ParameterName = "ptnum";
                        valuePtnum.Size = value_count; //(equal to the array count).
                        valuePtnum.Direction = ParameterDirection.Input;

                        OracleParameter valueLat = new OracleParameter();
                        valueLat.DbType = DbType.Double;
                        valueLat.Value = data.LAT;

                        valueLat.ParameterName = "lat";
                        valueLat.Size = value_count; //(equal to the array count).
                        valueLat.Direction = ParameterDirection.Input;

                        OracleParameter valueLon = new OracleParameter();
                        valueLon.DbType = DbType.Double;
                        valueLon.Value = data.LON;

                        valueLon.ParameterName = "lon";
                        valueLon.Size = value_count; //(equal to the array count).
                        valueLon.Direction = ParameterDirection.Input;

                        cmdInsert.Parameters.Add(valueRefnum);
                        cmdInsert.Parameters.Add(valuePtnum);
                        cmdInsert.Parameters.Add(valueLat);
                        cmdInsert.Parameters.Add(valueLon);

                        // No transaction is started, and System.Data.OracleClient auto-commits
                        // each statement. Rows inserted before a failure therefore stay in the
                        // table.
                        cmdInsert.ExecuteNonQuery();
                        cmdInsert.Parameters.Clear();
                    }
                    #endregion



                }
            }
            catch (OracleException ex)
            {
                // Only OracleException reaches the message box. Any other exception still passes
                // through finally, which closes the connection, and propagates.
                MessageBox.Show(ex.ToString());
                throw ex;
            }
            finally
            {
                conn.Close();
                conn.Dispose();
            }
        }
        /// <summary>
        /// Update LEL using array 
        /// </summary>
        /// <param name="strTable"></param>
        /// <param name="arrLEL"></param>
        public void UpdateLELUsingArrayValue(string strTable, List<CommonType.LEASE_LEL_STRUCT> arrLEL)
        {

            // Same separate-connection and per-element pattern as InsertLELUsingArrayValue, but it
            // updates existing points.
            OracleConnection conn = new OracleConnection();
            conn.ConnectionString = this.GetConnectionStr();

            try
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }
                if (conn.State == ConnectionState.Open)
                {
                    // :ptnum appears in both SET and WHERE and binds the same element's PTNUM.
                    // Each row is matched on (REFNUM, PTNUM), and only LAT and LON actually
                    // change.
                    string szSQL = " update " + strTable + " set PTNUM=:ptnum, LAT=:lat, LON=:lon where REFNUM= :refnum and PTNUM= :ptnum";
                    OracleCommand cmdInsert = new OracleCommand();

                    cmdInsert.CommandText = szSQL;
                    cmdInsert.Connection = conn;

                    List<decimal> refnum = new List<decimal>();
                    List<decimal> ptnum = new List<decimal>();
                    List<double> lat = new List<double>();
                    List<double> lon = new List<double>();

                    int value_count = arrLEL.Count;

                    #region Create array of value
                    foreach (CommonType.LEASE_LEL_STRUCT data in arrLEL)
                    {
                        refnum.Add((decimal)data.REFNUM);
                        ptnum.Add((decimal)data.PTNUM);
                        lat.Add(data.LAT);
                        lon.Add(data.LON);

                        // Parameter for the OracleCommand
                        OracleParameter valueRefnum = new OracleParameter();
                        valueRefnum.DbType = DbType.Decimal;
                        valueRefnum.Value = data.REFNUM;

                        valueRefnum.ParameterName = "refnum";
                        valueRefnum.Size = value_count; //(equal to the array count).
                        valueRefnum.Direction = ParameterDirection.Input;

                        OracleParameter valuePtnum = new OracleParameter();
                        valuePtnum.DbType = DbType.Decimal;
                        valuePtnum.Value = data.PTNUM;

                        valuePtnum.ParameterName = "ptnum";
                        valuePtnum.Size = value_count; //(equal to the array count).
                        valuePtnum.Direction = ParameterDirection.Input;

                        OracleParameter valueLat = new OracleParameter();
                        valueLat.DbType = DbType.Double;
                        valueLat.Value = data.LAT;

                        valueLat.ParameterName = "lat";
                        valueLat.Size = value_count; //(equal to the array count).
                        valueLat.Direction = ParameterDirection.Input;

                        OracleParameter valueLon = new OracleParameter();
                        valueLon.DbType = DbType.Double;
                        valueLon.Value = data.LON;

                        valueLon.ParameterName = "lon";
                        valueLon.Size = value_count; //(equal to the array count).
                        valueLon.Direction = ParameterDirection.Input;

                        cmdInsert.Parameters.Add(valueRefnum);
                        cmdInsert.Parameters.Add(valuePtnum);
                        cmdInsert.Parameters.Add(valueLat);
                        cmdInsert.Parameters.Add(valueLon);

                        // An element whose REFNUM and PTNUM match no row updates nothing and
                        // raises no error.
                        cmdInsert.ExecuteNonQuery();
                        cmdInsert.Parameters.Clear();
                    }
                    #endregion



                }
            }
            catch (OracleException ex)
            {
                // Shows and rethrows Oracle errors; the finally block closes the private
                // connection in every case.
                MessageBox.Show(ex.ToString());
                throw ex;
            }
            finally
            {
                conn.Close();
                conn.Dispose();
            }
        }
    }

}
