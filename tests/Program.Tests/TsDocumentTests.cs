using System;
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using NPOI.HSSF.UserModel;
using UglyToad.PdfPig.Writer;
using Windows4FendaToFileRepair.Helper;
using Xunit;

namespace Program.Tests
{
    // TsDocument (002) run from the aspose folder as 001's AsposeHelper runs it.
    public class TsDocumentTests : IDisposable
    {
        private readonly string _dir = Directory.CreateTempSubdirectory().FullName;

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void OpenCheck_AcceptsADocumentAndRefusesADamagedOne()
        {
            string docx = Path.Combine(_dir, "a.docx");
            using (WordprocessingDocument document = WordprocessingDocument.Create(docx, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                document.AddMainDocumentPart().Document = new Document(new Body(new Paragraph(new Run(new Text("Hello")))));
            }
            string damaged = Path.Combine(_dir, "damaged.docx");
            File.WriteAllText(damaged, "not a document");

            Assert.True(AsposeHelper.Instance.CanFileBeOpened(docx));
            Assert.False(AsposeHelper.Instance.CanFileBeOpened(damaged));
        }

        [Fact]
        public void PageCount_IsThePdfPages()
        {
            Assert.Equal(3, AsposeHelper.Instance.GetFileCount(MakePdf(3)));
        }

        [Fact]
        public void FirstPage_IsWrittenAsPngIntoTheOutFolder()
        {
            string outDir = Directory.CreateDirectory(Path.Combine(_dir, "out")).FullName;

            Assert.True(AsposeHelper.Instance.CanFileBeOpened(MakePdf(2), outDir));
            byte[] png = File.ReadAllBytes(Path.Combine(outDir, "a.pdf.png"));
            Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, png[..4]);
        }

        [Fact]
        public void TypeDetection_IgnoresCaseOfTheExtensionAndRefusesOtherTypes()
        {
            // A binary workbook (.xls) of two sheets.
            string xls = Path.Combine(_dir, "BOOK.XLS");
            using (HSSFWorkbook workbook = new HSSFWorkbook())
            using (FileStream file = File.Create(xls))
            {
                workbook.CreateSheet("a");
                workbook.CreateSheet("b");
                workbook.Write(file);
            }
            string text = Path.Combine(_dir, "a.txt");
            File.WriteAllText(text, "text");

            Assert.Equal(2, AsposeHelper.Instance.GetFileCount(xls));
            Assert.False(AsposeHelper.Instance.CanFileBeOpened(text));
        }

        private string MakePdf(int pages)
        {
            PdfDocumentBuilder builder = new PdfDocumentBuilder();
            for (int i = 0; i < pages; i++)
            {
                builder.AddPage(UglyToad.PdfPig.Content.PageSize.A4);
            }
            string path = Path.Combine(_dir, "a.pdf");
            File.WriteAllBytes(path, builder.Build());
            return path;
        }
    }
}
