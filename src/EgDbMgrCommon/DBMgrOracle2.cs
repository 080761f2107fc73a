/*
 * Lets callers pass ref variables to the Oracle database manager. The constructor hands the login
 * to the base, and each lookup passes the caller's variable on as the base method's out argument.
 */
using System.Collections.Generic;
using FenlaLin;

namespace EgDbMgrCommon
{
    /// <summary>
    /// FenlaLin.DBMgrOracle as the loaders of cDbMgrLoader call it: with ref parameters where it has out.
    /// </summary>
    public class DBMgrOracle2 : DBMgrOracle
    {
        public DBMgrOracle2(string user, string pwd, string serv)
            : base(user, pwd, serv)
        {
        }

        public bool GetIntItem(string szItem, string Table, string szWhereClause, ref int iResult)
        {
            return base.GetIntItem(szItem, Table, szWhereClause, out iResult);
        }

        public bool GetStringItem(string szItem, string Table, string szWhereClause, ref string strResult)
        {
            return base.GetStringItem(szItem, Table, szWhereClause, out strResult);
        }

        /// <summary>
        /// The caller's list variable ends up as the list the base hands back.
        /// </summary>
        public void GetRecords(string strSQL, ref List<CommonType.ORACLE_COLUMN_INFO> eRecords)
        {
            base.GetRecords(strSQL, out eRecords);
        }
    }
}
