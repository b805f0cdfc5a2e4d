using System;
using System.Data;
using System.Data.Common;
using BirtusEngine.GeneralExceptions;

namespace BirtusEngine.DataAccess
{
    /// <summary>
    /// The connection work over System.Data.Common; each subclass only makes its provider's connection.
    /// </summary>
    public abstract class DataConnection
    {
        private DbConnection mobjConnection;
        private DbTransaction mobjTransaction;

        protected DataConnection(DbConnection pobjConnection)
        {
            mobjConnection = pobjConnection;
            try
            {
                mobjConnection.Open();
            }
            catch (Exception ex)
            {
                throw new GeneralException(ex.Message, ex);
            }
        }

        /// <summary>
        /// The following commands join this transaction until CommitTransaction.
        /// </summary>
        public void BeginTransaction()
        {
            mobjTransaction = mobjConnection.BeginTransaction();
        }

        public void CommitTransaction()
        {
            mobjTransaction.Commit();
            mobjTransaction = null;
        }

        /// <summary>
        /// True when the command changed a row; false when it changed none or the database refused it.
        /// </summary>
        public bool SQLCommandExecute(string pstrSQL)
        {
            try
            {
                return NewCommand(pstrSQL).ExecuteNonQuery() > 0;
            }
            catch (DbException)
            {
                return false;
            }
        }

        public DataTable SQLSelectExecute(string pstrSQL)
        {
            try
            {
                DataTable lobjTable = new DataTable();
                using (DbDataReader lobjReader = NewCommand(pstrSQL).ExecuteReader())
                {
                    // Row by row: DataTable.Load would merge rows that share the key columns the provider reports.
                    for (int i = 0; i < lobjReader.FieldCount; i++)
                        lobjTable.Columns.Add(lobjReader.GetName(i), lobjReader.GetFieldType(i));
                    while (lobjReader.Read())
                    {
                        object[] lobjValues = new object[lobjReader.FieldCount];
                        lobjReader.GetValues(lobjValues);
                        lobjTable.Rows.Add(lobjValues);
                    }
                }
                return lobjTable;
            }
            catch (DbException ex)
            {
                throw new GeneralException(ex.Message, ex);
            }
        }

        /// <summary>
        /// A transaction still open is rolled back.
        /// </summary>
        public void CloseConnection()
        {
            mobjConnection.Close();
        }

        private DbCommand NewCommand(string pstrSQL)
        {
            DbCommand lobjCommand = mobjConnection.CreateCommand();
            lobjCommand.CommandText = pstrSQL;
            lobjCommand.Transaction = mobjTransaction;
            return lobjCommand;
        }
    }
}
