/*
 * Runs the township, survey and lease shape loaders against shapefiles made with the shapelib
 * tools, and checks the rows they write or the messages they show. CreateDS and LoadLeaseShape
 * drive the Load Shape File dialog for a main and sub choice, answer its message boxes and return
 * their texts. The township and survey tests recreate the tables directly and load through
 * DialogHelper.OpenAndLoad with each loader's thread procedure. Each test has its own folder and
 * dataset name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FenlaLin.Tests
{
    public class ShapeLoaderTests : IDisposable
    {
        private readonly string m_szFolder = Path.Combine(Path.GetTempPath(), "FenlaLinLoad" + Guid.NewGuid().ToString("N"));

        public ShapeLoaderTests()
        {
            Directory.CreateDirectory(m_szFolder);
            Environment.SetEnvironmentVariable("EG_DB_LOGIN", string.Join("\\", Db.Login));
        }

        public void Dispose()
        {
            Directory.Delete(m_szFolder, true);
        }

        // two polygons, the first with two parts, and one DBF record per polygon
        private string MakeShapes(string name, string[] fields, params string[][] records)
        {
            ShapeFileTests.Polygons(m_szFolder, name);
            ShapeFileTests.Dbf(m_szFolder, name, fields, records);
            // Every file made here has three parts: two in the first polygon and one in the
            // second.
            return Path.Combine(m_szFolder, name + ".shp");
        }

        // the Load Shape File dialog of a Tobin shape sub-choice with a new dataset name typed and Create DS answered Yes:
        // the datasets it listed on opening, and the questions it asked
        private static List<string> CreateDS(int nSub, string ds, List<string> listed)
        {
            using (FileSelectDialog dialog = new FileSelectDialog { MainSelection = 0, SubSelection = nSub })
            {
                dialog.Show();
                ComboBox datasets = DialogHelper.Get<ComboBox>(dialog, "comboBoxDS");
                // The items are read before the new name is typed, so they are the datasets listed
                // when the dialog opened.
                listed.AddRange(datasets.Items.Cast<string>());
                datasets.Text = ds;
                // The key-up lets the dialog take the typed name as the user's entry.
                DialogHelper.Call(dialog, "comboBoxDS_KeyUp", datasets, new KeyEventArgs(Keys.A));
                List<string> asked = DialogHelper.Answering(DialogResult.Yes, () => DialogHelper.Call(dialog, "buttonCreateDS_Click", null, EventArgs.Empty));
                dialog.Close();
                return asked;
            }
        }

        [Fact]
        public void CreateDS_ClonesTheTownshipTables()
        {
            string ds = Db.NewName("TWP");
            List<string> listed = new List<string>();
            // Sub-choice 3 creates the township tables, and its list must include TOBIN.
            Assert.Equal(new[] { "Are you sure that you want to Create DS dataset " + ds }, CreateDS(3, ds, listed));
            Assert.Contains("TOBIN", listed);
            DBMgrOracle db = Db.Open();
            foreach (string table in new[] { "_TRI", "_TRV", "_TRV2" })
                Assert.True(db.IsTableExisted(ds + table));
        }

        [Fact]
        public void TownshipLoader_WritesOneTriRowPerPartAndOneTrv2RowPerVertex()
        {
            DBMgrOracle db = Db.Open();
            string ds = Db.NewName("TWP");
            foreach (string prefix in new[] { "TRI", "TRV", "TRV2" })
                db.RecreateTable("TOBIN", ds, prefix);
            string file = MakeShapes("twp", new[] { "-s", "MTR", "12", "-s", "SECT", "4", "-n", "STCTY", "5", "0" },
                                     new[] { "T1S R2W", "12", "22001" }, new[] { "T3NR4E", "7", "22003" });

            EgTownshipLoader loader = new EgTownshipLoader();
            // The last argument is 2 here and 1 for the survey load. The counts below are twice
            // the parts and vertices here, and once there.
            List<string> shown = DialogHelper.OpenAndLoad(loader, loader.ThreadProc, file, ds, 2);
            Assert.Equal(new[] { "2", "3", "2" }, shown);

            List<string[]> tri = Db.Rows(db, "select REFNUM, MINLON, MAXLON, MINLAT, MAXLAT, TRKEY, SVCLASS, AREACODE from " + ds + "_TRI order by REFNUM");
            // There are six rows, one per part for each load, numbered on without restarting, so
            // the last REFNUM is 6.
            Assert.Equal(6, tri.Count);
            // Bounds come from the part's own vertices, and AREACODE comes from STCTY. TRKEY is
            // the MTR text after its space, so T1S R2W gives R2W, while T3NR4E has no space and
            // stays whole.
            Assert.Equal(new[] { "1", "-90", "-89", "29", "30", "R2W", "20", "22001" }, tri[0]);
            Assert.Equal(new[] { "2", "-88", "-87.5", "31", "32", "R2W", "20", "22001" }, tri[1]);
            Assert.Equal(new[] { "3", "-91", "-90.5", "28", "28.5", "T3NR4E", "20", "22003" }, tri[2]);
            Assert.Equal("6", tri[5][0]);

            // REFNUM 2 is the second part of the first polygon, so its SECNUM is that record's
            // SECT, 12.
            List<string[]> trv2 = Db.Rows(db, "select REFNUM, PTNUM, PTYPE, LAT, LON, SECNUM from " + ds + "_TRV2 where REFNUM = 2 order by PTNUM");
            // A part's first vertex has PTYPE u and the vertex after it has d.
            Assert.Equal(new[] { "2", "1", "u", "31", "-88", "12" }, trv2[0]);
            Assert.Equal(new[] { "2", "2", "d", "32", "-88", "12" }, trv2[1]);
            Assert.Equal(4, trv2.Count);
            // Twelve vertices over three parts, written once per load, give 24 rows.
            Assert.Equal(24, Db.Rows(db, "select * from " + ds + "_TRV2").Count);
        }
    
        [Fact]
        public void SurveyLoader_WritesSurveyNamesAndAreaCodes()
        {
            DBMgrOracle db = Db.Open();
            string ds = Db.NewName("SVY");
            foreach (string prefix in new[] { "SAI", "SAV" })
                db.RecreateTable("TOBIN", ds, prefix);
            string file = MakeShapes("svy", new[] { "-s", "SURVEY", "30", "-s", "RRD", "6", "-s", "SECT", "4", "-n", "STCTY", "5", "0" },
                                     new[] { "J. O'Neal", "T&P", "12", "48201" }, new[] { "H&TC", "GC", "3", "48039" });

            EgSurveyLoader loader = new EgSurveyLoader();
            Assert.Equal(new[] { "2", "4", "2" }, DialogHelper.OpenAndLoad(loader, loader.ThreadProc, file, ds, 1));

            // One load gives one row per part, and the apostrophe and ampersands in the names come
            // through intact.
            List<string[]> sai = Db.Rows(db, "select REFNUM, MINLON, MAXLAT, SURVEY, RR_DISTRICT, SECTION, AREACODE from " + ds + "_SAI order by REFNUM");
            Assert.Equal(new[] { "1", "-90", "30", "J. O'Neal", "T&P", "12", "48201" }, sai[0]);
            Assert.Equal(new[] { "3", "-91", "28.5", "H&TC", "GC", "3", "48039" }, sai[2]);
            Assert.Equal(3, sai.Count);
            Assert.Equal(new[] { "1", "1", "u", "29", "-90" }, Db.Rows(db, "select REFNUM, PTNUM, PTYPE, LAT, LON from " + ds + "_SAV order by REFNUM, PTNUM")[0]);
        }

        [Fact]
        public void CreateDS_WithoutAnyDatasetOfItsTypeCreatesNothing()
        {
            string ds = Db.NewName("CUL");
            List<string> listed = new List<string>();
            CreateDS(4, ds, listed);
            // Sub-choice 4 lists no dataset, and confirming it creates no _CUI table.
            Assert.Empty(listed);
            Assert.False(Db.Open().IsTableExisted(ds + "_CUI"));
        }

        // the Load Shape File dialog for Tobin lease shapefiles, with its file chosen and Load pressed
        private static List<string> LoadLeaseShape(string file)
        {
            using (FileSelectDialog dialog = new FileSelectDialog { MainSelection = 0, SubSelection = 0 })
            {
                dialog.Show();
                // The file name is written straight into the dialog's field rather than chosen in
                // a file picker.
                DialogHelper.Set(dialog, "m_strFileName", file);
                List<string> said = DialogHelper.Answering(DialogResult.Yes, () => DialogHelper.Call(dialog, "button_Load_Click", null, EventArgs.Empty));
                dialog.Close();
                // Texts starting with Existing table are dropped, so the assertions see only the
                // other messages.
                return said.Where(text => !text.StartsWith("Existing table")).ToList();
            }
        }

        [Fact]
        public void LeaseShape_ReportsOnlyUnknownFieldNames()
        {
            string known = MakeShapes("lease", new[] { "-s", "LCN", "10", "-n", "LEASE_ID", "6", "0", "-n", "AREA", "10", "2" },
                                      new[] { "L1", "1", "12.5" }, new[] { "L2", "2", "7.25" });
            Assert.Empty(LoadLeaseShape(known));

            // Blank text and number values give no message.
            string blank = MakeShapes("blank", new[] { "-s", "LCN", "10", "-n", "LEASE_ID", "6", "0" }, new[] { "", "1" }, new[] { "L2", "" });
            Assert.Empty(LoadLeaseShape(blank));

            ShapeFileTests.Tool(m_szFolder, "shpcreate", "empty", "polygon");
            // The DBF declares one field but has no records, and the shapefile has no shapes.
            ShapeFileTests.Dbf(m_szFolder, "empty", new[] { "-s", "LCN", "10" });
            Assert.Equal(new[] { "There is not any data record" }, LoadLeaseShape(Path.Combine(m_szFolder, "empty.shp")));

            string unknown = MakeShapes("other", new[] { "-s", "LCN", "10", "-s", "OWNER", "20" }, new[] { "L1", "A" }, new[] { "L2", "B" });
            // Only OWNER, the field outside the known set, is reported, together with its type.
            Assert.Equal(new[] { "Unknown field name-string type-OWNER" }, LoadLeaseShape(unknown));

            string missing = Path.Combine(m_szFolder, "none.shp");
            // A missing file is named in the message.
            Assert.Equal(new[] { "Unable to open shape file " + missing }, LoadLeaseShape(missing));
        }
    }
}
