using System.Data;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace BirtusEngine.DataAccess
{
    public enum ExcelFormat { XLS, CSV }

    public static class DataExport
    {
        /// <summary>
        /// Writes a header row of the column names, then a row a DataRow: XLS as an Excel 97-2003 workbook, CSV as comma-separated text.
        /// </summary>
        public static void ExportDatabaseToExcel(DataTable pobjTable, ExcelFormat pobjFormat, string pstrFile)
        {
            string[][] lstrRows = new[] { pobjTable.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray() }
                .Concat(pobjTable.Rows.Cast<DataRow>().Select(r => r.ItemArray.Select(v => v.ToString()).ToArray())).ToArray();

            if (pobjFormat == ExcelFormat.CSV)
            {
                File.WriteAllLines(pstrFile, lstrRows.Select(r => string.Join(",", r.Select(CSVValue))));
                return;
            }

            HSSFWorkbook lobjBook = new HSSFWorkbook();
            ISheet lobjSheet = lobjBook.CreateSheet();
            for (int i = 0; i < lstrRows.Length; i++)
            {
                IRow lobjRow = lobjSheet.CreateRow(i);
                for (int j = 0; j < lstrRows[i].Length; j++)
                    lobjRow.CreateCell(j).SetCellValue(lstrRows[i][j]);
            }
            using (FileStream lobjFile = File.Create(pstrFile))
                lobjBook.Write(lobjFile);
        }

        /// <summary>
        /// Quotes a value holding a comma, a quote or a line break.
        /// </summary>
        private static string CSVValue(string pstrValue)
        {
            return pstrValue.IndexOfAny(new[] { ',', '"', '\n', '\r' }) < 0 ? pstrValue : "\"" + pstrValue.Replace("\"", "\"\"") + "\"";
        }
    }
}
