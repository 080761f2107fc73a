/*
 * Keeps the last data folder chosen for each load type in a key=value settings file, and supplies
 * small string, number, date and file helpers. Both MRU methods reread the whole file through
 * Read_MRU with the load type upper-cased. A save rewrites the file from that dictionary, so
 * nothing is held between calls, and CFG_Filename decides which file is used next.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace EgDbMgrCommon.EgDbUtility
{
}

namespace EgDbMgrCommon.EgUtility
{
    /// <summary>
    /// String, number and date helpers of the loaders, and the most recently used data folder
    /// of each load type, kept in the file CFG_Filename ("&lt;load type&gt;=&lt;folder&gt;" lines) in the
    /// folder named by the environment variable EG_CONFIG_DIR (default: the user's application data).
    /// </summary>
    public class cUtility
    {
        private string m_szCfgFilename = "EgDbMgr.ini";

        public string CFG_Filename
        {
            get { return m_szCfgFilename; }
            set { m_szCfgFilename = value; }
        }

        private string CfgPath()
        {
            string szFolder = Environment.GetEnvironmentVariable("EG_CONFIG_DIR");
            if (string.IsNullOrEmpty(szFolder))
                szFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "EgDbMgr");
            // Runs on every read and write, so the folder is created even when only reading.
            Directory.CreateDirectory(szFolder);
            return Path.Combine(szFolder, m_szCfgFilename);
        }

        public string GetToday()
        {
            return DateTime.Today.ToString("yyyyMMdd");
        }

        public string TrimString(string szIn)
        {
            // Trims whitespace, then every quote at either end, then whitespace again: a quoted
            // value with spaces around it gives just the inner text, trimmed.
            return (szIn == null) ? "" : szIn.Trim().Trim('"').Trim();
        }

        public bool ConvertStringToFloat(string szIn, ref float fResult)
        {
            // Invariant culture without thousands separators: "1.5" gives 1.5, while "1,5" fails
            // and sets 0.
            bool bOK = float.TryParse(TrimString(szIn), NumberStyles.Float, CultureInfo.InvariantCulture, out fResult);
            if (!bOK)
                fResult = 0;
            return bOK;
        }

        public bool IsFileExisted(string szFile)
        {
            return File.Exists(szFile.Replace('\\', '/'));
        }

        private Dictionary<string, string> Read_MRU()
        {
            Dictionary<string, string> mru = new Dictionary<string, string>();
            string szPath = CfgPath();
            if (File.Exists(szPath))
            {
                foreach (string szLine in File.ReadAllLines(szPath))
                {
                    // Splits at the first '=', so a folder may contain '='. Lines without a key
                    // are skipped, and the last of a repeated key wins.
                    int i = szLine.IndexOf('=');
                    if (i > 0)
                        mru[szLine.Substring(0, i)] = szLine.Substring(i + 1);
                }
            }
            return mru;
        }

        public string Get_MRU_DataSource(string szLoadType)
        {
            string szFolder;
            return Read_MRU().TryGetValue(szLoadType.ToUpper(), out szFolder) ? szFolder : "";
        }

        public void Set_MRU_DataSource(string szLoadType, string szFolder)
        {
            Dictionary<string, string> mru = Read_MRU();
            mru[szLoadType.ToUpper()] = szFolder;
            // The whole file is rewritten from the dictionary, so lines without a key are dropped.
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> item in mru)
                lines.Add(item.Key + "=" + item.Value);
            File.WriteAllLines(CfgPath(), lines);
        }
    }
}
