namespace BirtusEngine.DataAccess
{
    /// <summary>
    /// One field of a table to create.
    /// </summary>
    public struct DBStruct
    {
        public string TableName;
        public string FieldName;
        public string FieldType;
        public bool PrimaryKey;
        public bool Identity;
        public bool NotNull;
    }
}
