// Stand-in for Aspose.Cells' Workbook, Worksheet, PageSetup and License: a workbook read with
// DocumentFormat.OpenXml (.xlsx) or OpenMcdf (.xls).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using OpenMcdf;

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
                using (RootStorage root = RootStorage.OpenRead(fileName))
                {
                    // BIFF8 names the stream Workbook, BIFF5 Book.
                    if (!root.TryOpenStream("Workbook", out CfbStream stream) && !root.TryOpenStream("Book", out stream))
                    {
                        throw new InvalidDataException("Not an Excel workbook.");
                    }
                    using (BinaryReader reader = new BinaryReader(stream))
                    {
                        // Records up to the end of the workbook globals: a BOUNDSHEET (0x85) per sheet, EOF (0x0A).
                        for (ushort type = reader.ReadUInt16(); type != 0x0A; type = reader.ReadUInt16())
                        {
                            reader.ReadBytes(reader.ReadUInt16());
                            if (type == 0x85)
                            {
                                Worksheets.Add(new Worksheet(null));
                            }
                        }
                    }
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
