// Stand-in for Aspose.Cells' Workbook, Worksheet, PageSetup and License: a workbook read with
// DocumentFormat.OpenXml (.xlsx) or ExcelDataReader (.xls).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using ExcelDataReader;

namespace Aspose.Cells
{
    public class License
    {
        // No licence is accepted: the library runs unlicensed.
        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("The licence is refused.");
        }
    }

    public class Workbook : IDisposable
    {
        public Workbook(string fileName)
        {
            Worksheets = new WorksheetCollection();
            if (OleProperty.IsCompoundFile(fileName))
            {
                // The texts of a .xls are in Windows code pages.
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                using (FileStream file = File.OpenRead(fileName))
                using (IExcelDataReader reader = ExcelReaderFactory.CreateBinaryReader(file))
                {
                    Worksheets.AddRange(Enumerable.Range(0, reader.ResultsCount).Select(_ => new Worksheet(null)));
                }
                return;
            }

            using (SpreadsheetDocument document = SpreadsheetDocument.Open(fileName, false))
            {
                WorkbookPart part = document.WorkbookPart;
                SharedStringTable strings = part.SharedStringTablePart?.SharedStringTable;
                foreach (Sheet sheet in part.Workbook.Sheets.Elements<Sheet>())
                {
                    // One text line per row, its cell values side by side.
                    SheetData data = ((WorksheetPart)part.GetPartById(sheet.Id)).Worksheet.GetFirstChild<SheetData>();
                    List<string> rows = data == null ? new List<string>() : data.Elements<Row>()
                        .Select(row => string.Join("   ", row.Elements<Cell>().Select(cell => CellText(cell, strings))))
                        .ToList();
                    Worksheets.Add(new Worksheet(rows));
                }
            }
        }

        public WorksheetCollection Worksheets { get; }

        public void Dispose()
        {
        }

        private static string CellText(Cell cell, SharedStringTable strings)
        {
            if (cell.DataType?.Value == CellValues.InlineString)
            {
                return cell.InlineString?.InnerText ?? string.Empty;
            }
            string value = cell.CellValue?.Text ?? string.Empty;
            if (cell.DataType?.Value == CellValues.SharedString && strings != null && int.TryParse(value, out int index))
            {
                return strings.ElementAt(index).InnerText;
            }
            return value;
        }
    }

    public class WorksheetCollection : List<Worksheet>
    {
    }

    public class Worksheet
    {
        internal Worksheet(List<string> rows)
        {
            Rows = rows;
        }

        // Text lines of the sheet; null for a .xls sheet, which is not drawn.
        internal List<string> Rows { get; }

        public PageSetup PageSetup { get; } = new PageSetup();
    }

    public class PageSetup
    {
        // Margins in inches.
        public double TopMargin { get; set; }

        public double BottomMargin { get; set; }
    }
}
