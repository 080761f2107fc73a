/*
 * Checks that the two well loaders turn the same fixed-width well file into the same rows across a
 * cloned set of well tables. Record lays text at given columns into a 560-character line after an
 * 11-character key, and Header builds a full 01 record from it. WriteWells writes two wells with
 * follow-on records, a cut-short record and a short line. LoadsWellsAndTheirRecords clones the
 * tables, loads once and queries each table. The OOSA and scout tests share it, and one test
 * deletes the file through OpenAndLoad's extra action.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace FenlaLin.Tests
{
    public class WellLoaderTests : IDisposable
    {
        private readonly string m_szFile = Path.Combine(Path.GetTempPath(), "FenlaLinWells" + Guid.NewGuid().ToString("N") + ".txt");

        public WellLoaderTests()
        {
            Environment.SetEnvironmentVariable("EG_DB_LOGIN", string.Join("\\", Db.Login));
        }

        public void Dispose()
        {
            File.Delete(m_szFile);
        }

        // a fixed-width record: well key and record type, then (column, text) pairs
        private static string Record(string type, params object[] fields)
        {
            char[] line = new string(' ', 560).ToCharArray();
            ("WK0001" + type + "001").CopyTo(0, line, 0, 11);
            // Fields alternate a zero-based column and its text. Text that runs past column 559
            // makes CopyTo throw.
            for (int i = 0; i < fields.Length; i += 2)
            {
                string text = (string)fields[i + 1];
                text.CopyTo(0, line, (int)fields[i], text.Length);
            }
            return new string(line);
        }

        private static string Header(string wellId, string field)
        {
            // All columns but the well id and field name are fixed, so the two wells differ only
            // in those.
            return Record("01", 11, wellId, 23, "EI", 28, "123A", 35, "EI", 40, "124", 47, "A-1", 83, field,
                132, "1234", 136, "ACME DRILLING", 165, "P-77", 177, "G", 178, "012345", 192, "  9000", 198, " 10500",
                240, " 11000", 252, " 11200", 258, " 10800", 264, "   120", 270, "   85", 275, "KB",
                277, "20050312", 293, "20050101", 301, "20050401", 317, "20060101", 334, "OIL",
                392, "28.5123", 405, "-91.2345", 489, "0042", 493, "BIG ONE", 513, "RIG 7");
        }

        // two wells, the first with a 03 (bottom hole lat/lon), 04, 05 and 06 (with remarks) and three 07 records
        // (the second with no valid date, the third cut short); a short line between them
        private void WriteWells()
        {
            File.WriteAllLines(m_szFile, new[] {
                Header("177154001200", "O'BRIEN FIELD"),
                Record("03", 15, "SS", 20, "45B", 27, "  500", 32, "N", 33, "  700", 38, "E", 39, "28.6", 52, "-91.3"),
                Record("04", 11, "ST01", 27, "  100", 32, "S", 33, "  200", 38, "W", 91, " 11100", 97, " 10900"),
                Record("05", 15, "SURFACE", 27, "13.375", 45, "  1200", 51, "  3400", 57, "   800", 63, "    50", 79, "0011", 83, "CEMENTED OK"),
                Record("06", 15, "A", 20, "20050401", 28, "PRODUCING", 58, "10200.5", 66, "10250", 82, "150", 159, "BIG SAND", 189, "0010", 193, "PERFORATED"),
                Record("07", 11, "OH", 15, "20050201", 31, "DRILLING", 41, "  5000", 47, "9.5"),
                Record("07", 11, "OH", 15, "2005XX01", 31, "TESTING"),
                "WK000107002OH  2005",
                "SHORT",
                Header("177154001300", "WEST CAMERON") });
        }

        private void LoadsWellsAndTheirRecords(EgDbMgrCommon.cDbMgrLoader loader, System.Threading.ThreadStart threadProc)
        {
            DBMgrOracle db = Db.Open();
            string ds = Db.NewName("GOM");
            // The well tables are cloned from the OOSA dataset under a new name before the file is
            // written.
            db.CreateCloneDS("OOSA", ds, DatabaseTests.WellTables);
            WriteWells();

            Assert.Equal(new[] { "2", "", "2" }, DialogHelper.OpenAndLoad(loader, threadProc, m_szFile, ds, 1));

            Assert.Equal(new[] { new[] { "1", "177154001200", "20050312", "", "11000", "10800", "9000" },
                                 new[] { "2", "177154001300", "20050312", "", "11000", "10800", "9000" } },
                Db.Rows(db, "select REFNUM, WELL_ID, TD_DATE, SUSP_DATE, PROP_TVD, DEEPEST_MD, PRES_ATD from " + ds + "_WEH_HDR order by REFNUM"));
            // The apostrophe in O'BRIEN is stored as a space.
            Assert.Equal(new[] { new[] { "1", "177154001200", "O BRIEN FIELD", "1234", "20050101" },
                                 new[] { "2", "177154001300", "WEST CAMERON", "1234", "20050101" } },
                Db.Rows(db, "select REFNUM, WELL_ID, trim(FIELD_NAME), OPERATOR_CODE, SPUD_DATE from " + ds + "_WELL_HDR order by REFNUM"));
            // 123A splits into block 123 and extension A. Water depth 120 comes from column 264.
            Assert.Equal(new[] { "1", "EI", "123", "A", "124", "120" },
                Db.Rows(db, "select REFNUM, trim(SURF_AREA), SURF_BLOCK, SURF_BEXT, BOTT_BLOCK, WATER_DEPTH from " + ds + "_WELL_OFFSHORE order by REFNUM")[0]);
            // The second well has no 03 record, so its bottom position repeats its surface one.
            Assert.Equal(new[] { new[] { "1", "28.5123", "-91.2345", "28.6", "-91.3" }, new[] { "2", "28.5123", "-91.2345", "28.5123", "-91.2345" } },
                Db.Rows(db, "select REFNUM, SURF_LAT27, SURF_LONG27, BOTT_LAT27, BOTT_LONG27 from " + ds + "_WELL_LOC order by REFNUM"));

            // The header's surface block gives LOC_TYPE 02 for each well. The 03 record adds
            // LOC_TYPE 04, with 45B split into 45 and B.
            Assert.Equal(new[] { new[] { "1", "02", "123", "A" }, new[] { "1", "04", "45", "B" }, new[] { "2", "02", "123", "A" } },
                Db.Rows(db, "select REFNUM, LOC_TYPE, BLK_NUM, BLK_EXT from " + ds + "_WEH_SPBHLOC order by REFNUM, LOC_TYPE"));
            Assert.Equal(new[] { new[] { "1", "ST01", "11100", "S" } },
                Db.Rows(db, "select REFNUM, HOLE_ID, ABHL_MD, NS_DIR from " + ds + "_WEH_ABHLOC"));
            Assert.Equal(new[] { new[] { "1", "SURFACE", "13.375", "1200", "3400", "800", "50" } },
                Db.Rows(db, "select REFNUM, trim(CASING_TYPE), SIZE_AT_BASE, DEPTH_AT_TOP, DEPTH_AT_BASE, SACKS, PENETRATION_DEPTH from " + ds + "_WEH_CASE_INFO"));
            Assert.Equal(new[] { new[] { "1", "PRODUCING", "20050401", "10200.5", "150", "BIG SAND" } },
                Db.Rows(db, "select REFNUM, trim(STATUS), COMP_DATE, TOP_OF_PERF, INITIAL_PROD_OIL, trim(SAND_NAME) from " + ds + "_WEH_COMP_INFO"));
            // REC_SEQ is the key's last three digits: 001 for both full 07 records and 002 for the
            // cut one. The invalid date and the missing fields leave SCOUT_DATE empty and the
            // numbers 0.
            Assert.Equal(new[] { new[] { "1", "1", "20050201", "DRILLING", "5000", "9.5" }, new[] { "1", "1", "", "TESTING", "0", "0" }, new[] { "1", "2", "", "", "0", "0" } },
                Db.Rows(db, "select REFNUM, REC_SEQ, SCOUT_DATE, trim(ACTIVITY), PRESDEP, MUD_WT from " + ds + "_WEH_DRLG order by REC_SEQ, SCOUT_DATE"));
            // The remarks from the 05 and 06 records are kept with their record type.
            Assert.Equal(new[] { new[] { "1", "1", "05", "CEMENTED OK" }, new[] { "1", "1", "06", "PERFORATED" } },
                Db.Rows(db, "select REFNUM, REC_SEQ, DATA_TYPE, REMARK from " + ds + "_WEH_CASCOMP order by DATA_TYPE"));
            // REACTIV_DATE comes from column 317. PROSPECT_CODE comes from 0042 at column 489 and
            // is stored as 42.
            Assert.Equal(new[] { new[] { "1", "20060101", "42" }, new[] { "2", "20060101", "42" } },
                Db.Rows(db, "select REFNUM, REACTIV_DATE, PROSPECT_CODE from " + ds + "_WEH_MAINT order by REFNUM"));
        }

        [Fact]
        public void OosaLoader_LoadsWellsAndTheirRecords()
        {
            EgOOSALoader loader = new EgOOSALoader();
            LoadsWellsAndTheirRecords(loader, loader.ThreadProc);
        }

        [Fact]
        public void OosaLoader_SaysWhenItsFileIsGone()
        {
            WriteWells();
            EgOOSALoader loader = new EgOOSALoader();
            List<string> shown = DialogHelper.OpenAndLoad(loader, loader.ThreadProc, m_szFile, Db.NewName("GOM"), 1, () => File.Delete(m_szFile));
            // The extra action deletes the file, and the third text shown must name
            // FileNotFoundException.
            Assert.Contains("FileNotFoundException", shown[2]);
        }

        [Fact]
        public void ScoutLoader_LoadsWellsAndTheirRecords()
        {
            EgScoutLoader loader = new EgScoutLoader();
            LoadsWellsAndTheirRecords(loader, loader.ThreadProc);
        }
    }
}
