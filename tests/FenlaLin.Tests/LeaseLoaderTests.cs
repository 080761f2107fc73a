/*
 * Tests the Tobin lease loader dialog end to end: shape and dBase files are written to a temporary
 * folder, the dialog is driven through its private members, and the rows it writes are checked in
 * the database. Load answers the confirmation and then waits on the loading thread while pumping
 * messages, so a second Load can start only after the first has ended.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FenlaLin.Tests
{
    public class LeaseLoaderTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test and disposes it afterwards, so each test gets
        /// its own folder, which Dispose deletes.
        /// </summary>
        private readonly string m_szFolder = Path.Combine(Path.GetTempPath(), "FenlaLinLease" + Guid.NewGuid().ToString("N"));

        public LeaseLoaderTests()
        {
            Directory.CreateDirectory(m_szFolder);
            Environment.SetEnvironmentVariable("EG_DB_LOGIN", string.Join("\\", Db.Login));
        }

        public void Dispose()
        {
            Directory.Delete(m_szFolder, true);
        }

        // Load pressed and answered Yes; the dialog's thread serves the loading thread until it ends
        internal static List<string> Load(Form dialog)
        {
            // The click handler is called directly with a null sender, and every message box it
            // opens is answered Yes.
            List<string> said = DialogHelper.Answering(DialogResult.Yes, () => DialogHelper.Call(dialog, "buLoad_Click", null, EventArgs.Empty));
            Thread loading = DialogHelper.Get<Thread>(dialog, "thLoadTobin");
            // The thread field is read only after the click; when the load is refused there may be
            // no thread, and the loop then ends at once.
            while (loading != null && !loading.Join(20))
                Application.DoEvents();
            return said;
        }

        // the folder chosen in the folder dialog
        internal static void ChooseFolder(Form dialog, string folder)
        {
            DialogHelper.Get<RichTextBox>(dialog, "richTextFileBrowser").Text = folder;
            DialogHelper.Set(dialog, "m_CurrDataFolder", folder);
            DialogHelper.Call(dialog, "OnFolderBrowse", folder);
        }

        [Fact]
        public void LeaseLoader_InsertsLeasesThenUpdatesThemFromTheHeaderFile()
        {
            DBMgrOracle db = Db.Open();
            string ds = Db.NewName("LSE");
            db.RecreateTable("TOBIN", ds, "LEH");
            ShapeFileTests.Polygons(m_szFolder, "txlse");
            // Each field is given as a flag, its name, a width and, after -n, a count of decimals;
            // the rows follow in file order.
            ShapeFileTests.Dbf(m_szFolder, "txlse", new[] { "-s", "LCN", "10", "-n", "AREA", "12", "3", "-n", "PERIMETER", "12", "3", "-n", "LEASE_ID", "6", "0" },
                new[] { "22001L0001", "640.5", "4.25", "1" }, new[] { "22003L0002", "320", "3", "2" });
            ShapeFileTests.Dbf(m_szFolder, "txlhd", new[] { "-s", "LCN", "10", "-n", "DEED_ACRES", "12", "3", "-n", "CALC_ACRES", "12", "3",
                                             "-n", "REVISION_D", "8", "0", "-n", "EXPR_DATE", "8", "0", "-n", "ROY_PERCEN", "10", "5", "-n", "TERM__DATE", "3", "0",
                                             "-n", "BONUS_AMT", "12", "2", "-n", "RENT_AMT", "12", "2", "-n", "EFF_DATE", "8", "0", "-n", "CAPTURE_DA", "8", "0" },
                new[] { "22001L0001", "650", "648.25", "20100315", "20150315", "0.1875", "5", "125000.5", "3200", "20100401", "20100501" },
                new[] { "22003L0002", "330", "329.5", "20110101", "20160101", "0.2", "3", "98000", "1650", "20110115", "20110201" });

            using (EgTobinLease dialog = new EgTobinLease())
            {
                dialog.Show();
                ComboBox datasets = DialogHelper.Get<ComboBox>(dialog, "comboBoxDS");
                Assert.Contains(ds, datasets.Items.Cast<string>());
                ChooseFolder(dialog, m_szFolder);
                // Choosing the folder counts the two records in the lease file.
                Assert.Equal("2", DialogHelper.Get<TextBox>(dialog, "tbRecords").Text);

                datasets.Text = "";
                // With no dataset chosen, the only message is the request for one, and no header
                // row is written.
                Assert.Equal(new[] { "Please Select a Dataset" }, Load(dialog));
                Assert.False(db.HasRow("select * from " + ds + "_LEH"));

                datasets.Text = ds;
                Load(dialog);
                // The second load must update the rows of the first: the header table still holds
                // just two rows.
                Load(dialog);
                dialog.Close();
            }

            // The lease number is split: "22001L0001" gives AREACODE "22001" and LENUM "001L0001",
            // and the header file's columns fill ACR, INITA, REVDATE, EDATE, LROYALTY, LYEARS, BON
            // and EFDATE.
            Assert.Equal(new[] {
                    new[] { "1", "22001", "001L0001", "650", "648.25", "20100315", "20150315", "0.1875", "5", "125000.5", "20100401" },
                    new[] { "2", "22003", "003L0002", "330", "329.5", "20110101", "20160101", "0.2", "3", "98000", "20110115" } },
                Db.Rows(db, "select REFNUM, AREACODE, LENUM, ACR, INITA, REVDATE, EDATE, LROYALTY, LYEARS, BON, EFDATE from " + ds + "_LEH order by REFNUM"));
        }
    }
}
