/*
 * Builds one CREATE TABLE statement for each distinct TableName from a flat list of fields and
 * runs it on a connection that it closes afterwards. Each subclass supplies the provider's
 * connection and its syntax for identity fields.
 */
using System.Linq;

namespace BirtusEngine.DataAccess
{
    /// <summary>
    /// Creates one table a TableName, in first-seen order, through the given connection.
    /// </summary>
    public abstract class DatabaseStructure
    {
        /// <param name="pstrIdentity">The identity field's type, {0} standing for its FieldType.</param>
        protected DatabaseStructure(DataConnection pobjConnection, DBStruct[] pobjFields, string pstrIdentity)
        {
            // Distinct keeps the first-seen order, and a table's fields may be spread out between
            // other tables' fields in the array.
            foreach (string lstrTable in pobjFields.Select(f => f.TableName).Distinct())
            {
                DBStruct[] lobjFields = pobjFields.Where(f => f.TableName == lstrTable).ToArray();

                //-- FIELDS ----
                string lstrSQL = "CREATE TABLE " + lstrTable + " (" + string.Join(", ", lobjFields.Select(f => f.FieldName + " "
                    + (f.Identity ? string.Format(pstrIdentity, f.FieldType) : f.FieldType) + (f.NotNull ? " NOT NULL" : "")));

                //-- PRIMARY KEY ----
                string[] lstrKeys = lobjFields.Where(f => f.PrimaryKey).Select(f => f.FieldName).ToArray();
                // Several key fields make a composite key. For example, fields A and B of table T
                // give ", CONSTRAINT PK_T PRIMARY KEY (A, B)".
                if (lstrKeys.Length > 0)
                    lstrSQL += ", CONSTRAINT PK_" + lstrTable + " PRIMARY KEY (" + string.Join(", ", lstrKeys) + ")";

                // The result is ignored, so a refused statement, such as one for a table that
                // already exists, does not stop the tables that follow.
                pobjConnection.SQLCommandExecute(lstrSQL + ")");
            }
            pobjConnection.CloseConnection();
        }
    }

    public class DatabaseStructureSQLServer : DatabaseStructure
    {
        /// <summary>
        /// An identity field of type int becomes "int IDENTITY(1,1)".
        /// </summary>
        public DatabaseStructureSQLServer(string pstrServer, string pstrDatabase, DBStruct[] pobjFields)
            : base(new DataConnectionSQLServer(pstrServer, pstrDatabase), pobjFields, "{0} IDENTITY(1,1)")
        {
        }
    }

    public class DatabaseStructureAccess : DatabaseStructure
    {
        /// <summary>
        /// The format has no {0}, so an identity field becomes COUNTER whatever its FieldType is.
        /// </summary>
        public DatabaseStructureAccess(string pstrFile, string pstrUser, string pstrPassword, DBStruct[] pobjFields)
            : base(new DataConnectionAccess(pstrFile, pstrUser, pstrPassword), pobjFields, "COUNTER")
        {
        }
    }
}
