// Stand-in for System.Data.OracleClient: no Oracle server can be had here, so the connection,
// command and reader that the project calls hand the work on to PostgreSQL through Npgsql.
// "Server=<name>;Uid=<user>;Pwd=<pw>;" is the database <name> on the host named by the
// environment variable EG_PG_HOST (default localhost), role <user>. The Oracle SQL that
// PostgreSQL cannot take is rewritten here (see OracleSql); views and functions are in
// stubs/oracle_compat.sql. A reader reads all its rows at once, so several can be open.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Npgsql;

namespace System.Data.OracleClient
{
    public class OracleException : DbException
    {
        internal OracleException(string message, Exception inner) : base(message, inner) { }
    }

    internal static class OracleSql
    {
        private static readonly Regex Literal = new Regex("'(?:[^']|'')*'");
        private static readonly Regex Storage = new Regex(@"\b(USING\s+INDEX\s*)?(\bTABLESPACE\s+\w+\s*)?\bSTORAGE\s*\([^)]*\)|\bUSING\s+INDEX\b|\bTABLESPACE\s+\w+", RegexOptions.IgnoreCase);
        private static readonly Regex Number = new Regex(@"\bNUMBER\b", RegexOptions.IgnoreCase);
        private static readonly Regex Varchar2 = new Regex(@"\bVARCHAR2\b", RegexOptions.IgnoreCase);
        private static readonly Regex Sysdate = new Regex(@"\bsysdate\b", RegexOptions.IgnoreCase);
        private static readonly Regex Ddl = new Regex(@"^\s*(create|alter)\b", RegexOptions.IgnoreCase);

        // rewrites the parts of the statement outside its string literals
        public static string ToPostgres(string sql)
        {
            bool ddl = Ddl.IsMatch(sql);
            var result = new System.Text.StringBuilder();
            int last = 0;
            foreach (Match literal in Literal.Matches(sql))
            {
                result.Append(Rewrite(sql.Substring(last, literal.Index - last), ddl)).Append(literal.Value);
                last = literal.Index + literal.Length;
            }
            return result.Append(Rewrite(sql.Substring(last), ddl)).ToString();
        }

        private static string Rewrite(string part, bool ddl)
        {
            part = Sysdate.Replace(part, "LOCALTIMESTAMP");
            if (ddl)
            {
                part = Storage.Replace(part, " ");
                part = Number.Replace(part, "NUMERIC");
                part = Varchar2.Replace(part, "VARCHAR");
            }
            return part;
        }
    }

    public sealed class OracleConnection : IDisposable
    {
        internal NpgsqlConnection Npgsql = new NpgsqlConnection();
        private string m_connectionString;

        public string ConnectionString
        {
            get { return m_connectionString; }
            set
            {
                m_connectionString = value;
                var oracle = new DbConnectionStringBuilder { ConnectionString = value };
                var pg = new NpgsqlConnectionStringBuilder();
                pg.Host = Environment.GetEnvironmentVariable("EG_PG_HOST") ?? "localhost";
                pg.Database = Setting(oracle, "Server");
                pg.Username = Setting(oracle, "Uid");
                pg.Password = Setting(oracle, "Pwd");
                Npgsql.ConnectionString = pg.ConnectionString;
            }
        }

        private static string Setting(DbConnectionStringBuilder builder, string key)
        {
            object value;
            return builder.TryGetValue(key, out value) ? (string)value : null;
        }

        public ConnectionState State { get { return Npgsql.State; } }

        /// <summary>
        /// Npgsql's exceptions pass through unchanged here, and the commands wrap only server
        /// errors, whereas the real client reports a failed open or a lost connection as
        /// OracleException.
        /// </summary>
        public void Open() { Npgsql.Open(); }
        public void Close() { Npgsql.Close(); }
        public void Dispose() { Npgsql.Dispose(); }

        public OracleCommand CreateCommand()
        {
            return new OracleCommand { Connection = this };
        }
    }

    public sealed class OracleParameter
    {
        public string ParameterName { get; set; }
        public object Value { get; set; }
        public DbType DbType { get; set; }
        public int Size { get; set; }
        public ParameterDirection Direction { get; set; }
    }

    public sealed class OracleParameterCollection
    {
        internal readonly List<OracleParameter> Items = new List<OracleParameter>();

        public OracleParameter Add(OracleParameter parameter)
        {
            Items.Add(parameter);
            return parameter;
        }

        public void Clear() { Items.Clear(); }
    }

    public sealed class OracleCommand : IDisposable
    {
        private readonly OracleParameterCollection m_parameters = new OracleParameterCollection();

        public OracleConnection Connection { get; set; }
        public string CommandText { get; set; }
        public OracleParameterCollection Parameters { get { return m_parameters; } }

        private NpgsqlCommand Prepare()
        {
            var command = new NpgsqlCommand(OracleSql.ToPostgres(CommandText), Connection.Npgsql);
            // Only the name and value reach the command; DbType, Size and Direction are ignored.
            // An output parameter therefore gets nothing back, unlike the real client, which fills
            // Value after the call.
            foreach (OracleParameter parameter in m_parameters.Items)
                command.Parameters.AddWithValue(parameter.ParameterName, parameter.Value ?? DBNull.Value);
            return command;
        }

        public int ExecuteNonQuery()
        {
            try
            {
                using (NpgsqlCommand command = Prepare())
                    return command.ExecuteNonQuery();
            }
            catch (PostgresException ex)
            {
                throw new OracleException(ex.Message, ex);
            }
        }

        public OracleDataReader ExecuteReader()
        {
            try
            {
                using (NpgsqlCommand command = Prepare())
                using (NpgsqlDataReader reader = command.ExecuteReader())
                    return new OracleDataReader(reader);
            }
            catch (PostgresException ex)
            {
                throw new OracleException(ex.Message, ex);
            }
        }

        public void Dispose() { }
    }

    public sealed class OracleDataReader : IDisposable
    {
        private readonly string[] m_names;
        private readonly string[] m_types;
        private readonly List<object[]> m_rows = new List<object[]>();
        private int m_row = -1;

        internal OracleDataReader(NpgsqlDataReader reader)
        {
            m_names = new string[reader.FieldCount];
            m_types = new string[reader.FieldCount];
            for (int i = 0; i < reader.FieldCount; i++)
            {
                m_names[i] = reader.GetName(i).ToUpperInvariant();
                m_types[i] = OracleType(reader.GetDataTypeName(i));
            }
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                m_rows.Add(row);
            }
        }

        // Oracle's names of the column types
        private static string OracleType(string pgType)
        {
            if (pgType.StartsWith("date") || pgType.StartsWith("timestamp"))
                return "DATE";
            if (pgType.StartsWith("numeric") || pgType.StartsWith("integer") || pgType.StartsWith("bigint") ||
                pgType.StartsWith("smallint") || pgType.StartsWith("double") || pgType.StartsWith("real"))
                return "NUMBER";
            return "VARCHAR2";
        }

        public bool HasRows { get { return m_rows.Count > 0; } }
        public int FieldCount { get { return m_names.Length; } }

        public bool Read()
        {
            return ++m_row < m_rows.Count;
        }

        public object this[int i] { get { return m_rows[m_row][i]; } }
        public object this[string name] { get { return this[GetOrdinal(name)]; } }

        public int GetOrdinal(string name)
        {
            // An unknown name gives -1 here, whereas the real OracleDataReader.GetOrdinal throws
            // IndexOutOfRangeException.
            return Array.IndexOf(m_names, name.ToUpperInvariant());
        }

        public string GetName(int i) { return m_names[i]; }
        public string GetDataTypeName(int i) { return m_types[i]; }
        public int GetInt32(int i) { return Convert.ToInt32(this[i], CultureInfo.InvariantCulture); }

        public OracleString GetOracleString(int i)
        {
            object value = this[i];
            return (value is DBNull) ? OracleString.Null : new OracleString(Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        public OracleNumber GetOracleNumber(int i)
        {
            object value = this[i];
            return (value is DBNull) ? OracleNumber.Null : new OracleNumber(Convert.ToDecimal(value, CultureInfo.InvariantCulture));
        }

        public OracleDateTime GetOracleDateTime(int i)
        {
            object value = this[i];
            return (value is DBNull) ? OracleDateTime.Null : new OracleDateTime(Convert.ToDateTime(value, CultureInfo.InvariantCulture));
        }

        public object GetOracleValue(int i)
        {
            switch (m_types[i])
            {
                case "DATE": return GetOracleDateTime(i);
                case "NUMBER": return GetOracleNumber(i);
                default: return GetOracleString(i);
            }
        }

        public void Dispose() { }
    }

    public struct OracleString
    {
        public static readonly OracleString Null = new OracleString();
        private readonly string m_value;

        public OracleString(string value) { m_value = value; }

        public bool IsNull { get { return m_value == null; } }

        public static explicit operator string(OracleString value) { return value.m_value; }

        public override string ToString() { return IsNull ? "Null" : m_value; }
    }

    public struct OracleNumber
    {
        public static readonly OracleNumber Null = new OracleNumber();
        private readonly decimal? m_value;

        public OracleNumber(decimal value) { m_value = value; }

        public bool IsNull { get { return m_value == null; } }

        public override string ToString()
        {
            return IsNull ? "Null" : m_value.Value.ToString("0.############################", CultureInfo.InvariantCulture);
        }
    }

    public struct OracleDateTime
    {
        public static readonly OracleDateTime Null = new OracleDateTime();
        private readonly DateTime? m_value;

        public OracleDateTime(DateTime value) { m_value = value; }

        public bool IsNull { get { return m_value == null; } }
        public int Year { get { return m_value.Value.Year; } }
        public int Month { get { return m_value.Value.Month; } }
        public int Day { get { return m_value.Value.Day; } }
    }
}
