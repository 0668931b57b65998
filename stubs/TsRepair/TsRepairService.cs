// Stand-in for the native repair library (TsRepair): takes one JSON request {Method, ...} numbered as
// TsRepairMethod and answers in JSON. It repairs nothing but a lost signature: a general repair writes the damaged
// file as the repaired one, with the signature that its type's header must hold put back, an advanced repair copies
// the damaged file to the save path, a frame is a blank JPEG, an image convert decodes and encodes the image (a video
// convert copies the file), and information comes from the file itself (size, header, MP4 duration and video size,
// other durations and sizes through TagLib).
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SkiaSharp;
using StbImageWriteSharp;

namespace TsRepair
{
    public static class TsRepairService
    {
        private static readonly (int Offset, string Magic, string Type)[] Signatures =
        {
            (0, "\xFF\xD8\xFF", "jpg"), (0, "\x89PNG", "png"), (0, "GIF8", "gif"), (0, "BM", "bmp"), (0, "8BPS", "psd"),
            (0, "%PDF", "pdf"), (0, "PK\x03\x04", "zip"), (0, "\xD0\xCF\x11\xE0", "doc"), (0, "\x1A\x45\xDF\xA3", "mkv"),
            (8, "AVI ", "avi"), (8, "WAVE", "wav"), (4, "ftypqt", "mov"), (4, "ftyp", "mp4"), (0, "ID3", "mp3")
        };

        // Extensions whose files start with another type's signature
        private static readonly Dictionary<string, string> SignatureOf = new()
        {
            { "jpeg", "jpg" }, { "docx", "zip" }, { "xlsx", "zip" }, { "pptx", "zip" }, { "epub", "zip" }, { "xls", "doc" }, { "ppt", "doc" },
            { "m4v", "mp4" }, { "m4a", "mp4" }, { "3gp", "mp4" }
        };

        // Signatures that a whole file may lack: the ID3 tag, and the ftyp box that a movie may start without
        private static readonly string[] OptionalSignatures = { "mp3", "mp4", "mov" };

        private static readonly string[] VideoTypes = { "mp4", "mov", "avi", "mkv", "m4v", "3gp", "mts", "flv", "wmv", "mxf", "wav", "mp3" };

        private static readonly string[] PhotoTypes = { "jpg", "jpeg", "png", "gif", "bmp", "psd", "tif", "tiff", "webp", "heic", "arw", "cr2", "nef" };

        public static string Execute(string request)
        {
            var json = JObject.Parse(request);
            int method = (int)json["Method"];
            string path = (string)(json["DamagedPath"] ?? json["VideoPath"] ?? json["FilePath"] ?? json["SrcPath"]);
            object reply = method switch
            {
                0 => RepairGeneral(path, (string)json["OutFilePath"]),
                1 => RepairAdvanced(path, (string)json["OutFilePath"]),
                101 => FirstFrame(path, (string)json["PhotoPath"], (int)json["Scale"]),
                107 => VideoMeta(path),
                201 => !File.Exists(path) || !IsCompleteJpeg(File.ReadAllBytes(path)),
                501 or 502 => Convert(path, (string)json["DstPath"], (string)json["TargetFormat"], method),
                504 => new { err_code = File.Exists(path) ? 0 : -1, function = method, detectedType = DetectType(path) ?? string.Empty },
                505 => HealthReport(path, method),
                _ => new { err_code = -1, function = method, msg = "not supported" }
            };
            return JsonConvert.SerializeObject(reply);
        }

        /// <summary>
        /// Writes a blank JPEG of the given size.
        /// </summary>
        private static void WriteBlankJpeg(string path, int width, int height)
        {
            using var bitmap = new SKBitmap(Math.Max(1, width), Math.Max(1, height));
            bitmap.Erase(SKColors.Black);
            using var data = bitmap.Encode(SKEncodedImageFormat.Jpeg, 90);
            File.WriteAllBytes(path, data.ToArray());
        }

        private static List<string> RepairGeneral(string damagedPath, string outDirectory)
        {
            if (!File.Exists(damagedPath))
            {
                return new List<string>();
            }
            Directory.CreateDirectory(outDirectory);
            var output = Path.Combine(outDirectory, Path.GetFileNameWithoutExtension(damagedPath) + "_repaired" + Path.GetExtension(damagedPath));
            File.Copy(damagedPath, output, true);
            // The lost signature goes back in front of the data; a file without data stays as it is
            var signature = DetectType(damagedPath) == null ? HeaderSignature(damagedPath) : default;
            if (signature.Magic != null && !OptionalSignatures.Contains(signature.Type) && new FileInfo(output).Length > signature.Offset + signature.Magic.Length)
            {
                using var stream = File.OpenWrite(output);
                stream.Position = signature.Offset;
                stream.Write(Encoding.Latin1.GetBytes(signature.Magic));
            }
            return new List<string> { output };
        }

        /// <summary>
        /// The repair progress: 100 when the damaged file was written to the save path, else 0.
        /// </summary>
        private static int RepairAdvanced(string damagedPath, string savePath)
        {
            if (!File.Exists(damagedPath) || new FileInfo(damagedPath).Length == 0)
            {
                return 0;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(savePath));
            File.Copy(damagedPath, savePath, true);
            return 100;
        }

        /// <summary>
        /// A blank 16:9 frame whose longer side is the asked scale.
        /// </summary>
        private static int FirstFrame(string videoPath, string photoPath, int scale)
        {
            if (!File.Exists(videoPath) || scale <= 0)
            {
                return -1;
            }
            WriteBlankJpeg(photoPath, scale, scale * 9 / 16);
            return 0;
        }

        /// <summary>
        /// Size and duration of a file, or of every file in a folder (videoDetails).
        /// </summary>
        private static JObject VideoMeta(string path)
        {
            var files = Directory.Exists(path) ? Directory.GetFiles(path) : File.Exists(path) ? new[] { path } : Array.Empty<string>();
            var details = new JObject(files.Select(file =>
            {
                var (duration, width, height) = Mp4Header(file);
                var read = duration > 0 && width > 0 ? default : TagLibProperties(file);
                return new JProperty(file, JObject.FromObject(new { err_code = 0, function = 107, file_size = new FileInfo(file).Length, duration = duration > 0 ? duration : read.DurationMs, width = width > 0 ? width : read.Width, height = width > 0 ? height : read.Height }));
            }));
            var result = files.Length == 1 && !Directory.Exists(path) ? (JObject)details[path].DeepClone() : new JObject { ["err_code"] = files.Length > 0 ? 0 : -1, ["function"] = 107 };
            result["videoDetails"] = details;
            return result;
        }

        private static object Convert(string source, string destination, string format, int method)
        {
            if (!File.Exists(source))
            {
                return new { err_code = -1, function = method, msg = "source not found" };
            }
            var output = string.IsNullOrEmpty(format) ? destination : Path.ChangeExtension(destination, format);
            Directory.CreateDirectory(Path.GetDirectoryName(output));
            if (method == 502)
            {
                ConvertImage(source, output);
            }
            else
            {
                File.Copy(source, output, true);
            }
            return new { err_code = 0, function = method, outputPath = output, durationMs = Mp4Header(output).DurationMs };
        }

        /// <summary>
        /// The image in the format of the output's extension; BMP through StbImageWriteSharp, as Skia encodes none.
        /// </summary>
        private static void ConvertImage(string source, string output)
        {
            using var decoded = SKBitmap.Decode(source);
            using var bitmap = decoded.Copy(SKColorType.Rgba8888);
            using var stream = File.Create(output);
            switch (Path.GetExtension(output).ToLowerInvariant())
            {
                case ".bmp":
                    new ImageWriter().WriteBmp(bitmap.Bytes, bitmap.Width, bitmap.Height, ColorComponents.RedGreenBlueAlpha, stream);
                    break;
                case ".png":
                    bitmap.Encode(stream, SKEncodedImageFormat.Png, 100);
                    break;
                case ".webp":
                    bitmap.Encode(stream, SKEncodedImageFormat.Webp, 90);
                    break;
                default:
                    bitmap.Encode(stream, SKEncodedImageFormat.Jpeg, 90);
                    break;
            }
        }

        /// <summary>
        /// Issues found in the file itself: an unknown header, a JPEG without its end; damage 100 for an empty file.
        /// </summary>
        private static object HealthReport(string path, int method)
        {
            if (!File.Exists(path))
            {
                return new { err_code = -1, function = method };
            }
            var type = DetectType(path);
            var extension = type ?? Path.GetExtension(path).TrimStart('.').ToLowerInvariant();
            var issues = new List<object>();
            if (type == null && HeaderSignature(path).Magic != null)
            {
                issues.Add(new { Code = "file_header_corrupt" });
            }
            if (type == "jpg" && !IsCompleteJpeg(File.ReadAllBytes(path)))
            {
                issues.Add(new { Code = "image_data_incomplete" });
            }
            var fileType = VideoTypes.Contains(extension) ? "video" : PhotoTypes.Contains(extension) ? "photo" : "document";
            var damage = issues.Count == 0 ? 0 : new FileInfo(path).Length == 0 ? 100 : 50;
            return new { err_code = 0, function = method, healthReport = new { schemaVersion = 3, fileType, damagePercent = damage, issues } };
        }

        private static string DetectType(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            var header = new byte[16];
            using (var stream = File.OpenRead(path))
            {
                stream.ReadAtLeast(header, header.Length, false);
            }
            var text = Encoding.Latin1.GetString(header);
            return Signatures.FirstOrDefault(s => text.Substring(s.Offset).StartsWith(s.Magic, StringComparison.Ordinal)).Type;
        }

        /// <summary>
        /// The signature that the header of the file's type (by its extension) must hold; no Magic where there is none.
        /// </summary>
        private static (int Offset, string Magic, string Type) HeaderSignature(string path)
        {
            var extension = Path.GetExtension(path).TrimStart('.').ToLowerInvariant();
            return Signatures.FirstOrDefault(s => s.Type == SignatureOf.GetValueOrDefault(extension, extension));
        }

        private static bool IsCompleteJpeg(byte[] data)
        {
            return data.Length > 4 && data[0] == 0xFF && data[1] == 0xD8 && data[^2] == 0xFF && data[^1] == 0xD9;
        }

        /// <summary>
        /// Duration in milliseconds and picture size as TagLib reads them from the file; 0 for each it reads none of.
        /// </summary>
        private static (long DurationMs, int Width, int Height) TagLibProperties(string path)
        {
            try
            {
                using var file = TagLib.File.Create(path);
                return ((long)file.Properties.Duration.TotalMilliseconds, file.Properties.VideoWidth, file.Properties.VideoHeight);
            }
            catch (Exception)
            {
                // A format TagLib doesn't read, or a file it can't make out
                return default;
            }
        }

        /// <summary>
        /// Duration in milliseconds from an MP4/MOV movie header (moov/mvhd) and the size of its first picture track
        /// (moov/trak/tkhd), 0 for each that is not there.
        /// </summary>
        private static (long DurationMs, int Width, int Height) Mp4Header(string path)
        {
            using var stream = File.OpenRead(path);
            var reader = new BinaryReader(stream);
            long end = stream.Length, durationMs = 0;
            int width = 0, height = 0;
            while (stream.Position + 8 <= end)
            {
                long start = stream.Position;
                long size = BinaryPrimitives.ReadUInt32BigEndian(reader.ReadBytes(4));
                string type = Encoding.Latin1.GetString(reader.ReadBytes(4));
                if (type == "moov")
                {
                    end = start + size;
                    continue;
                }
                if (type == "trak")
                {
                    continue;
                }
                if (type == "mvhd")
                {
                    int version = reader.ReadByte();
                    reader.ReadBytes(version == 1 ? 19 : 11);
                    long timescale = BinaryPrimitives.ReadUInt32BigEndian(reader.ReadBytes(4));
                    long duration = version == 1 ? (long)BinaryPrimitives.ReadUInt64BigEndian(reader.ReadBytes(8)) : BinaryPrimitives.ReadUInt32BigEndian(reader.ReadBytes(4));
                    durationMs = timescale == 0 ? 0 : duration * 1000 / timescale;
                }
                if (type == "tkhd" && width == 0 && start + size <= stream.Length)
                {
                    // after the times, the layer, volume and matrix: width and height in 16.16 fixed point (0 for sound)
                    int version = reader.ReadByte();
                    reader.ReadBytes(3 + (version == 1 ? 32 : 20) + 52);
                    width = (int)(BinaryPrimitives.ReadUInt32BigEndian(reader.ReadBytes(4)) >> 16);
                    height = (int)(BinaryPrimitives.ReadUInt32BigEndian(reader.ReadBytes(4)) >> 16);
                }
                if (size < 8)
                {
                    break;
                }
                stream.Position = start + size;
            }
            return (durationMs, width, height);
        }
    }
}
