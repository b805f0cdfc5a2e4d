/*
 * Loads every row of the Staff table from a local database file, exports those rows to two Excel
 * files in different formats, then closes the connection.
 */
using System.Data;
using BirtusEngine.DataAccess;

namespace ExportDataToExcel
{
    class Program
    {
        static void Main(string[] args)
        {
            DataConnectionAccess conn = new DataConnectionAccess("DataBase.mdb", "", "");

            string selectQuery = "SELECT * FROM Staff";
            // Both exports below reuse this one DataTable, so the table is queried only once.
            DataTable dTable = conn.SQLSelectExecute(selectQuery);

            DataExport.ExportDatabaseToExcel(dTable, ExcelFormat.XLS, "Test_Xls.xls");
            DataExport.ExportDatabaseToExcel(dTable, ExcelFormat.CSV, "Test_CSV.xls");

            conn.CloseConnection();
        }
    }
}
