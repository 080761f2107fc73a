/*
 * Tests of the database manager against the test database: cloning and recreating dataset tables,
 * reading records as a flat list of columns, single-item lookups, creating and dropping lease and
 * paleo datasets, error reporting, and the Load Shape File dialog filling its dataset list. Each
 * test makes its tables under a fresh random name, so tests don't share tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EgDbMgrCommon;
using Xunit;

namespace FenlaLin.Tests
{
    // the test database that the README's test command sets up with stubs/setup-db.sh
    internal static class Db
    {
        /// <summary>
        /// Passed in this order to DBMgrOracle2's constructor, and joined with backslashes when a
        /// dialog reads them from EG_DB_LOGIN.
        /// </summary>
        public static readonly string[] Login = { "egdbmgr", "egdbmgr", "egdbtest" };

        public static DBMgrOracle2 Open()
        {
            return new DBMgrOracle2(Login[0], Login[1], Login[2]);
        }

        public static string NewName(string prefix)
        {
            // The prefix plus the first eight hex digits of a new GUID in upper case, so "GOM"
            // gives a name of eleven characters.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
        }

        public static List<string[]> Rows(DBMgrOracle db, string sql)
        {
            List<CommonType.ORACLE_COLUMN_INFO> cols;
            // The row count comes from wrapping the query in a subquery, because GetRecords gives
            // all rows' columns in one list, one row after the other.
            db.GetRecords("select count(*) from (" + sql + ") q", out cols);
            int count = int.Parse(cols[0].ColValue);
            db.GetRecords(sql, out cols);
            // Two rows of three columns give six entries, so width is 3 and row r takes entries
            // r*3 to r*3+2; with no rows, width stays 0 and the result is an empty list.
            int width = count == 0 ? 0 : cols.Count / count;
            return Enumerable.Range(0, count).Select(r => cols.Skip(r * width).Take(width).Select(c => c.ColValue).ToArray()).ToList();
        }
    }

    public class DatabaseTests
    {
        /// <summary>
        /// The well tables cloned from the OOSA dataset; each gets a table and a sequence prefixed
        /// with the new dataset's name.
        /// </summary>
        internal static readonly List<string> WellTables = new List<string> { "WELL_HDR", "WEH_HDR", "WELL_OFFSHORE", "WELL_LOC",
            "WELL_COMM", "WELL_ONSHORE", "WELL_ONSTEXAS", "WEH_SPBHLOC", "WEH_ABHLOC", "WEH_CASE_INFO", "WEH_CASCOMP",
            "WEH_COMP_INFO", "WEH_DRLG", "WEH_MAINT" };

        [Fact]
        public void CreateCloneDS_CreatesEmptyWellTablesAndSequences_AndRecreatesThem()
        {
            DBMgrOracle db = Db.Open();
            Assert.Contains("OOSA", db.GetDatasets("WELL_HDR"));
            string ds = Db.NewName("GOM");

            db.CreateCloneDS("OOSA", ds, WellTables);
            foreach (string table in WellTables)
            {
                Assert.True(db.IsTableExisted(ds + "_" + table));
                // Each cloned table is expected to have a sequence named dataset_table_SEQ, for
                // example GOM..._WELL_HDR_SEQ.
                Assert.True(db.HasRow("select sequence_name from user_sequences where sequence_name = '" + ds + "_" + table + "_SEQ'"));
            }
            Assert.Contains(ds, db.GetDatasets("WEH_DRLG"));
            Assert.True(db.InsertRecordToTable("insert into " + ds + "_WELL_HDR (REFNUM, WELL_ID) values (7, '177')"));
            Assert.Equal("7", db.GetMaxRefnum(ds + "_WELL_HDR"));

            db.CreateCloneDS("OOSA", ds, WellTables);
            // Cloning an existing dataset again replaces its tables, so the row with REFNUM 7 is
            // gone and an empty table reports "0" as its maximum.
            Assert.Equal("0", db.GetMaxRefnum(ds + "_WELL_HDR"));
            Assert.True(db.IsTableExisted(ds + "_WEH_MAINT"));
        }

        [Fact]
        public void RecreateTable_EmptiesTheDatasetTable()
        {
            DBMgrOracle db = Db.Open();
            string ds = Db.NewName("TWP");
            db.RecreateTable("TOBIN", ds, "TRI");
            db.InsertRecordToTable("insert into " + ds + "_TRI (REFNUM, TRKEY) values (3, '1S 2W')");
            Assert.True(db.HasRow("select * from " + ds + "_TRI"));

            db.RecreateTable("TOBIN", ds, "TRI");
            Assert.False(db.HasRow("select * from " + ds + "_TRI"));
        }

        [Fact]
        public void GetRecords_NamesOracleTypesAndFormatsValues()
        {
            DBMgrOracle db = Db.Open();
            string table = Db.NewName("REC");
            db.DoExecuteNonQuery("create table " + table + " (REFNUM NUMBER(10), CDATE DATE, NAME VARCHAR2(20), AMT NUMBER(10,3))");
            // The doubled quote stores a single quote, and the second row leaves the date and the
            // name null.
            db.InsertRecordToTable("insert into " + table + " values (12, to_date('20240131','yyyymmdd'), 'O''Brien annulus', 2.500)");
            db.InsertRecordToTable("insert into " + table + " values (13, NULL, NULL, NVL(NULL, 1))");

            List<CommonType.ORACLE_COLUMN_INFO> cols;
            db.GetRecords("select * from " + table + " order by REFNUM", out cols);
            Assert.Equal(new[] { "REFNUM", "CDATE", "NAME", "AMT", "REFNUM", "CDATE", "NAME", "AMT" }, cols.Select(c => c.ColName));
            Assert.Equal(new[] { "NUMBER", "DATE", "VARCHAR2", "NUMBER" }, cols.Take(4).Select(c => c.ColType));
            // The date comes back as yyyymmdd, 2.500 as "2.5", a null date as the empty string,
            // but a null VARCHAR2 as a single NUL character.
            Assert.Equal(new[] { "12", "20240131", "O'Brien annulus", "2.5", "13", "", "\0", "1" }, cols.Select(c => c.ColValue));
        }

        [Fact]
        public void ItemLookups_FindValuesAndTables()
        {
            DBMgrOracle2 db = Db.Open();
            string ds = Db.NewName("PAL");
            // A one-row table built from a select, so the lookups below have exactly one row with
            // WELL_ID A1.
            db.DoExecuteNonQuery("create table " + ds + "_WTOP_CNTL as select 5 as REFNUM, 'A1' as WELL_ID, '20101' as FILE_ID where 1=1");

            int refnum = 0;
            string fileId = null;
            Assert.True(db.GetIntItem("REFNUM", ds + "_WTOP_CNTL", " where WELL_ID = 'A1'", ref refnum));
            Assert.Equal(5, refnum);
            Assert.True(db.GetStringItem("FILE_ID", ds + "_WTOP_CNTL", " where WELL_ID = 'A1'", ref fileId));
            Assert.Equal("20101", fileId);
            // No row matches B2, so the lookup gives false.
            Assert.False(db.GetIntItem("REFNUM", ds + "_WTOP_CNTL", " where WELL_ID = 'B2'", ref refnum));
            Assert.True(db.IsStringItemExisted("WELL_ID", "A1", ds, "_WTOP_CNTL"));
            // A value with a quote in it is expected to give false, not to raise.
            Assert.False(db.IsStringItemExisted("WELL_ID", "B'2", ds, "_WTOP_CNTL"));
            Assert.True(db.IsTableExisted(ds + "_WTOP_CNTL"));
            Assert.False(db.IsTableExisted(ds + "_WTOP_DATA"));
        }

        [Fact]
        public void LeaseAndPaleoDatasets_AreCreatedAndDropped()
        {
            DBMgrOracle db = Db.Open();
            string ds = Db.NewName("LSE");
            Assert.True(db.CreateLeaseDataset(ds));
            foreach (string table in new[] { "_LEH", "_LEL", "_LEL2", "_LEO" })
                Assert.True(db.IsTableExisted(ds + table));
            // The index is looked up in pg_indexes by its lower-case name, because that is how the
            // catalog stores the name of an unquoted identifier.
            Assert.True(db.HasRow("select indexname from pg_indexes where indexname = '" + ds.ToLower() + "_lel_idx3'"));
            // a plat's points written and then updated point by point
            db.InsertRecordToTable("insert into " + ds + "_LEH (REFNUM, AREACODE, LBNUM) values (1, '22001', 1)");
            db.InsertLELUsingArrayValue(ds + "_LEL", new List<CommonType.LEASE_LEL_STRUCT> {
                new CommonType.LEASE_LEL_STRUCT { REFNUM = 1, PTNUM = 1, LAT = 29, LON = -90 }, new CommonType.LEASE_LEL_STRUCT { REFNUM = 1, PTNUM = 2, LAT = 30, LON = -90 } });
            // The update matches rows by REFNUM and PTNUM, so each point is moved in place and no
            // new rows appear.
            db.UpdateLELUsingArrayValue(ds + "_LEL", new List<CommonType.LEASE_LEL_STRUCT> {
                new CommonType.LEASE_LEL_STRUCT { REFNUM = 1, PTNUM = 1, LAT = 29.5, LON = -91 }, new CommonType.LEASE_LEL_STRUCT { REFNUM = 1, PTNUM = 2, LAT = 30.5, LON = -91 } });
            Assert.Equal(new[] { new[] { "1", "29.5", "-91" }, new[] { "2", "30.5", "-91" } }, Db.Rows(db, "select PTNUM, LAT, LON from " + ds + "_LEL order by PTNUM"));
            Assert.True(db.DropLeaseDataset(ds));
            Assert.Empty(db.GetLeaseTableByDataset(ds));

            Assert.True(db.Create_PaleoTOPS_Dataset(ds));
            Assert.Contains(ds, db.GetDatasets("WTOP_CNTL"));
            db.Drop_PaleoTOPS_Dataset(ds);
            foreach (string table in new[] { "_WTOP_CNTL", "_WTOP_DATA", "_WTOP_CALCVAL", "_WTOP_PAY" })
                Assert.False(db.IsTableExisted(ds + table));

            // a table that can't be made: the dataset is reported as not made
            db.DoExecuteNonQuery("create table " + ds + "_WTOP_PAY (REFNUM NUMBER)");
            bool made = true;
            // The table made just above stops the dataset from being made; exactly one message box
            // is expected, and the OK answer lets the call go on and return false.
            Assert.Single(DialogHelper.Answering(DialogResult.OK, () => made = db.Create_PaleoTOPS_Dataset(ds)));
            Assert.False(made);
        }

        [Fact]
        public void InsertRecordToTable_RaisesAndLogsABadStatement()
        {
            DBMgrOracle db = Db.Open();
            Exception ex = Assert.ThrowsAny<Exception>(() => db.InsertRecordToTable("insert into NO_SUCH_TABLE values (1)"));
            // The error text names the table in lower case, as the database reports an unquoted
            // name.
            Assert.Contains("no_such_table", ex.Message);
        }

        [Fact]
        public void LoadShapeFileDialog_ListsTheOosaDatasetWithTheLogin()
        {
            // The dialog reads its login from this variable as the three parts joined by
            // backslashes.
            Environment.SetEnvironmentVariable("EG_DB_LOGIN", string.Join("\\", Db.Login));
            // Main choice 3 is "OOSA" in Program's list of main choices, and sub choice 0 is the
            // first one under it.
            using (FileSelectDialog dialog = new FileSelectDialog { MainSelection = 3, SubSelection = 0 })
            {
                dialog.Show();
                // The dataset list is a private field, so it is read by reflection after Show has
                // filled it.
                ComboBox datasets = (ComboBox)typeof(FileSelectDialog).GetField("comboBoxDS", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                Assert.Contains("OOSA", datasets.Items.Cast<string>());
                dialog.Close();
            }
        }
    }
}
