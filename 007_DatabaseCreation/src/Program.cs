/*
 * Describes the columns of two tables, Staff and Auxiliary, in a shared static array, then passes
 * that same array to the SQL Server builder and then to the Access builder. Main must fill the
 * array before either builder method runs, because both read the static field.
 */
using System;

namespace DatabaseCreation
{
	class Program
	{
		/// <summary>
		/// Shared by Main, SQLServer and Access; it stays null until Main assigns it.
		/// </summary>
		static BirtusEngine.DataAccess.DBStruct[] lobjStruct;
		
		// The main entry point for the application.
		[STAThread]
		static void Main(string[] args)
		{
			// The length 8 must match the number of entries filled below, indexes 0 to 7; index 8
			// would throw IndexOutOfRangeException.
			lobjStruct = new BirtusEngine.DataAccess.DBStruct[8];
			
			lobjStruct[0].TableName= "Staff";
			lobjStruct[0].FieldName= "IDPerson";
			lobjStruct[0].FieldType="int";
			lobjStruct[0].PrimaryKey= true;
			lobjStruct[0].Identity= true;	
			lobjStruct[0].NotNull= true;	
				
			lobjStruct[1].TableName= "Staff";
			lobjStruct[1].FieldName= "Name";
			lobjStruct[1].FieldType="varchar(20)";
			lobjStruct[1].PrimaryKey= true;
			lobjStruct[1].Identity= false;
			lobjStruct[1].NotNull= true;	

			lobjStruct[2].TableName= "Staff";
			lobjStruct[2].FieldName= "Lastname";
			lobjStruct[2].FieldType="varchar(20)";
			lobjStruct[2].PrimaryKey= false;
			lobjStruct[2].Identity= false;
			lobjStruct[2].NotNull= true;	

			lobjStruct[3].TableName= "Staff";
			lobjStruct[3].FieldName= "Street";
			lobjStruct[3].FieldType="varchar(50)";
			lobjStruct[3].PrimaryKey= false;
			lobjStruct[3].Identity= false;
			lobjStruct[3].NotNull= true;	

			lobjStruct[4].TableName= "Staff";
			lobjStruct[4].FieldName= "City";
			lobjStruct[4].FieldType="varchar(50)";
			lobjStruct[4].PrimaryKey= false;
			lobjStruct[4].Identity= false;
			lobjStruct[4].NotNull= true;	
			
			
			
			// Auxiliary columns start at index 5, after the five Staff columns.
			lobjStruct[5].TableName= "Auxiliary";
			lobjStruct[5].FieldName= "IDPerson";
			lobjStruct[5].FieldType="int";
			lobjStruct[5].PrimaryKey= true;
			lobjStruct[5].Identity= false;
			lobjStruct[5].NotNull= true;	
				
			lobjStruct[6].TableName= "Auxiliary";
			lobjStruct[6].FieldName= "DischargeDate";
			lobjStruct[6].FieldType="datetime";
			lobjStruct[6].PrimaryKey= false;
			lobjStruct[6].Identity= false;
			// DischargeDate and Salary are the only columns with NotNull false.
			lobjStruct[6].NotNull= false;

			lobjStruct[7].TableName= "Auxiliary";
			lobjStruct[7].FieldName= "Salary";
			lobjStruct[7].FieldType="int";
			lobjStruct[7].PrimaryKey= false;
			lobjStruct[7].Identity= false;
			lobjStruct[7].NotNull= false;

			SQLServer();
			
			Access();
			
			
		}
		
		static void SQLServer()
		{
			// The constructor is called only for its effect, and the new object is not kept.
			new BirtusEngine.DataAccess.DatabaseStructureSQLServer(
				"PC-NAME\\INSTANCE", 
				"DataBase",
				lobjStruct);
				
		}
		
		static void Access()
		{
			// The two empty strings are passed as they are, after the file name.
			new BirtusEngine.DataAccess.DatabaseStructureAccess(
				"DataBase.mdb",
				"" ,
				"",
				lobjStruct);
				
		}
		
		static void Oracle()
		{
		}
		
		static void Firebird()
		{
		}
	}
}
