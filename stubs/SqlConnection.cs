// Stand-in for System.Data.SqlClient.SqlConnection, since no SQL Server runs here: each database is the
// SQLite file <Initial Catalog>.db in the working folder, through Microsoft.Data.Sqlite. SQLite has no
// IDENTITY, so an insert into a table with an IDENTITY(1,1) column gives that column the next number.
using System.Data.Common;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public class SqlConnection : SqliteConnection
    {
        public SqlConnection(string pstrConnection)
            : base("Data Source=" + new DbConnectionStringBuilder { ConnectionString = pstrConnection }["Initial Catalog"] + ".db")
        {
        }

        protected override DbCommand CreateDbCommand()
        {
            return new IdentityCommand { Connection = this };
        }

        private class IdentityCommand : SqliteCommand
        {
            public override int ExecuteNonQuery()
            {
                Match lobjInsert = Regex.Match(CommandText, @"^(\s*INSERT\s+INTO\s+(\w+)\s*\()(.*?\)\s*VALUES\s*\()(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (lobjInsert.Success)
                {
                    SqliteCommand lobjQuery = new SqliteCommand("SELECT name FROM pragma_table_info($table) WHERE type LIKE '%IDENTITY(1,1)'", Connection, Transaction);
                    lobjQuery.Parameters.AddWithValue("$table", lobjInsert.Groups[2].Value);
                    if (lobjQuery.ExecuteScalar() is string lstrColumn)
                        CommandText = lobjInsert.Groups[1].Value + lstrColumn + ", " + lobjInsert.Groups[3].Value
                            + "(SELECT IFNULL(MAX(" + lstrColumn + "), 0) + 1 FROM " + lobjInsert.Groups[2].Value + "), " + lobjInsert.Groups[4].Value;
                }
                return base.ExecuteNonQuery();
            }
        }
    }
}
