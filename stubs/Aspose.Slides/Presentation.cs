// Stand-in for Aspose.Slides' Presentation, slides and License: a presentation read with
// DocumentFormat.OpenXml (.pptx) or OpenMcdf (.ppt).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using OpenMcdf;
using Drawing = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;

namespace Aspose.Slides
{
    public class License
    {
        // No licence is accepted: the library runs unlicensed.
        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("The licence is refused.");
        }
    }

    public class Presentation : IDisposable
    {
        public Presentation(string fileName)
        {
            Slides = new SlideCollection();
            SlideSize = new SlideSize();
            if (OleProperty.IsCompoundFile(fileName))
            {
                using (RootStorage root = RootStorage.OpenRead(fileName))
                {
                    if (!root.ContainsEntry("PowerPoint Document"))
                    {
                        throw new InvalidDataException("Not a PowerPoint presentation.");
                    }
                    // PIDDSI_SLIDECOUNT
                    int count = OleProperty.ReadInt(root, OleProperty.DocumentSummaryInformation, 7);
                    for (int i = 0; i < count; i++)
                    {
                        Slides.Add(new Slide(null, SlideSize));
                    }
                }
                return;
            }

            using (PresentationDocument document = PresentationDocument.Open(fileName, false))
            {
                PresentationPart part = document.PresentationPart;
                P.SlideSize size = part.Presentation.SlideSize;
                // English Metric Units: 12700 to the point.
                SlideSize.Size = new SizeF(size.Cx.Value / 12700f, size.Cy.Value / 12700f);
                foreach (P.SlideId id in part.Presentation.SlideIdList?.Elements<P.SlideId>() ?? Enumerable.Empty<P.SlideId>())
                {
                    SlidePart slide = (SlidePart)part.GetPartById(id.RelationshipId);
                    List<string> lines = slide.Slide.Descendants<Drawing.Paragraph>().Select(paragraph => paragraph.InnerText).ToList();
                    Slides.Add(new Slide(lines, SlideSize));
                }
            }
        }

        public SlideCollection Slides { get; }

        public SlideSize SlideSize { get; }

        public void Dispose()
        {
        }
    }

    public class SlideSize
    {
        // In points; empty for a .ppt.
        public SizeF Size { get; internal set; }
    }

    public class SlideCollection : List<Slide>
    {
    }

    public class Slide
    {
        // Text lines of the slide; null for a .ppt slide, which is not drawn.
        private readonly List<string> _lines;

        private readonly SlideSize _slideSize;

        internal Slide(List<string> lines, SlideSize slideSize)
        {
            _lines = lines;
            _slideSize = slideSize;
        }

        public SlideImage GetThumbnail(Size imageSize)
        {
            if (_lines == null)
            {
                throw new NotSupportedException("Slides of a .ppt file are not drawn.");
            }
            MemoryStream png = new MemoryStream();
            TextPage.Save(_lines, _slideSize.Size.Width, _slideSize.Size.Height, imageSize.Width / _slideSize.Size.Width, 36, png);
            return new SlideImage(png);
        }
    }

    // The image of a slide, kept as PNG.
    public class SlideImage : IDisposable
    {
        private readonly MemoryStream _png;

        internal SlideImage(MemoryStream png)
        {
            _png = png;
        }

        // Only PNG is written.
        public void Save(Stream stream, ImageFormat format)
        {
            _png.WriteTo(stream);
        }

        public void Dispose()
        {
            _png.Dispose();
        }
    }
}
