// Stand-in for Microsoft.Office.Interop.Excel. Excel is a host program that is not on this
// machine, so this small assembly of the same name and namespace offers only the members that
// the sheet loader calls, and reads the workbook itself through ExcelDataReader. The real
// interop assembly can take its place.
using System;
using System.Collections.Generic;
using System.IO;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        private readonly Workbooks workbooks = new Workbooks();

        public Workbooks Workbooks { get { return workbooks; } }

        public void Quit() { }
    }

    public class Workbooks
    {
        public Workbook Open(string Filename)
        {
            List<Worksheet> sheets = new List<Worksheet>();
            using (FileStream stream = File.Open(Filename, FileMode.Open, FileAccess.Read))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    List<object[]> rows = new List<object[]>();
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        for (int column = 0; column < row.Length; column++) row[column] = reader.GetValue(column);
                        rows.Add(row);
                    }
                    sheets.Add(new Worksheet(rows));
                } while (reader.NextResult());
            }
            return new Workbook(sheets);
        }
    }

    public class Workbook
    {
        private readonly Sheets worksheets;

        internal Workbook(List<Worksheet> sheets) { worksheets = new Sheets(sheets); }

        public Sheets Worksheets { get { return worksheets; } }

        public void Close() { }
    }

    public class Sheets
    {
        private readonly List<Worksheet> sheets;

        internal Sheets(List<Worksheet> sheets) { this.sheets = sheets; }

        // Sheets are counted from 1, as in Excel.
        public object this[object Index] { get { return sheets[Convert.ToInt32(Index) - 1]; } }
    }

    public class Worksheet
    {
        private readonly List<object[]> rows;

        internal Worksheet(List<object[]> rows) { this.rows = rows; }

        // The used range starts at cell A1 and reaches the last row and column read.
        public Range UsedRange
        {
            get
            {
                int columns = 0;
                foreach (object[] row in rows) columns = Math.Max(columns, row.Length);
                return new Range(rows, 0, 0, rows.Count, columns, rows.Count * columns);
            }
        }
    }

    public class Range
    {
        private readonly List<object[]> rows;
        private readonly int row, column, rowCount, columnCount, count;

        internal Range(List<object[]> rows, int row, int column, int rowCount, int columnCount, int count)
        {
            this.rows = rows;
            this.row = row;
            this.column = column;
            this.rowCount = rowCount;
            this.columnCount = columnCount;
            this.count = count;
        }

        public int Count { get { return count; } }

        // The same cells, counted by rows.
        public Range Rows { get { return new Range(rows, row, column, rowCount, columnCount, rowCount); } }

        public Range Cells { get { return this; } }

        // One cell, with the row and column counted from 1 within this range.
        public object this[object RowIndex, object ColumnIndex]
        {
            get { return new Range(rows, row + Convert.ToInt32(RowIndex) - 1, column + Convert.ToInt32(ColumnIndex) - 1, 1, 1, 1); }
        }

        // The value of the range's first cell; null where the cell is empty.
        public object Value2
        {
            get
            {
                if (row >= rows.Count || column >= rows[row].Length) return null;
                return rows[row][column];
            }
        }
    }
}
