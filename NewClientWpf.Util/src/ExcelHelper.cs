/*
 * Reads the first worksheet of an .xls or .xlsx file into a DataTable of cell text, and writes
 * DataTables back out as workbooks through NPOI. ImportExcelFile picks a reader by extension; both
 * readers name columns by letter from the first row's cell span and copy each row's text.
 * ExportExcel writes the legacy format, splitting tables into sheets of 65534 data rows and
 * widening columns to fit, for one table or several in one workbook. ExportToExcel picks the
 * format from the extension and splits rows at that format's limit from GetMaxRowsPerSheet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace NewClientWpf.Util
{
    public class ExcelHelper
    {

        /// <summary>
        /// 文件一定存在
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static DataTable ImportExcelFile(string filePath)
        {
            // Returns null instead of throwing when the file is missing or its extension is
            // neither .xls nor .xlsx. The extension test is case-insensitive, so "Data.XLSX" goes
            // to ImportXlsxFile.
            if (!File.Exists(filePath))
            {
                return null;
            }

            string fileExt = Path.GetExtension(filePath).ToLower();
            if (fileExt == ".xls")
            {
                return ImportXlsFile(filePath);
            }
            else if (fileExt == ".xlsx")
            {
                return ImportXlsxFile(filePath);
            }
            return null;
        }


        /// <summary>
        /// Loads the whole workbook but reads only sheet index 0. It returns one string column per
        /// cell of the sheet's first row, and rethrows read or parse errors to the caller.
        /// </summary>
        public static DataTable ImportXlsxFile(string filePath)
        {
            XSSFWorkbook hssfworkbook;
            try
            {
                // FileShare.ReadWrite lets the file be read while another process still has it
                // open for writing.
                using (var file = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    hssfworkbook = new XSSFWorkbook(file);
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            ISheet sheet = hssfworkbook.GetSheetAt(0);
            System.Collections.IEnumerator rows = sheet.GetRowEnumerator();
            DataTable dt = new DataTable();

            // Any failure while filling the table, such as a row with more cells than the header
            // has columns, stops the read, and the exception reaches the caller.
            try
            {
                //创建列
                IRow headerRow = sheet.GetRow(sheet.FirstRowNum);
                if(headerRow != null)
                {
                    //一行最后一个cell的编号 即总的列数
                    for (short j = headerRow.FirstCellNum; j < headerRow.LastCellNum; j++)
                    {
                        // Columns are named by letter from the cell index: index 0 gives "A" and 2
                        // gives "C". A header starting at cell 1 therefore yields "B", "C" and so
                        // on. There are LastCellNum minus FirstCellNum columns, since LastCellNum
                        // is one past the last cell.
                        dt.Columns.Add(Convert.ToChar(65 + j).ToString()); //ToChar(65 + j).ToString() 生成列名 A B C D ...  
                    }
                }

                // The enumerator also yields the header row, so the header's own text becomes the
                // first data row.
                while (rows.MoveNext())
                {
                    XSSFRow row = (XSSFRow)rows.Current;
                    if (row == null)
                    {
                        continue;
                    }
                    DataRow dataRow = dt.NewRow();
                    int dtIndex = row.FirstCellNum - headerRow.FirstCellNum;
                    // Each cell lands in the table column named for its cell index, even when the
                    // row starts later than the header does, so a row starting at cell 2 fills
                    // column C onward.
                    for (int i = row.FirstCellNum; i < row.LastCellNum; i++)
                    {
                        ICell cell = row.GetCell(i);
                        if (cell == null)
                        {
                            dataRow[dtIndex] = null;

                        }
                        else
                        {

                            // Stores NPOI's text rendering of the cell rather than a typed value,
                            // so numbers, dates and booleans arrive as strings.
                            dataRow[dtIndex] = cell.ToString();
                        }
                        dtIndex++;
                    }
                    dt.Rows.Add(dataRow);
                }

            }
            catch
            {
                throw;
            }
            return dt;
        }

        /// <summary>
        /// Follows the same steps as ImportXlsxFile for the legacy binary format. Here the file is
        /// opened with the default sharing, so the open fails while another process holds the file
        /// for writing.
        /// </summary>
        public static DataTable ImportXlsFile(string filePath)
        {

            HSSFWorkbook hssfworkbook;
            try
            {
                using (var file = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    hssfworkbook = new HSSFWorkbook(file);
                }
            }
            catch(Exception e)
            {
                throw e;
            }

            ISheet sheet = hssfworkbook.GetSheetAt(0);
            System.Collections.IEnumerator rows = sheet.GetRowEnumerator();
            DataTable dt = new DataTable();

            try
            {
                //创建列
                IRow headerRow = sheet.GetRow(sheet.FirstRowNum);

                //一行最后一个cell的编号 即总的列数
                if (headerRow != null)
                for (short j = headerRow.FirstCellNum; j < headerRow.LastCellNum; j++)
                {
                    dt.Columns.Add(Convert.ToChar(65 + j).ToString()); //ToChar(65 + j).ToString() 生成列名 A B C D ...  
                }


                while (rows.MoveNext())
                {
                    HSSFRow row = (HSSFRow)rows.Current;
                    if (row == null)
                    {
                        continue;
                    }
                    DataRow dataRow = dt.NewRow();
                    int dtIndex = row.FirstCellNum - headerRow.FirstCellNum;
                    for (int i = row.FirstCellNum; i < row.LastCellNum; i++)
                    {
                        ICell cell = row.GetCell(i);
                        if (cell == null)
                        {
                            dataRow[dtIndex] = null;

                        }
                        else
                        {

                            dataRow[dtIndex] = cell.ToString();
                        }
                        dtIndex++;
                    }
                    dt.Rows.Add(dataRow);
                }

            }
            catch
            {
                throw;
            }
            return dt;
        }

        /// <summary>
        /// Writes one table to a legacy-format workbook. Returns false for an empty path or a null
        /// or rowless table, and true after the file is written. Any NPOI or IO error is rethrown.
        /// </summary>
        public static bool ExportExcel(DataTable dt, string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }
            if (dt == null || dt.Rows.Count == 0)
            {
                return false;
            }
            try
            {
                HSSFWorkbook workbook = new HSSFWorkbook();

                //( 65534 )excel97,98,2000,2003,xp只支持65534行
                int sheetCount = dt.Rows.Count / 65534 + 1; //获取excel表个数                
                // Each pass fills one sheet with at most 65534 data rows under its own header.
                // With 70000 rows, sheetCount is 70000 / 65534 + 1 = 2: sheet 1 takes rows 0 to
                // 65533 and sheet 2 takes rows 65534 to 69999.
                for (int shc = 0; shc <= sheetCount - 1; shc++)
                {

                    // Sheets are named from the table name and a 1-based number, such as "Orders
                    // 1" and "Orders 2".
                    ISheet sheet = workbook.CreateSheet(string.Format("{0} {1}", dt.TableName, shc + 1)); //sheet命名
                    //创建行
                    IRow rowHeader = sheet.CreateRow(0);
                    for (int k = 0; k < dt.Columns.Count; k++)
                    {
                        rowHeader.CreateCell(k).SetCellValue(dt.Columns[k].ColumnName);
                    }

                    //一个excel里数据行数                    
                    int rowCounts = (shc + 1) * 65534 > dt.Rows.Count ? dt.Rows.Count : (shc + 1) * 65534;
                    //当前excel中的数据起始行 比如第二个sheet起始行为65534 减65534变成下一个起始行0 第三个起始行 65534+65534-65534=65534
                    for (int i = shc * 65534; i < rowCounts; i++)
                    {
                        // Table row i goes to sheet row i minus the sheet's start plus one, which
                        // keeps sheet row 0 for the header. Table row 65534 becomes sheet row 1 of
                        // sheet 2.
                        IRow row = sheet.CreateRow(i - shc * 65534 + 1);
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            //设置列宽
                            int columnWidth = sheet.GetColumnWidth(j) / 256;
                            // The width needed is the UTF-8 byte length plus one: "abc" needs 4,
                            // while a two-character Chinese string is 6 bytes and needs 7. The
                            // current width is read first, so a column only grows across rows.
                            int v1 = Encoding.UTF8.GetBytes(dt.Rows[i][j].ToString()).Length;
                            if (columnWidth < v1 + 1)
                            {
                                columnWidth = v1 + 1;
                            }
                            //写导出内容
                            var cell = row.CreateCell(j);
                            cell.SetCellValue(Convert.ToString(dt.Rows[i][j]));

                            columnWidth = columnWidth > 255 ? 255 : columnWidth;
                            // Widths are capped at 255 characters and stored in NPOI's units of
                            // 1/256 character, so a width of 7 becomes 1792.
                            sheet.SetColumnWidth(j, columnWidth * 256);
                        }
                    }
                }
                // The workbook is serialized into memory first. The target file is created,
                // replacing any existing one, only after that succeeds.
                using (MemoryStream ms = new MemoryStream())
                {
                    workbook.Write(ms);

                    using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                    {
                        byte[] data = ms.ToArray();
                        fs.Write(data, 0, data.Length);
                        fs.Flush();
                    }
                    workbook = null;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return true;
        }


        /// <summary>
        /// Writes several tables into one legacy workbook, splitting each into sheets as the
        /// single-table overload does. Null or rowless tables are skipped. An error in any table is
        /// rethrown out of ForEach before the file is opened.
        /// </summary>
        public static bool ExportExcel(List<DataTable> dts, string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }

            HSSFWorkbook book = new HSSFWorkbook();
            dts.ForEach(dt =>
            {
                if (dt == null || dt.Rows.Count == 0)
                {
                    return;
                }
                try
                {
                    //( 65534 )excel97,98,2000,2003,xp只支持65534行
                    int sheetCount = dt.Rows.Count / 65534 + 1; //获取excel表个数                
                    for (int shc = 0; shc <= sheetCount - 1; shc++)
                    {

                        string sheetName = string.Format("{0} {1}", dt.TableName, shc + 1);
                        // NPOI keeps only the first 31 characters of a name and refuses one that an
                        // earlier sheet already holds, as when two tables share a name; such a sheet
                        // is named "Sheet" and its place in the workbook instead.
                        if (book.GetSheetIndex(sheetName.Substring(0, Math.Min(sheetName.Length, 31))) >= 0)
                        {
                            // Example: two tables both named "A". The first gets "A 1"; the
                            // second's "A 1" is taken, and with one sheet already in the book it
                            // becomes "Sheet2".
                            sheetName = "Sheet" + (book.NumberOfSheets + 1);
                        }
                        ISheet sheet = book.CreateSheet(sheetName); //sheet命名
                        //创建行
                        IRow rowHeader = sheet.CreateRow(0);
                        for (int k = 0; k < dt.Columns.Count; k++)
                        {
                            rowHeader.CreateCell(k).SetCellValue(dt.Columns[k].ColumnName);
                        }

                        //一个excel里数据行数                    
                        int rowCounts = (shc + 1) * 65534 > dt.Rows.Count ? dt.Rows.Count : (shc + 1) * 65534;
                        //当前excel中的数据起始行 比如第二个sheet起始行为65534 减65534变成下一个起始行0 第三个起始行 65534+65534-65534=65534
                        for (int i = shc * 65534; i < rowCounts; i++)
                        {
                            IRow row = sheet.CreateRow(i - shc * 65534 + 1);
                            for (int j = 0; j < dt.Columns.Count; j++)
                            {
                                //设置列宽
                                int columnWidth = sheet.GetColumnWidth(j) / 256;
                                int v1 = Encoding.UTF8.GetBytes(dt.Rows[i][j].ToString()).Length;
                                if (columnWidth < v1 + 1)
                                {
                                    columnWidth = v1 + 1;
                                }
                                //写导出内容
                                var cell = row.CreateCell(j);
                                cell.SetCellValue(Convert.ToString(dt.Rows[i][j]));

                                columnWidth = columnWidth > 255 ? 255 : columnWidth;
                                sheet.SetColumnWidth(j, columnWidth * 256);
                            }
                        }
                    }

                }
                catch (Exception e)
                {
                    throw e;
                }

            });
            using (MemoryStream ms = new MemoryStream())
            {
                book.Write(ms);

                using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    byte[] data = ms.ToArray();
                    fs.Write(data, 0, data.Length);
                    fs.Flush();
                }
                book = null;
            }
            // Returns true whenever the file is written, even if every table was skipped.
            return true;
        }


        /// <summary>
        /// Exports one table with the format taken from the file name's extension, and returns
        /// silently for a blank name. It reports nothing back and leaves column widths at NPOI's
        /// default.
        /// </summary>
        public static void ExportToExcel(DataTable dt, string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || string.IsNullOrWhiteSpace(fileName))
            {
                return;
            }
            string fileExt = System.IO.Path.GetExtension(fileName).ToLower();
            if (string.IsNullOrEmpty(fileExt)) fileExt = ".xlsx";

            // ".xls" selects the legacy format. Any other extension, such as ".csv", or none (set
            // to ".xlsx" above) gives an .xlsx workbook.
            IWorkbook book = fileExt.Equals(".xls") ? (IWorkbook)(new HSSFWorkbook()) : (new XSSFWorkbook());


            // Legacy sheets hold 65536 rows and .xlsx sheets hold 1048576, so 65535 or 1048575
            // data rows fit under the header.
            int maxRowsPerSheet = GetMaxRowsPerSheet(book) - 1;

            int totalrows = dt.Rows.Count;
            // This is ceiling division, and zero rows means no sheets at all. Here the per-sheet
            // limit leaves one row for the header, so a full sheet's last data row index stays
            // within the format's limit.
            int sheetscount = (totalrows / maxRowsPerSheet) + (totalrows % maxRowsPerSheet > 0 ? 1 : 0);

            // Example for .xls with 150000 rows: 150000 / 65535 is 2 with 18930 left over. That
            // gives 3 sheets, Sheet1 to Sheet3, starting at table rows 0, 65535 and 131070.
            for (int iSheet = 0; iSheet < sheetscount; iSheet++)
            {
                ISheet sheet = book.CreateSheet("Sheet" + (iSheet + 1));

                int startindex = iSheet * maxRowsPerSheet;

                IRow header = sheet.CreateRow(0);
                for (int i = 0; i < dt.Columns.Count; i++) header.CreateCell(i).SetCellValue(dt.Columns[i].ColumnName);
                // j counts rows within this sheet and stops at the limit, while startindex walks
                // the table and stops at its end, so the last sheet can end early.
                for (int j = 0; j < maxRowsPerSheet && startindex < totalrows; startindex++, j++) //逐行写入
                {
                    DataRow row = dt.Rows[startindex];
                    IRow excelRow = sheet.CreateRow((j + 1)); //excel从第1行开始                 
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        // A DBNull value becomes an empty string through ToString, and every value
                        // is written as text.
                        excelRow.CreateCell(i).SetCellValue(row[i].ToString());
                    }
                }
            }
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                book.Write(stream);
            }
        }

        /// <summary>
        /// IWorkbook版本
        /// </summary>
        /// <param name="workbook"></param>
        /// <returns></returns>
        private static int GetMaxRowsPerSheet(IWorkbook workbook)
        {
            // Maps the workbook type to its format's row limit from NPOI's SpreadsheetVersion.
            // ExportToExcel only builds these two types, so the exception is not reached from
            // there.
            if (workbook is HSSFWorkbook)
            {
                return SpreadsheetVersion.EXCEL97.MaxRows;
            }
            if (workbook is XSSFWorkbook)
            {
                return SpreadsheetVersion.EXCEL2007.MaxRows;
            }
            throw new Exception("Unsupported Excel version!");
        }
    }
}
