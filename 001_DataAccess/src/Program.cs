/*
 * Runs a console check of the BirtusEngine data-access classes against two databases in turn: an
 * Access file, then a SQL Server instance. Each method opens its own connection, wraps two Staff
 * inserts in a transaction and commits them, runs one more insert after the commit, reads back
 * every Name and Lastname, deletes the two committed rows and closes the connection. The two
 * methods share no state. Any exception is rewrapped as an ApplicationException after
 * CloseConnection is called, so a failure in the first run stops Main before the second starts.
 */
using System;
using System.Data;

using BirtusEngine;
using BirtusEngine.DataAccess;
using BirtusEngine.GeneralExceptions;



namespace DataAccess
{
    class Program
    {
        /// <summary>
        /// Order matters on failure: Access rethrows, so an error there leaves SQLServer unrun and
        /// ends the process with an unhandled exception.
        /// </summary>
        static void Main(string[] args)
        {
            //-- ACCESS TEST --------
            Access();
            //------------------------
            
            //-- SQL SERVER TEST -----
            SQLServer();
            //------------------------

        }

        static void Access()
        {
            // Declared outside the try and set to null so the catch block can test it; if the
            // constructor throws, the variable stays null and CloseConnection is skipped.
            DataConnectionAccess dataAccess = null;
            try
            {
                //-- INICIALIZING THE OBJECT AND BEGIN TRANSACTION -------
                dataAccess = new DataConnectionAccess("DataBase.mdb", "", "");

                // Both inserts below run between BeginTransaction and CommitTransaction, and the
                // commit is reached only if neither call throws.
                dataAccess.BeginTransaction();
                //--------------------------------------------------------

                //-- INSERT NEW REGISTERS INTO DATABASE ------------------
                string sql = "INSERT INTO Staff (IDPerson, Name, Lastname, Street, City) ";
                // The first fragment ends with a space and this one starts with one, so the column
                // list and VALUES stay apart; the doubled space is harmless to the SQL.
                sql += " VALUES (30, 'John', 'Smith', '5th', 'New York')";

                // The bool result only decides whether a success line is printed; a false result
                // prints nothing and does not stop the run.
                bool insert = dataAccess.SQLCommandExecute(sql);

                sql = "INSERT INTO Staff (IDPerson, Name, Lastname, Street, City) ";
                sql += " VALUES (40, 'David', 'Johnson', '8th', 'Boston')";

                bool insert2 = dataAccess.SQLCommandExecute(sql);

                if (insert)
                    Console.WriteLine("The first row has been inserted sucessfully");

                if (insert2)
                    Console.WriteLine("The second row has been inserted sucessfully");

                //--------------------------------------------------------

                //-- COMMIT TRANSACTION ----------------------------------
                dataAccess.CommitTransaction();
                //--------------------------------------------------------


                //-- TRY ROLLBACK TRANSACTION -----------------------------
                sql = "INSERT INTO Staff (IDPerson, Name, Lastname, Street, City) ";
                // Row 50 is inserted after the commit, and the deletes below remove only rows 30
                // and 40, so this method leaves row 50 in the table.
                sql += " VALUES (50, 'Mary', 'Leving', '17th', 'Philadelphia')";

                dataAccess.SQLCommandExecute(sql);

                //--------------------------------------------------------

                //-- SELECTING REGISTERS FROM DATABASE -------------------
                sql = "SELECT Name, Lastname FROM Staff";

                // The DataTable holds every Staff row this connection can see, including those
                // just inserted; the loop reads columns by the names in the SELECT list, so both
                // must change together.
                DataTable data = dataAccess.SQLSelectExecute(sql);

                foreach (DataRow row in data.Rows)
                    Console.WriteLine("Staff Name: " + row["Name"].ToString() + " -- Last name: " + row["Lastname"].ToString());

                //--------------------------------------------------------


                //-- DELETE PREVIEW INSERTED REGISTERS FROM DATABASE -----
                     sql = "DELETE FROM STAFF WHERE IDPERSON=30";

                     // Rows are removed by the IDPerson values given in the inserts, 30 here and
                     // 40 next.
                     bool deleted = dataAccess.SQLCommandExecute(sql);

                     sql = "DELETE FROM STAFF WHERE IDPERSON=40";

                     bool deleted2 = dataAccess.SQLCommandExecute(sql);

                     if (deleted)
                         Console.WriteLine("The first row has been deleted sucessfully");

                     if (deleted2)
                         Console.WriteLine("The second row has been deleted sucessfully");
                //-------------------------------------------------------


                //-- CLOSE CONNECTION --------------------------------
                dataAccess.CloseConnection();
                //---------------------------------------------------

            }
            catch(Exception ex)
            {
               // Only the message survives the rethrow; the inner exception and stack trace are
               // dropped. The connection is closed, rolling back an open transaction.
               if (dataAccess != null)
                   dataAccess.CloseConnection();
               throw new ApplicationException(ex.Message);
            }

        }

        static void SQLServer()
        {
            // Declared outside the try and set to null for the same reason as in Access, so a
            // failed constructor leaves nothing to close.
            DataConnectionSQLServer dataAccess = null;
            try
            {
                //-- INICIALIZING THE OBJECT AND BEGIN TRANSACTION -------
                dataAccess = new DataConnectionSQLServer("PC-NAME\\INSTANCE", "DataBase");

                dataAccess.BeginTransaction();
                //--------------------------------------------------------

                //-- INSERT NEW REGISTERS INTO DATABASE ------------------
                string sql = "INSERT INTO Staff (Name, Lastname, Street, City) ";
                // Unlike the Access run, no IDPerson is supplied here, so the inserted rows carry
                // no identifier from this code.
                sql += " VALUES ('John', 'Smith', '5th', 'New York')";

                bool insert = dataAccess.SQLCommandExecute(sql);

                sql = "INSERT INTO Staff (Name, Lastname, Street, City) ";
                sql += " VALUES ('David', 'Johnson', '8th', 'Boston')";

                bool insert2 = dataAccess.SQLCommandExecute(sql);

                if (insert)
                    Console.WriteLine("The first row has been inserted sucessfully");

                if (insert2)
                    Console.WriteLine("The second row has been inserted sucessfully");

                //--------------------------------------------------------

                //-- COMMIT TRANSACTION ----------------------------------
                dataAccess.CommitTransaction();
                //--------------------------------------------------------


                //-- TRY ROLLBACK TRANSACTION -----------------------------
                sql = "INSERT INTO Staff (Name, Lastname, Street, City) ";
                sql += " VALUES ('Mary', 'Leving', '18th', 'Philadelphia')";

                // The result of this insert is discarded, so a false return goes unnoticed; only
                // an exception would reach the catch block.
                dataAccess.SQLCommandExecute(sql);

                //--------------------------------------------------------

                //-- SELECTING REGISTERS FROM DATABASE -------------------
                sql = "SELECT Name, Lastname FROM Staff";

                // Every Staff row is returned, so rows left over from earlier runs are printed as
                // well.
                DataTable data = dataAccess.SQLSelectExecute(sql);

                foreach (DataRow row in data.Rows)
                    Console.WriteLine("Staff Name: " + row["Name"].ToString() + " -- Last name: " + row["Lastname"].ToString());

                //--------------------------------------------------------


                //-- DELETE PREVIEW INSERTED REGISTERS FROM DATABASE -----
                     sql = "DELETE FROM STAFF WHERE NAME='John' AND LASTNAME='Smith' AND STREET='5th' AND CITY='New York'";

                     // With no IDPerson to match, each delete filters on all four inserted text
                     // columns; any other Staff row with the same Name, Lastname, Street and City,
                     // for example a John Smith at 5th in New York from an earlier run, is deleted
                     // too.
                     bool deleted = dataAccess.SQLCommandExecute(sql);

                     sql = "DELETE FROM STAFF WHERE NAME='David' AND LASTNAME='Johnson' AND STREET='8th' AND CITY='Boston'";

                     bool deleted2 = dataAccess.SQLCommandExecute(sql);

                     if (deleted)
                         Console.WriteLine("The first row has been deleted sucessfully");

                     if (deleted2)
                         Console.WriteLine("The second row has been deleted sucessfully");
                //-------------------------------------------------------


                //-- CLOSE CONNECTION --------------------------------
                dataAccess.CloseConnection();
                //---------------------------------------------------

            }
            catch(Exception ex)
            {
               // Only the message survives the rethrow; the inner exception and stack trace are
               // dropped. The connection is closed, rolling back an open transaction.
               if (dataAccess != null)
                   dataAccess.CloseConnection();
               throw new ApplicationException(ex.Message);
            }

            



        }


    }
}
