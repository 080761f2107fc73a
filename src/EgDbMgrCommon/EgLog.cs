using System;
using System.IO;

namespace EgDbMgrCommon
{
    /// <summary>
    /// Log file writer: one file per log name, "<name>.log", in the folder named by the
    /// environment variable EG_LOG_DIR (default: "EgDbMgrLog" in the temporary folder).
    /// A message is written while Diagnostics is on and the log is not suspended;
    /// a code other than I_TS_BITMASK_NONE puts a timestamp before it.
    /// </summary>
    public class EgLog
    {
        public const int I_TS_BITMASK_NONE = 0;

        private static readonly object m_lock = new object();
        private readonly string m_szFile;
        private readonly string m_szCategory;
        private bool m_bDiagnostics = false;
        private bool m_bSuspended = false;

        public EgLog(bool bCreate, string szLogName, string szCategory)
        {
            string szFolder = Environment.GetEnvironmentVariable("EG_LOG_DIR");
            if (string.IsNullOrEmpty(szFolder))
                szFolder = Path.Combine(Path.GetTempPath(), "EgDbMgrLog");
            Directory.CreateDirectory(szFolder);
            m_szFile = Path.Combine(szFolder, szLogName + ".log");
            m_szCategory = szCategory;
            if (bCreate)
            {
                lock (m_lock)
                    File.WriteAllText(m_szFile, "");
            }
        }

        public bool Diagnostics
        {
            get { return m_bDiagnostics; }
            set { m_bDiagnostics = value; }
        }

        public bool isSuspended
        {
            get { return m_bSuspended; }
            set { m_bSuspended = value; }
        }

        public void LogMsg(string szMessage)
        {
            LogMsg(szMessage, I_TS_BITMASK_NONE);
        }

        public void LogMsg(string szMessage, int code)
        {
            if (!m_bDiagnostics || m_bSuspended)
                return;
            string szLine = m_szCategory + ": " + szMessage;
            if (code != I_TS_BITMASK_NONE)
                szLine = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + szLine;
            lock (m_lock)
                File.AppendAllText(m_szFile, szLine + Environment.NewLine);
        }
    }
}
