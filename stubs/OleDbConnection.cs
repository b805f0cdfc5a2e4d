// Stand-in for System.Data.OleDb.OleDbConnection, whose Jet provider runs on Windows only: the Access
// database is the SQLite file at the connection string's Data Source, through Microsoft.Data.Sqlite.
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : SqliteConnection
    {
        public OleDbConnection(string pstrConnection)
            : base("Data Source=" + new DbConnectionStringBuilder { ConnectionString = pstrConnection }["Data Source"])
        {
        }
    }
}
