// Stand-in for the product's engine programs Windows4FendaToFileRepairCore.exe (enhance pipe) and
// Windows4FendaToDoc.exe ("PipeDoc": document, zip, PSD/PSB repair). Each pipe pair carries one request line and
// one reply line at a time; an empty request stops the program. Repairs go to the repair library stand-in
// (TsRepair); images are resized with SkiaSharp.
using System;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SkiaSharp;
using TsRepair;

namespace Windows4FendaToFileRepairCore
{
    internal static class Program
    {
        private static int _scale = 1;

        private static void Main(string[] args)
        {
            if (Console.IsInputRedirected)
            {
                // The starting program holds our standard input: end with it.
                Task.Run(() =>
                {
                    Console.In.ReadToEnd();
                    Environment.Exit(0);
                });
            }
            var pipes = args.FirstOrDefault() switch
            {
                "PipeDoc" => ("DocWritePipeMessage", "DocReadPipeMessage", (Func<string, object>)Document),
                _ => ("NamedPipeEnhanceWrite", "NamedPipeEnhanceRead", Enhance)
            };
            Serve(pipes.Item1, pipes.Item2, pipes.Item3);
        }

        private static void Serve(string writePipeName, string readPipeName, Func<string, object> handle)
        {
            while (true)
            {
                string request;
                using (var pipe = new NamedPipeServerStream(writePipeName, PipeDirection.In))
                {
                    pipe.WaitForConnection();
                    request = new StreamReader(pipe).ReadLine();
                }
                if (string.IsNullOrEmpty(request))
                {
                    return;
                }
                using var replyPipe = new NamedPipeServerStream(readPipeName, PipeDirection.Out);
                replyPipe.WaitForConnection();
                object reply;
                try
                {
                    reply = handle(request);
                }
                catch (Exception e)
                {
                    reply = new { err_code = -1, msg = e.Message };
                }
                using var writer = new StreamWriter(replyPipe);
                writer.WriteLine(reply as string ?? JsonConvert.SerializeObject(reply));
            }
        }

        /// <summary>
        /// A request of the program's pipe clients: the operation and its arguments.
        /// </summary>
        private static (string Method, string[] Args) Parse(string request)
        {
            var message = JObject.Parse(request);
            return ((string)message["Method"], message["Args"].ToObject<string[]>());
        }

        private static string Execute(object request)
        {
            return TsRepairService.Execute(JsonConvert.SerializeObject(request));
        }

        private static object Document(string request)
        {
            var (method, a) = Parse(request);
            return method switch
            {
                "RepairGeneralDoc" => Execute(new { Method = 0, DamagedPath = a[0], LogPath = a[1], OutFilePath = a[2] }),
                "RepairAdvancedDoc" or "RepairAdvancedZip" => Execute(new { Method = 1, SamplePath = a[0], DamagedPath = a[1], OutFilePath = a[2] }),
                "AdvancedRepairPsd" or "AdvancedRepairPsb" => Execute(new { Method = 1, SamplePath = a[0], DamagedPath = a[1], OutFilePath = Path.Combine(a[2], Path.GetFileName(a[1])) }),
                "GetRepairHealthReport" => Execute(new { Method = 505, FilePath = a[0] }),
                "GetDetectFileTypeResult" => Execute(new { Method = 504, FilePath = a[0] }),
                _ => throw new NotSupportedException(method)
            };
        }

        /// <summary>
        /// Enhance and colorize: a start message sets the scale; a file message writes its input resized to the
        /// asked output size, or by the scale, with a mark when it asks for the watermark; a video is written unchanged.
        /// </summary>
        private static object Enhance(string request)
        {
            var json = JObject.Parse(request);
            _scale = Math.Max(1, (int?)Find(json, "Scale") ?? _scale);
            string input = (string)Find(json, "Inpath", "inputPath"), output = (string)Find(json, "Outpath", "outputPath");
            if (input != null && output != null && !File.Exists(input))
                throw new FileNotFoundException(input);
            if (input != null && output != null && ((string)Find(json, "Type"))?.Contains("Video") == true)
            {
                // A video comes back unchanged.
                Directory.CreateDirectory(Path.GetDirectoryName(output));
                File.Copy(input, output, true);
            }
            else if (input != null && output != null)
            {
                using var bitmap = SKBitmap.Decode(input) ?? throw new InvalidDataException(input);
                int width = (int?)Find(json, "Width") ?? 0, height = (int?)Find(json, "Height") ?? 0;
                var info = width > 0 && height > 0 ? new SKImageInfo(width, height) : new SKImageInfo(bitmap.Width * _scale, bitmap.Height * _scale);
                using var enhanced = bitmap.Resize(info, SKSamplingOptions.Default);
                if ((bool?)Find(json, "Watermark") == true)
                {
                    // The unpaid result: a plain light mark over its lower right quarter.
                    using var canvas = new SKCanvas(enhanced);
                    using var paint = new SKPaint { Color = new SKColor(255, 255, 255, 160) };
                    canvas.DrawRect(enhanced.Width / 2f, enhanced.Height / 2f, enhanced.Width / 2f, enhanced.Height / 2f, paint);
                }
                var format = Path.GetExtension(output).ToLowerInvariant() switch
                {
                    ".png" => SKEncodedImageFormat.Png,
                    ".webp" => SKEncodedImageFormat.Webp,
                    _ => SKEncodedImageFormat.Jpeg
                };
                Directory.CreateDirectory(Path.GetDirectoryName(output));
                using var data = enhanced.Encode(format, 95);
                File.WriteAllBytes(output, data.ToArray());
            }
            return new { sid = (int?)Find(json, "Sid") ?? 0, type = (string)Find(json, "Type"), error = false, errorCode = 0, data = output };
        }

        private static JToken Find(JObject json, params string[] names)
        {
            return json.Descendants().OfType<JProperty>().FirstOrDefault(p => names.Contains(p.Name, StringComparer.OrdinalIgnoreCase))?.Value;
        }
    }
}
