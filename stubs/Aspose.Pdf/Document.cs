// Stand-in for Aspose.Pdf's Document, Page and License: a PDF opened with PdfPig.
using System;
using System.IO;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Rendering.Skia;

namespace Aspose.Pdf
{
    public class License
    {
        // No licence is accepted: the library runs unlicensed.
        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("The licence is refused.");
        }
    }

    public class Document : IDisposable
    {
        internal readonly PdfDocument Pdf;

        public Document(string fileName)
        {
            Pdf = PdfDocument.Open(fileName);
            Pdf.AddSkiaPageFactory();
            Pages = new PageCollection(this);
        }

        public PageCollection Pages { get; }

        public void Dispose()
        {
            Pdf.Dispose();
        }
    }

    public class PageCollection
    {
        private readonly Document _document;

        internal PageCollection(Document document)
        {
            _document = document;
        }

        public int Count => _document.Pdf.NumberOfPages;

        // Pages are numbered from 1.
        public Page this[int number] => new Page(_document, number);
    }

    public class Page
    {
        internal Page(Document document, int number)
        {
            Document = document;
            Number = number;
        }

        internal Document Document { get; }

        internal int Number { get; }
    }
}
