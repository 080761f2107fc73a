/*
 * Creates a paleontology dataset through its dialog, loads a CSV file into it on the dialog's
 * loading thread, and reads the control and data tables back. ChooseFile returns the messages and
 * record count the dialog shows. Load answers Yes, then waits for the thread while pumping window
 * messages. The load test runs Load twice and expects no extra rows, and the other test expects a
 * file without its header line to be refused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FenlaLin.Tests
{
    public class PaleoLoaderTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets a unique name. File.Delete in Dispose does not throw if a test
        /// never wrote the file.
        /// </summary>
        private readonly string m_szFile = Path.Combine(Path.GetTempPath(), "FenlaLinPaleo" + Guid.NewGuid().ToString("N") + ".csv");

        public PaleoLoaderTests()
        {
            Environment.SetEnvironmentVariable("EG_DB_LOGIN", string.Join("\\", Db.Login));
        }

        public void Dispose()
        {
            File.Delete(m_szFile);
        }

        // the data file chosen and "Select Data File ..." pressed: the messages and the count shown
        private static List<string> ChooseFile(EgPaleoLoader dialog, string file)
        {
            DialogHelper.Get<RichTextBox>(dialog, "richTextFileBrowser").Text = file;
            List<string> said = DialogHelper.Answering(DialogResult.OK, () => DialogHelper.Call(dialog, "buttonDataBrowser_Click", null, EventArgs.Empty));
            // The record count text goes after the messages, so a clean choice gives only the
            // count, such as 3.
            said.Add(DialogHelper.Get<TextBox>(dialog, "tbRecords").Text);
            return said;
        }

        // Load pressed and answered Yes; the dialog's thread serves the loading thread until it ends
        private static void Load(EgPaleoLoader dialog)
        {
            DialogHelper.Answering(DialogResult.Yes, () => DialogHelper.Call(dialog, "buLoad_Click_Paleo", null, EventArgs.Empty));
            Thread loading = DialogHelper.Get<Thread>(dialog, "theThread");
            // Join returns false while the thread runs. After each 20 ms miss, DoEvents handles
            // queued window messages before the next wait.
            while (!loading.Join(20))
                Application.DoEvents();
        }

        [Fact]
        public void PaleoLoader_LoadsOneControlRowPerWellAndSkipsKnownTops()
        {
            string ds = Db.NewName("PAL");
            // The three data rows under the header hold a quoted WELL_ID, a quoted comment with a
            // comma, an apostrophe, an empty comment and a 23-character source. A trailing blank
            // line is not counted.
            File.WriteAllLines(m_szFile, new[] {
                "RECORD,WELL_ID,MDEPTH,FAUNA,AGE,ECOZONE,COMMENTS,SOURCE",
                "20101110,\"177154001200\",10200,Bigenerina A,12.5,MN,\"first top, revised\",PDI",
                "20101110,\"177154001200\",11050,Robulus L,13.25,OB,O'Brien's pick,PDI",
                "20101112,\"177154001300\",9800,Cibicides,11,IN,,PALEO-DATA-SERVICES-INC", "" });
            DBMgrOracle db = Db.Open();

            using (EgPaleoLoader dialog = new EgPaleoLoader())
            {
                dialog.Show();
                DialogHelper.Get<ComboBox>(dialog, "comboBoxDS").Text = ds;
                DialogHelper.Call(dialog, "buttonCreateDS_Click_1", null, EventArgs.Empty);
                Assert.True(db.IsTableExisted(ds + "_WTOP_DATA"));

                Assert.Equal(new[] { "3" }, ChooseFile(dialog, m_szFile));
                Load(dialog);
                // The second load must add nothing, leaving one control row per well and three
                // data rows.
                Load(dialog);
                dialog.Close();
            }

            string today = DateTime.Today.ToString("yyyyMMdd");
            // FILE_ID comes from RECORD and ENTRY_DATE is the load day. COMPANY_SOURCE is cut to
            // 20 characters, so PALEO-DATA-SERVICES-INC becomes PALEO-DATA-SERVICES-.
            Assert.Equal(new[] { new[] { "1", "177154001200", "20101110", today }, new[] { "2", "177154001300", "20101112", today } },
                Db.Rows(db, "select REFNUM, WELL_ID, FILE_ID, ENTRY_DATE from " + ds + "_WTOP_CNTL order by REFNUM"));
            Assert.Equal(new[] {
                    new[] { "1", "Bigenerina A", "10200", "12.5", "MN", "first top, revised", "PDI" },
                    new[] { "1", "Robulus L", "11050", "13.25", "OB", "O'Brien's pick", "PDI" },
                    new[] { "2", "Cibicides", "9800", "11", "IN", "", "PALEO-DATA-SERVICES-" } },
                Db.Rows(db, "select REFNUM, NAME, TOP_MDEPTH, TOP_TIME, ECOZONE, COMM, COMPANY_SOURCE from " + ds + "_WTOP_DATA order by REFNUM, TOP_MDEPTH"));
        }

        [Fact]
        public void PaleoLoader_SaysAFileWithoutTheHeaderIsInvalid()
        {
            File.WriteAllLines(m_szFile, new[] { "20101110,\"177154001200\",10200,Bigenerina A,12.5,MN,x,PDI" });
            using (EgPaleoLoader dialog = new EgPaleoLoader())
            {
                dialog.Show();
                Assert.Equal(new[] { "Invalid PDI Paleo Data File", "0" }, ChooseFile(dialog, m_szFile));
                dialog.Close();
            }
        }
    }
}
