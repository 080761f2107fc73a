/*
 * Holds a dataset name and a file name as two plain strings, exposed through read-write
 * properties.
 */
using System.Windows.Forms;
using System.Data.OracleClient;
using EgDbMgrCommon;
using static EgShapeLib.IO;

namespace FenlaLin
{
    class EgOOSA
    {
        #region Variable
        private string m_DS_Text;
        private string m_strFileName;
        #endregion
        #region Property
        /// <summary>
        /// Values are stored and returned exactly as given, with no check, so null or empty strings
        /// pass through unchanged.
        /// </summary>
        public string Dataset
        {
            get { return m_DS_Text; }
            set { m_DS_Text = value; }
        }
        public string Filename
        {
            get { return m_strFileName; }
            set { m_strFileName = value; }
        }
        #endregion

    }
}
