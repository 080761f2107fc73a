/*
 * Holds the user, password and server for a database login, and leaves building the connection
 * string to each subclass.
 */
namespace FenlaLin
{
    public abstract class DBMgrDatabase
    {
        public DBMgrDatabase(string user, string pwd, string serv)
        {
            StrUser = user;
            StrPassword = pwd;
            StrServer = serv;
        }

        #region string connection
        private string strUser;

        public string StrUser
        {
            get { return strUser; }
            set { strUser = value; }
        }
        private string strPassword;

        public string StrPassword
        {
            get { return strPassword; }
            set { strPassword = value; }
        }
        private string strServer;

        public string StrServer
        {
            get { return strServer; }
            set { strServer = value; }
        }

        /// <summary>
        /// Each subclass combines StrUser, StrPassword and StrServer into its own connection string
        /// format.
        /// </summary>
        public abstract string GetConnectionStr();

        #endregion
    }
}
