/*
 * These tests run the DatabaseCreation, DataAccess and ExportDataToExcel programs in a fresh temp
 * folder and check what they print and leave behind. They also drive DataConnectionAccess directly
 * to check transactions, refused commands and failed selects. Each test gets its own folder from
 * ProgramRun.Folder, so database files never carry over between tests.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using BirtusEngine.DataAccess;
using BirtusEngine.GeneralExceptions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Engine.Tests
{
    public class DataAccessTests
    {
        /// <summary>
        /// Reads the first column of every row as text, so a whole result set can be compared with
        /// an array where both the count and the order must match.
        /// </summary>
        private static string[] Column(DataTable pobjTable)
        {
            return pobjTable.Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray();
        }

        [Fact]
        public void CreationThenDataAccessRunOnBothTargets()
        {
            string lstrFolder = ProgramRun.Folder();
            // Exit waits for DatabaseCreation to finish, so the database files exist before
            // DataAccess opens them.
            new ProgramRun("DatabaseCreation", lstrFolder).Exit();

            string lstrOutput = new ProgramRun("DataAccess", lstrFolder).Exit();

            // The count must be exactly 2 for each name, so a missing or an extra listing fails
            // the test.
            foreach (string lstrName in new[] { "John -- Last name: Smith", "David -- Last name: Johnson", "Mary -- Last name: Leving" })
                Assert.Equal(2, Regex.Matches(lstrOutput, "Staff Name: " + lstrName).Count);
            // Empty user and password give a connection string with "User Id=;Password=", opening
            // the file the programs left in the folder.
            DataConnectionAccess lobjAccess = new DataConnectionAccess(Path.Combine(lstrFolder, "DataBase.mdb"), "", "");
            Assert.Equal(new[] { "Mary" }, Column(lobjAccess.SQLSelectExecute("SELECT Name FROM Staff")));
            // An empty server name leaves Data Source empty, and the catalog is the folder path
            // joined with "DataBase".
            DataConnectionSQLServer lobjServer = new DataConnectionSQLServer("", Path.Combine(lstrFolder, "DataBase"));
            Assert.Equal(new[] { "Mary" }, Column(lobjServer.SQLSelectExecute("SELECT Name FROM Staff")));
        }

        [Fact]
        public void CommittedRowsStayAndUncommittedRowsRollBackAtClose()
        {
            string lstrFile = Path.Combine(ProgramRun.Folder(), "Test.mdb");
            DataConnectionAccess lobjConnection = new DataConnectionAccess(lstrFile, "", "");
            // No transaction is open yet, so this command runs with a null Transaction and takes
            // effect at once.
            lobjConnection.SQLCommandExecute("CREATE TABLE Test (ID int PRIMARY KEY)");
            lobjConnection.BeginTransaction();
            lobjConnection.SQLCommandExecute("INSERT INTO Test VALUES (1)");
            lobjConnection.CommitTransaction();
            lobjConnection.BeginTransaction();
            // This second transaction is never committed, so CloseConnection rolls the insert of 2
            // back.
            lobjConnection.SQLCommandExecute("INSERT INTO Test VALUES (2)");
            lobjConnection.CloseConnection();

            // A new connection on the same file sees only what was committed, so the result is
            // just row 1.
            lobjConnection = new DataConnectionAccess(lstrFile, "", "");
            Assert.Equal(new[] { "1" }, Column(lobjConnection.SQLSelectExecute("SELECT ID FROM Test")));
        }

        [Fact]
        public void RefusedCommandReturnsFalseAndFailedSelectThrows()
        {
            DataConnectionAccess lobjConnection = new DataConnectionAccess(Path.Combine(ProgramRun.Folder(), "Test.mdb"), "", "");
            lobjConnection.SQLCommandExecute("CREATE TABLE Test (ID int PRIMARY KEY)");
            // True because exactly one row changed.
            Assert.True(lobjConnection.SQLCommandExecute("INSERT INTO Test VALUES (1)"));

            // The repeated key makes the provider throw a DbException, which SQLCommandExecute
            // turns into false.
            Assert.False(lobjConnection.SQLCommandExecute("INSERT INTO Test VALUES (1)"));
            // SQLSelectExecute wraps the DbException in GeneralException instead of returning an
            // empty table.
            Assert.Throws<GeneralException>(() => lobjConnection.SQLSelectExecute("SELECT * FROM Missing"));
        }

        [Fact]
        public void ExportProgramWritesWorkbookAndCommaSeparatedText()
        {
            string lstrFolder = ProgramRun.Folder();
            DataConnectionAccess lobjConnection = new DataConnectionAccess(Path.Combine(lstrFolder, "DataBase.mdb"), "", "");
            lobjConnection.SQLCommandExecute("CREATE TABLE Staff (IDPerson int, Name varchar(20), City varchar(50))");
            // The comma in the city value is there to test CSV quoting.
            lobjConnection.SQLCommandExecute("INSERT INTO Staff VALUES (30, 'John', 'New York, NY')");
            lobjConnection.SQLCommandExecute("INSERT INTO Staff VALUES (40, 'David', 'Boston')");
            // The connection is closed before the export program opens the same file.
            lobjConnection.CloseConnection();

            new ProgramRun("ExportDataToExcel", lstrFolder).Exit();

            string[][] lstrRows = { new[] { "IDPerson", "Name", "City" }, new[] { "30", "John", "New York, NY" }, new[] { "40", "David", "Boston" } };
            using (FileStream lobjFile = File.OpenRead(Path.Combine(lstrFolder, "Test_Xls.xls")))
            {
                ISheet lobjSheet = new HSSFWorkbook(lobjFile).GetSheetAt(0);
                // LastRowNum is zero-based, so a header plus two rows gives 2.
                Assert.Equal(2, lobjSheet.LastRowNum);
                // Every cell is read as a string because DataExport writes each value as text, so
                // 30 appears as "30".
                Assert.Equal(lstrRows, Enumerable.Range(0, 3).Select(i => lobjSheet.GetRow(i).Cells.Select(c => c.StringCellValue).ToArray()));
            }
            // Only the value that holds a comma is quoted: New York, NY becomes "New York, NY"
            // with quotes, while Boston stays bare.
            Assert.Equal(new[] { "IDPerson,Name,City", "30,John,\"New York, NY\"", "40,David,Boston" },
                File.ReadAllLines(Path.Combine(lstrFolder, "Test_CSV.xls")));
        }
    }
}
