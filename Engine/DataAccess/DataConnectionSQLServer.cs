/*
 * Opens a SQL Server connection to the named server and database using integrated Windows
 * security.
 */
using System.Data.SqlClient;

namespace BirtusEngine.DataAccess
{
    public class DataConnectionSQLServer : DataConnection
    {
        public DataConnectionSQLServer(string pstrServer, string pstrDatabase)
            : base(new SqlConnection("Data Source=" + pstrServer + ";Initial Catalog=" + pstrDatabase + ";Integrated Security=True"))
        {
        }
    }
}
