// Part of the Aspose stand-ins (Words, Cells, Slides): draws the text of a document page
// on a white page and writes it as PNG, a text-level preview of that page.
using System;
using System.Collections.Generic;
using System.IO;
using SkiaSharp;

namespace Aspose
{
    internal static class TextPage
    {
        // Sizes are in points (1/72 inch); scale turns points into pixels.
        public static void Save(IEnumerable<string> lines, float width, float height, float scale, float margin, Stream output)
        {
            using (SKBitmap bitmap = new SKBitmap(Math.Max(1, (int)(width * scale)), Math.Max(1, (int)(height * scale))))
            using (SKCanvas canvas = new SKCanvas(bitmap))
            using (SKFont font = new SKFont(SKTypeface.Default, 11 * scale))
            using (SKPaint paint = new SKPaint { Color = SKColors.Black, IsAntialias = true })
            {
                canvas.Clear(SKColors.White);
                float left = margin * scale;
                float y = margin * scale;
                foreach (string line in Wrap(lines, font, bitmap.Width - 2 * left))
                {
                    y += font.Spacing;
                    if (y > bitmap.Height - margin * scale)
                    {
                        break;
                    }
                    canvas.DrawText(line, left, y, font, paint);
                }
                bitmap.Encode(output, SKEncodedImageFormat.Png, 100);
            }
        }

        private static IEnumerable<string> Wrap(IEnumerable<string> lines, SKFont font, float maxWidth)
        {
            foreach (string line in lines)
            {
                string rest = line;
                do
                {
                    int count = rest.Length == 0 ? 0 : Math.Max(1, font.BreakText(rest, maxWidth));
                    yield return rest.Substring(0, count);
                    rest = rest.Substring(count);
                }
                while (rest.Length > 0);
            }
        }
    }
}
