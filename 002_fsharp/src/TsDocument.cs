/*
 * Turns Word, Excel, PowerPoint and PDF files into a one-page PNG preview and a page count using
 * the Aspose libraries. AsposeHelper maps the file extension to a document type in its
 * constructor, then applies the matching library license before any other call. SaveImage sends
 * the work to one per-type renderer and runs it through SaveWithTimeout, so a slow load returns an
 * empty string instead of blocking. IsOpenFile, IsOpenFileInPageCount and PageCount use the same
 * type switch to check whether a file opens and to count its pages, sheets or slides. All failures
 * are swallowed and reported as false, 0 or an empty string.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using Aspose.Pdf;
using Aspose.Pdf.Devices;
using Aspose.Slides;
using Aspose.Words;
using Aspose.Words.Saving;
using SaveFormat = Aspose.Words.SaveFormat;


namespace TsDocument;

/// <summary>
/// Title-cased extension names that CheckType compares against; only the Doc, Docx, Ppt, Pptx, Xls,
/// Xlsx and Pdf entries are read in this file.
/// </summary>
public static class ExtensionParameters
{
    public static readonly string Jpg = "Jpg";

    public static readonly string Jpeg = "Jpeg";

    public static readonly string Arw = "Arw";

    public static readonly string Crw = "Crw";

    public static readonly string Cr2 = "Cr2";

    public static readonly string Erf = "Erf";

    public static readonly string Nef = "Nef";

    public static readonly string Pef = "Pef";

    public static readonly string Orf = "Orf";

    public static readonly string Raw = "Raw";

    public static readonly string Raf = "Raf";

    public static readonly string Srw = "Srw";

    public static readonly string Svg = "Svg";

    public static readonly string Tiff = "Tiff";

    public static readonly string Tif = "Tif";

    public static readonly string Gif = "Gif";

    public static readonly string Png = "Png";

    public static readonly string Gpr = "Gpr";

    public static readonly string Nrf = "Nrf";

    public static readonly string Sr2 = "Sr2";

    public static readonly string Nrw = "Nrw";

    public static readonly string Cr3 = "Cr3";

    public static readonly string Dng = "Dng";

    public static readonly string Heic = "Heic";

    public static readonly string Webp = "Webp";

    public static readonly string Jfif = "Jfif";

    public static readonly string Ico = "Ico";

    public static readonly string Bmp = "Bmp";

    public static readonly string Emf = "Emf";

    public static readonly string Exif = "Exif";

    public static readonly string Mos = "Mos";

    public static readonly string Kdc = "Kdc";

    public static readonly string Dcr = "Dcr";

    public static readonly string Tga = "Tga";

    public static readonly string Jxl = "Jxl";

    public static readonly string Avif = "Avif";

    public static readonly string Mp4 = "Mp4";

    public static readonly string Mov = "Mov";

    public static readonly string M4v = "M4v";

    public static readonly string Video3g2 = "3g2";

    public static readonly string Video3gp = "3gp";

    public static readonly string Wmv = "Wmv";

    public static readonly string Avi = "Avi";

    public static readonly string Mkv = "Mkv";

    public static readonly string Mpeg = "Mpeg";

    public static readonly string Mxf = "Mxf";

    public static readonly string Rmvb = "Rmvb";

    public static readonly string Mts = "Mts";

    public static readonly string Flv = "Flv";

    public static readonly string Ts = "Ts";

    public static readonly string M2ts = "M2ts";

    public static readonly string Rm = "Rm";

    public static readonly string Insv = "Insv";

    public static readonly string Rsv = "Rsv";

    public static readonly string Klv = "Klv";

    public static readonly string Mpg = "Mpg";

    public static readonly string Aep = "Aep";

    public static readonly string Swf = "Swf";

    public static readonly string Dat = "Dat";

    public static readonly string Webm = "Webm";

    public static readonly string Aac = "Aac";

    public static readonly string Mp3 = "Mp3";

    public static readonly string M4a = "M4a";

    public static readonly string Wav = "Wav";

    public static readonly string Flac = "Flac";

    public static readonly string Ape = "Ape";

    public static readonly string Ogg = "Ogg";

    public static readonly string Wma = "Wma";

    public static readonly string Oga = "Oga";

    public static readonly string Docx = "Docx";

    public static readonly string Pptx = "Pptx";

    public static readonly string Xlsx = "Xlsx";

    public static readonly string Doc = "Doc";

    public static readonly string Ppt = "Ppt";

    public static readonly string Xls = "Xls";

    public static readonly string Epub = "Epub";

    public static readonly string Pdf = "Pdf";

    public static readonly string Ai = "Ai";

    public static readonly string Psd = "Psd";

    public static readonly string Psb = "Psb";

    public static readonly string Docm = "Docm";

    public static readonly string Pptm = "Pptm";

    public static readonly string Xlsm = "Xlsm";

    public static readonly string Dotm = "Dotm";

    public static readonly string Potm = "Potm";

    public static readonly string Xltm = "Xltm";

    public static readonly string Key = "Key";

    public static readonly string Numbers = "Numbers";

    public static readonly string Csv = "Csv";

    public static readonly string Papes = "Papes";

    public static readonly string Rtf = "Rtf";

    public static readonly string Txt = "Txt";

    public static readonly string Vcf = "Vcf";

    public static readonly string Mobi = "Mobi";

    public static readonly string Azw3 = "Azw3";

    public static readonly string Zip = "Zip";

    public static readonly string Hwp = "Hwp";

    public static readonly string Hwpx = "Hwpx";

    public static readonly string ANY = "Any";

    public static readonly string AppleQT = "Qt";

    public static readonly string Asf = "Asf";

    public static readonly string Flash = "Flash";

    public static readonly string HTML5 = "Html5";

    public static readonly string Insp = "Insp";

    public static readonly string MOD = "Mod";

    public static readonly string Mjpeg = "Mjpeg";

    public static readonly string Mjpg = "Mjpg";

    public static readonly string Ogv = "Ogv";

    public static readonly string Ragged = "Ragged";

    public static readonly string Rar = "Rar";

    public static readonly string Rv = "Rv";

    public static readonly string TOD = "Tod";

    public static readonly string Vob = "Vob";

    public static readonly string Win7z = "7z";

    public static readonly string YouTube = "YouTube";
}
/// <summary>
/// Each instance is bound to one file; its document type is fixed in the constructor from
/// FilePath's extension.
/// </summary>
public class AsposeHelper
{
    /// <summary>
    /// Set only by CheckType; if no extension matches it keeps the enum's default value, and every
    /// switch then falls to its default branch (false, 0 or an empty string).
    /// </summary>
    private DocumentType Type { get; set; }

    public string FilePath { get; set; }
    public string ImagePath { get; set; }

    /// <summary>
    /// Base64 text that Init decodes into a stream for whichever Aspose license class matches Type.
    /// </summary>
    private static string Key
    {
        get
        {
            return "ASPOSE_LICENSE_BASE64_PLACEHOLDER";
        }
    }
    /// <summary>
    /// With this constructor ImagePath stays null, so Path.Combine in the Save* methods throws
    /// before their try blocks; SaveWithTimeout catches that and returns an empty string, and only
    /// the counting methods give real results.
    /// </summary>
    public AsposeHelper(string filePath)
    {
        FilePath = filePath;
        // CheckType must run before Init, because Init picks the license to apply by switching on
        // Type.
        CheckType();
        Init();
    }

    public AsposeHelper(string filePath, string imagePath)
    {
        FilePath = filePath;
        ImagePath = imagePath;
        CheckType();
        Init();
    }

    /// <summary>
    /// The extension is lower-cased and then title-cased so that "Report.PDF" and "report.pdf" both
    /// give "Pdf"; the four checks are independent ifs, but at most one can match a given
    /// extension.
    /// </summary>
    private void CheckType()
    {
        // ".DOCX" -> "Docx", as ExtensionParameters spell them
        string extension = System.Globalization.CultureInfo.InvariantCulture.TextInfo.ToTitleCase(new FileInfo(FilePath).Extension.TrimStart('.').ToLower());

        if (extension == ExtensionParameters.Doc || extension == ExtensionParameters.Docx)
        {
            Type = DocumentType.DT_WORD;
        }
        if (extension == ExtensionParameters.Pptx || extension == ExtensionParameters.Ppt)
        {
            Type = DocumentType.Ppt;
        }
        if (extension == ExtensionParameters.Xlsx || extension == ExtensionParameters.Xls)
        {
            Type = DocumentType.DT_EXCEL;
        }
        if (extension == ExtensionParameters.Pdf)
        {
            Type = DocumentType.DT_PDF;
        }
    }

    /// <summary>
    /// Licenses only the one library that handles this file's type; any failure in decoding or
    /// applying the license is ignored and construction still completes.
    /// </summary>
    private void Init()
    {
        try
        {
            switch (Type)
            {
                case DocumentType.DT_WORD:
                    new Aspose.Words.License().SetLicense(new MemoryStream(Convert.FromBase64String(Key)));
                    break;
                case DocumentType.DT_EXCEL:
                    new Aspose.Cells.License().SetLicense(new MemoryStream(Convert.FromBase64String(Key)));
                    break;
                case DocumentType.Ppt:
                    new Aspose.Slides.License().SetLicense(new MemoryStream(Convert.FromBase64String(Key)));
                    break;
                case DocumentType.DT_PDF:
                    new Aspose.Pdf.License().SetLicense(new MemoryStream(Convert.FromBase64String(Key)));
                    break;
            }
        }
        catch (Exception) { }
    }


    /// <summary>
    /// Treats the file as openable if a non-empty preview can be rendered; the file name is used as
    /// the batch id, so "a.docx" produces ImagePath/a.docx.png, and a successful preview is left on
    /// disk.
    /// </summary>
    public bool IsOpenFile()
    {
        try
        {
            var path = SaveImage(Path.GetFileName(FilePath));
            // A zero-length PNG means the renderer created the stream but wrote nothing, so it is
            // removed and counted as a failure.
            if (File.Exists(path) && new FileInfo(path).Length == 0)
            {
                File.Delete(path);
                return false;
            }

            return File.Exists(path) && new FileInfo(path).Length > 0;
        }
        catch (Exception) { }

        return false;
    }

    //页数统计超时
    public bool IsOpenFileInPageCount()
    {
        // Type and FilePath are copied into locals so the background task uses the values from
        // call time even if the public FilePath setter is called while it runs.
        DocumentType type = Type;
        string filePath = FilePath;
        // The source cancels itself after 10 seconds; the task body never checks the token, so
        // cancelling only prevents a start that has not yet happened and does not stop a load
        // already in progress.
        CancellationTokenSource cancellationToken = new CancellationTokenSource(10000);
        try
        {
            Task<bool> task = Task.Run(() =>
            {
                switch (type)
                {
                    case DocumentType.DT_WORD:
                        Aspose.Words.Document doc = new Aspose.Words.Document(filePath);
                        return doc.PageCount > 0;
                    case DocumentType.DT_EXCEL:
                        using (Aspose.Cells.Workbook workbook = new Aspose.Cells.Workbook(filePath))
                        {
                            return workbook.Worksheets.Count > 0;
                        }
                    case DocumentType.Ppt:
                        using (Presentation pres = new Presentation(filePath))
                        {
                            return pres.Slides.Count > 0;
                        }
                    case DocumentType.DT_PDF:
                        using (Aspose.Pdf.Document pdfDocument = new Aspose.Pdf.Document(filePath))
                        {
                            return pdfDocument.Pages.Count > 0;
                        }
                    default:
                        return false;
                }
            }, cancellationToken.Token);

            // Waits at most 10 seconds; a document that loads but has zero pages, sheets or slides
            // also yields false.
            if (task.Wait(10000))
            {
                return task.Result;
            }

            // On timeout false is returned while the load may still be running in the background.
            cancellationToken.Cancel();
            return false;
        }
        catch (OperationCanceledException)
        {
            return false;
        }
        catch (Exception)
        {
            return false;
        }
    }


    /// <summary>
    /// Returns the unit count for the type (Word pages, Excel worksheets, PowerPoint slides, PDF
    /// pages), or 0 on an unknown type, timeout or any error; timeOut is in milliseconds and is
    /// used both for the token and for the wait, so PageCount(5000) gives up after about 5 seconds.
    /// </summary>
    public int PageCount(int timeOut)
    {
        DocumentType type = Type;
        string filePath = FilePath;
        CancellationTokenSource cancellationToken = new CancellationTokenSource(timeOut);

        try
        {
            Task<int> task = Task.Run(() =>
            {
                switch (type)
                {
                    case DocumentType.DT_WORD:
                        Aspose.Words.Document doc = new Aspose.Words.Document(filePath);
                        return doc.PageCount;
                    case DocumentType.DT_EXCEL:
                        using (Aspose.Cells.Workbook workbook = new Aspose.Cells.Workbook(filePath))
                        {
                            return workbook.Worksheets.Count;
                        }
                    case DocumentType.Ppt:
                        using (Presentation pres = new Presentation(filePath))
                        {
                            return pres.Slides.Count;
                        }
                    case DocumentType.DT_PDF:
                        using (Aspose.Pdf.Document pdfDocument = new Aspose.Pdf.Document(filePath))
                        {
                            return pdfDocument.Pages.Count;
                        }
                    default:
                        return 0;
                }
            }, cancellationToken.Token);

            // A task that faults surfaces here as an AggregateException, which the general catch
            // below turns into 0.
            if (task.Wait(timeOut))
            {
                return task.Result;
            }
            else
            {
                cancellationToken.Cancel();
                return 0;
            }
        }
        catch (OperationCanceledException)
        {
            return 0;
        }
        catch (Exception)
        {
            return 0;
        }
    }

    /// <summary>
    /// Chooses the renderer for Type and runs it under SaveWithTimeout; the result is the path of
    /// the written PNG or an empty string, and bathId becomes the file name, so "42" gives
    /// ImagePath/42.png.
    /// </summary>
    public string SaveImage(string bathId)
    {
        try
        {
            // This token only cancels a save that has not started within 10 seconds; the actual
            // wait limit is the fixed 10000 ms in SaveWithTimeout.
            CancellationTokenSource cancellationToken = new CancellationTokenSource(10000);
            switch (Type)
            {
                case DocumentType.DT_WORD:
                    return SaveWithTimeout(() => SaveDocImage(bathId), cancellationToken.Token);
                case DocumentType.DT_EXCEL:
                    return SaveWithTimeout(() => SaveExcelImage(bathId), cancellationToken.Token);
                case DocumentType.Ppt:
                    return SaveWithTimeout(() => SavePptImage(bathId), cancellationToken.Token);
                case DocumentType.DT_PDF:
                    return SaveWithTimeout(() => SavePdfImage(bathId), cancellationToken.Token);
                default:
                    return string.Empty;
            }
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Runs saveAction on a separate task and waits up to 10 seconds; on timeout it returns an
    /// empty string but the task keeps running and may still write the PNG afterwards.
    /// </summary>
    private string SaveWithTimeout(Func<string> saveAction, CancellationToken token)
    {
        try
        {
            var task = Task.Factory.StartNew(() =>
            {
                // Stops before any rendering if the 10-second token has already fired by the time
                // the task is scheduled.
                token.ThrowIfCancellationRequested();
                return saveAction();
            }, token);

            // 等待任务完成或超时
            if (task.Wait(10000))
            {
                // A null result from saveAction is normalised to an empty string, so callers see
                // only a path or an empty string.
                return task.Result ?? string.Empty;
            }
            else
            {
                return string.Empty;
            }
        }
        catch (OperationCanceledException)
        {
            return string.Empty;
        }
        catch (AggregateException ae)
        {
            // Marks every inner exception as handled so nothing is rethrown; a faulted save simply
            // reads as no image.
            ae.Handle(ex => true);
            return string.Empty;
        }
    }

    /// <summary>
    /// Renders only the first page (PageIndex 0) at 100 dpi into ImagePath/{bathId}.png.
    /// </summary>
    private string SaveDocImage(string bathId)
    {
        string filePath = Path.Combine(ImagePath, $"{bathId}.png");
        try
        {
            Aspose.Words.Document doc = new Aspose.Words.Document(FilePath);
            ImageSaveOptions op = new ImageSaveOptions(SaveFormat.Png)
            {
                PrettyFormat = true,
                PageIndex = 0,
                Resolution = 100
            };

            // FileMode.Create overwrites an existing preview of the same name, so repeated calls
            // with one batch id keep only the latest image.
            using (FileStream fileStream = new FileStream(filePath, FileMode.Create))
            {
                doc.Save(fileStream, op);
            }

            return filePath;
        }
        catch (Exception)
        {
            // Removes a partly written PNG so a failed render does not leave a file that
            // IsOpenFile could count as a success.
            TryDeleteFile(filePath);
            return string.Empty;
        }
    }

    /// <summary>
    /// Renders the first page of the first worksheet to ImagePath/{bathId}.png at 100 dpi;
    /// AllColumnsInOnePagePerSheet fits the sheet's full width onto that page.
    /// </summary>
    private string SaveExcelImage(string bathId)
    {
        //创建存储图片的路径
        string filePath = Path.Combine(ImagePath, $"{bathId}.png");

        try
        {
            using (Aspose.Cells.Workbook wk = new Aspose.Cells.Workbook(FilePath))
            {
                ImageOrPrintOptions options = new ImageOrPrintOptions
                {
                    HorizontalResolution = 100,
                    VerticalResolution = 100,
                    ImageType = Aspose.Cells.Drawing.ImageType.Png,
                    AllColumnsInOnePagePerSheet = true
                };

                // Worksheets[0] throws if the workbook has no sheets; the catch below then deletes
                // any file and returns an empty string.
                Aspose.Cells.Worksheet sheet = wk.Worksheets[0];
                // Zero top and bottom margins change only the in-memory workbook, which is never
                // saved back to FilePath.
                sheet.PageSetup.BottomMargin = 0.0;
                sheet.PageSetup.TopMargin = 0.0;

                SheetRender render = new SheetRender(sheet, options);
                //存储为图片
                using (FileStream outputStream = new FileStream(filePath, FileMode.Create))
                {
                    // Page index 0 is the first rendered page of the sheet; any later pages are
                    // not written.
                    render.ToImage(0, outputStream);
                }
            }

            return filePath;
        }
        catch (Exception)
        {
            TryDeleteFile(filePath);
            return string.Empty;
        }
    }

    /// <summary>
    /// Renders the first slide at the presentation's slide size, truncated to int, to
    /// ImagePath/{bathId}.png; a 720×540 slide size gives a 720×540 pixel thumbnail.
    /// </summary>
    private string SavePptImage(string bathId)
    {
        string filePath = Path.Combine(ImagePath, $"{bathId}.png");
        try
        {
            using (Presentation presentation = new Presentation(FilePath))
            {
                // 获取演示文稿的大小  
                int width = (int)presentation.SlideSize.Size.Width;
                int height = (int)presentation.SlideSize.Size.Height;

                // 获取第一张幻灯片的缩略图  
                using (var img = presentation.Slides[0].GetThumbnail(new System.Drawing.Size(width, height)))
                {
                    // 保存为PNG格式  
                    using (FileStream outputStream = new FileStream(filePath, FileMode.Create))
                    {
                        img.Save(outputStream, System.Drawing.Imaging.ImageFormat.Png);
                    }
                }
            }

            return filePath;
        }
        catch (Exception)
        {
            TryDeleteFile(filePath);
            return string.Empty;
        }
    }

    /// <summary>
    /// Renders the first PDF page at 128 dpi to ImagePath/{bathId}.png.
    /// </summary>
    private string SavePdfImage(string bathId)
    {
        string filePath = Path.Combine(ImagePath, $"{bathId}.png");
        try
        {
            using (Aspose.Pdf.Document pdfDocument = new Aspose.Pdf.Document(FilePath))
            {
                PngDevice pngDevice = new PngDevice(new Resolution(128, 128));
                using (FileStream imageStream = new FileStream(filePath, FileMode.Create))
                {
                    // Aspose.Pdf page collections are 1-based, so Pages[1] is the first page; a
                    // document with no pages throws and ends in the catch.
                    pngDevice.Process(pdfDocument.Pages[1], imageStream);
                }
            }

            return filePath;
        }
        catch (Exception)
        {
            TryDeleteFile(filePath);
            return string.Empty;
        }
    }

    /// <summary>
    /// Best-effort cleanup: a missing file is skipped, and any error while deleting is ignored so
    /// it cannot hide the original failure.
    /// </summary>
    private void TryDeleteFile(string path)
    {
        try
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
        catch (Exception)
        {
            return;
        }
    }
}
