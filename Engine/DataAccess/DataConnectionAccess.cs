/*
 * Opens a Jet OLE DB connection to an Access file, placing the file, user and password straight
 * into the connection string.
 */
using System.Data.OleDb;

namespace BirtusEngine.DataAccess
{
    public class DataConnectionAccess : DataConnection
    {
        public DataConnectionAccess(string pstrFile, string pstrUser, string pstrPassword)
            : base(new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + pstrFile + ";User Id=" + pstrUser + ";Password=" + pstrPassword))
        {
        }
    }
}
