// Stand-in for Aspose.Words' Document, License and SaveFormat: a Word document read with
// DocumentFormat.OpenXml (.docx) or OpenMcdf (.doc).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Words.Saving;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using OpenMcdf;

namespace Aspose.Words
{
    public enum SaveFormat
    {
        Png
    }

    public class License
    {
        // No licence is accepted: the library runs unlicensed.
        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("The licence is refused.");
        }
    }

    public class Document
    {
        // Text lines of each page, split at page breaks; null for a .doc, which is not drawn.
        private readonly List<List<string>> _pages;

        // Page size in points (US Letter unless the document sets one).
        private readonly float _width = 612;

        private readonly float _height = 792;

        public Document(string fileName)
        {
            if (OleProperty.IsCompoundFile(fileName))
            {
                using (RootStorage root = RootStorage.OpenRead(fileName))
                {
                    if (!root.ContainsEntry("WordDocument"))
                    {
                        throw new InvalidDataException("Not a Word document.");
                    }
                    // PIDSI_PAGECOUNT; a document has at least one page.
                    PageCount = Math.Max(1, OleProperty.ReadInt(root, OleProperty.SummaryInformation, 14));
                }
                return;
            }

            using (WordprocessingDocument document = WordprocessingDocument.Open(fileName, false))
            {
                Body body = document.MainDocumentPart.Document.Body;
                _pages = new List<List<string>> { new List<string>() };
                foreach (Paragraph paragraph in body.Descendants<Paragraph>())
                {
                    StringBuilder line = new StringBuilder();
                    foreach (var element in paragraph.Descendants())
                    {
                        if (element is Text text)
                        {
                            line.Append(text.Text);
                        }
                        else if (element is Break pageBreak && pageBreak.Type?.Value == BreakValues.Page)
                        {
                            _pages[_pages.Count - 1].Add(line.ToString());
                            _pages.Add(new List<string>());
                            line.Clear();
                        }
                    }
                    _pages[_pages.Count - 1].Add(line.ToString());
                }

                PageSize size = body.Descendants<SectionProperties>().LastOrDefault()?.GetFirstChild<PageSize>();
                if (size?.Width != null && size.Height != null)
                {
                    // Twentieths of a point.
                    _width = size.Width.Value / 20f;
                    _height = size.Height.Value / 20f;
                }

                // The page count Word saved with the document, else the pages split at page breaks.
                int.TryParse(document.ExtendedFilePropertiesPart?.Properties?.Pages?.Text, out int savedPages);
                PageCount = savedPages > 0 ? savedPages : _pages.Count;
            }
        }

        public int PageCount { get; }

        public void Save(Stream stream, ImageSaveOptions saveOptions)
        {
            if (_pages == null)
            {
                throw new NotSupportedException("Pages of a .doc file are not drawn.");
            }
            TextPage.Save(_pages[saveOptions.PageIndex], _width, _height, saveOptions.Resolution / 72f, 72, stream);
        }
    }
}
