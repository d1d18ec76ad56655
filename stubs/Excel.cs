// Stands in for Microsoft Excel's interop (Microsoft.Office.Interop.Excel), which needs Excel itself:
// only what fileType calls. .xls and .xlsx are read with NPOI.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlCorruptLoad
    {
        xlExtractData = 2
    }

    public class Application
    {
        public Workbooks Workbooks = new Workbooks();

        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            using (FileStream stream = File.OpenRead(Filename))
            {
                return new Workbook(WorkbookFactory.Create(stream));
            }
        }
    }

    public class Workbook
    {
        private readonly IWorkbook book;
        public Sheets Worksheets = new Sheets();
        public bool Saved;

        public Workbook(IWorkbook book)
        {
            this.book = book;
            IFormulaEvaluator evaluator = book.GetCreationHelper().CreateFormulaEvaluator();
            for (int i = 0; i < book.NumberOfSheets; i++)
            {
                Worksheets.Add(new Worksheet(book.GetSheetAt(i), evaluator));
            }
        }

        /// <summary>
        /// SaveChanges and Filename are ignored and nothing is ever saved, unlike Excel, which
        /// saves when SaveChanges is true.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            book.Close();
        }
    }

    /// <summary>
    /// Indexes from 0 like any List, while Excel's Worksheets count from 1; a name that is not
    /// found gives null here, where Excel throws.
    /// </summary>
    public class Sheets : List<Worksheet>
    {
        public Worksheet this[string name] => Find(sheet => sheet.Name == name);
    }

    public class Worksheet
    {
        private readonly ISheet sheet;
        private readonly IFormulaEvaluator evaluator;
        private readonly DataFormatter formatter = new DataFormatter();

        public Worksheet(ISheet sheet, IFormulaEvaluator evaluator)
        {
            this.sheet = sheet;
            this.evaluator = evaluator;
        }

        public string Name => sheet.SheetName;

        // Range[cell1, cell2] for one cell, such as Range["B3", "B3"].
        public Worksheet Range => this;

        /// <summary>
        /// Only cell1 is read, so this always gives one cell's text, where Excel would span from
        /// cell1 to cell2.
        /// </summary>
        public Range this[string cell1, string cell2]
        {
            get
            {
                CellReference reference = new CellReference(cell1);
                ICell cell = sheet.GetRow(reference.Row)?.GetCell(reference.Col);
                return new Range { Text = cell == null ? "" : formatter.FormatCellValue(cell, evaluator) };
            }
        }

        // From the first used row and column to the last, as Excel counts it (A1 alone on an empty sheet).
        public Range UsedRange
        {
            get
            {
                List<IRow> rows = Enumerable.Range(sheet.FirstRowNum, sheet.LastRowNum - sheet.FirstRowNum + 1)
                    .Select(sheet.GetRow).Where(row => row != null && row.LastCellNum > 0).ToList();
                int top = rows.Count == 0 ? 0 : rows.First().RowNum, left = rows.Count == 0 ? 0 : rows.Min(row => row.FirstCellNum);
                int height = rows.Count == 0 ? 1 : rows.Last().RowNum - top + 1;
                int width = rows.Count == 0 ? 1 : rows.Max(row => row.LastCellNum) - left;
                return new Range { Row = top + 1, Column = left + 1, Rows = new Range { Count = height }, Columns = new Range { Count = width } };
            }
        }
    }

    public class Range
    {
        public string Text;
        public int Count;
        public int Row;
        public int Column;
        public Range Rows;
        public Range Columns;
    }
}
