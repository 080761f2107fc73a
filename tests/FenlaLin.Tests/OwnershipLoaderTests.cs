/*
 * Builds shapefiles and DBF files in a temporary folder, drives the ownership dialog's Windows
 * Forms handlers to create a dataset and load those files into it, then reads the tables back.
 * Each test gets its own folder and login variable from the constructor, and Dispose removes the
 * folder. The load test loads twice and checks that the tables hold one lease set afterwards. The
 * other test checks the message and the disabled Load button for a folder with no ownership files.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FenlaLin.Tests
{
    public class OwnershipLoaderTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder under the
        /// temp path.
        /// </summary>
        private readonly string m_szFolder = Path.Combine(Path.GetTempPath(), "FenlaLinOwn" + Guid.NewGuid().ToString("N"));

        public OwnershipLoaderTests()
        {
            Directory.CreateDirectory(m_szFolder);
            // The login parts are joined with backslashes into EG_DB_LOGIN before any dialog in
            // these tests is built.
            Environment.SetEnvironmentVariable("EG_DB_LOGIN", string.Join("\\", Db.Login));
        }

        public void Dispose()
        {
            Directory.Delete(m_szFolder, true);
        }

        // the dataset typed or picked in the list
        private static void ChooseDataset(EgTobinOwnership dialog, string ds)
        {
            DialogHelper.Get<ComboBox>(dialog, "comboBoxDS").Text = ds;
            // The selection handler is called by name with a null sender, so the dialog acts on
            // the typed name as it would on a pick.
            DialogHelper.Call(dialog, "comboBoxDS_SelectedIndexChanged", null, EventArgs.Empty);
        }

        [Fact]
        public void OwnershipLoader_CreatesTheDatasetAndLoadsHeadersAndPlats()
        {
            string ds = Db.NewName("OWN");
            ShapeFileTests.Polygons(m_szFolder, "txown");
            // This adds a third, one-part polygon, so the file has one shape for each of the three
            // DBF records below.
            ShapeFileTests.Tool(m_szFolder, "shpadd", "txown", "-95", "27", "-95", "27.5", "-94.5", "27.5", "-95", "27");
            ShapeFileTests.Dbf(m_szFolder, "txown", new[] { "-s", "LCN", "12", "-n", "AREA", "12", "3", "-n", "PERIMETER", "12", "3", "-s", "GRANTEE", "30" },
                new[] { "22001L0001", "640.5", "4.25", "Acme Oil" }, new[] { "22003L0002", "320", "3", "Delta Gas" }, new[] { "220", "100", "2", "Gamma Co" });
            // txphd gives acreage and revision date keyed by LCN, for the first two leases only.
            ShapeFileTests.Dbf(m_szFolder, "txphd", new[] { "-s", "LCN", "12", "-n", "DEED_ACRES", "12", "3", "-n", "CALC_ACRES", "12", "3", "-n", "REVISION_D", "8", "0" },
                new[] { "22001L0001", "650", "648.25", "20100315" }, new[] { "22003L0002", "330", "329.5", "20110101" });
            DBMgrOracle db = Db.Open();

            using (EgTobinOwnership dialog = new EgTobinOwnership())
            {
                dialog.Show();
                ChooseDataset(dialog, ds);
                DialogHelper.Call(dialog, "buttonCreateDS_Click_1", null, EventArgs.Empty);
                foreach (string table in new[] { "_LEH", "_LEO", "_LEL", "_LEL2" })
                    Assert.True(db.IsTableExisted(ds + table));

                // There are two passes, yet the tables end with three leases, so a reload must
                // replace rows rather than add to them.
                for (int i = 0; i < 2; i++)
                {
                    // the dataset, folder and login are open again after a load, and the folder enables Load
                    foreach (string control in new[] { "comboBoxDS", "buttonCreateDS", "buttonDataBrowser", "LogIn_DB" })
                        Assert.True(DialogHelper.Get<Control>(dialog, control).Enabled, control);
                    ChooseDataset(dialog, ds);
                    LeaseLoaderTests.ChooseFolder(dialog, m_szFolder);
                    Assert.True(DialogHelper.Get<Button>(dialog, "buLoad").Enabled);
                    LeaseLoaderTests.Load(dialog);
                    // Load turns off after a load, which is why each pass chooses the dataset and
                    // folder again.
                    Assert.False(DialogHelper.Get<Button>(dialog, "buLoad").Enabled);
                }
                dialog.Close();
            }

            // AREACODE is the LCN's first five characters and LENUM runs from its third:
            // 22001L0001 gives 22001 and 001L0001, and 220 gives 220 and 0. With no txphd match,
            // ACR and INITA take PERIMETER 2 and AREA 100, and REVDATE is empty.
            Assert.Equal(new[] {
                    new[] { "1", "22001", "001L0001", "648.25", "650", "20100315" },
                    new[] { "2", "22003", "003L0002", "329.5", "330", "20110101" },
                    new[] { "3", "220", "0", "2", "100", "" } },
                Db.Rows(db, "select REFNUM, AREACODE, LENUM, ACR, INITA, REVDATE from " + ds + "_LEH order by REFNUM"));
            Assert.Equal(new[] { new[] { "1", "4" }, new[] { "2", "4" }, new[] { "3", "4" } },
                Db.Rows(db, "select REFNUM, count(*) from " + ds + "_LEL group by REFNUM order by REFNUM"));
            // the reload kept each plat point (the last part of the first polygon)
            Assert.Equal(new[] { new[] { "1", "31", "-88" }, new[] { "2", "32", "-88" }, new[] { "3", "31", "-87.5" }, new[] { "4", "31", "-88" } },
                Db.Rows(db, "select PTNUM, LAT, LON from " + ds + "_LEL where REFNUM = 1 order by PTNUM"));
            // Operator codes follow lease order, one per GRANTEE value.
            Assert.Equal(new[] { new[] { "1", "Acme Oil" }, new[] { "2", "Delta Gas" }, new[] { "3", "Gamma Co" } },
                Db.Rows(db, "select CODE, OPERATOR from " + ds + "_OPERATORS order by CODE"));
        }

        [Fact]
        public void OwnershipLoader_SaysAFolderHasNoOwnershipFiles()
        {
            using (EgTobinOwnership dialog = new EgTobinOwnership())
            {
                dialog.Show();
                // The folder is empty, so choosing it gives one OK message box.
                Assert.Equal(new[] { "No data file for ownership information found: " },
                    DialogHelper.Answering(DialogResult.OK, () => LeaseLoaderTests.ChooseFolder(dialog, m_szFolder)));
                Assert.False(DialogHelper.Get<Button>(dialog, "buLoad").Enabled);
                dialog.Close();
            }
        }
    }
}
