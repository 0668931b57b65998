using System;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using TsRepair;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Worker mode of the program (`video|image write read`): serves the repair pipes of NamedPipeRepairVideo and
    /// NamedPipeRepairImage and hands each request to the repair library.
    /// </summary>
    public static class RepairWorker
    {
        public static bool Run(string[] args)
        {
            if (args.Length != 3 || args[0] != "video" && args[0] != "image")
            {
                return false;
            }
            if (Console.IsInputRedirected)
            {
                // The starting program holds our standard input: end with it.
                Task.Run(() =>
                {
                    Console.In.ReadToEnd();
                    Environment.Exit(0);
                });
            }
            Serve(args[1], args[2]);
            return true;
        }

        /// <summary>
        /// Answers one request line after another until an empty request.
        /// </summary>
        public static void Serve(string writePipeName, string readPipeName)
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
                using var writer = new StreamWriter(replyPipe);
                writer.WriteLine(Handle(request));
            }
        }

        private static string Handle(string request)
        {
            try
            {
                var message = JsonConvert.DeserializeObject<PipeMessage>(request);
                var a = message.Args;
                object model = message.Method switch
                {
                    "RepairGeneralVideo" => new RepairGeneralVideo { DamagedPath = a[0], LogPath = a[1], OutFilePath = a[2], TempPath = a[6] },
                    "RepairGeneralImage" => new RepairGeneralImage { Method = (int)TsRepairMethod.REPAIR_GENERAL, DamagedPath = a[0], LogPath = a[1], OutFilePath = a[2] },
                    // Advanced repairs name their files in message files: sample, save path, then the marks (damaged file last).
                    "RepairAdvancedVideo" or "RepairAdvancedImage" => new RepairAdvancedImage
                    {
                        Method = (int)TsRepairMethod.REPAIR_ADVANCED,
                        SamplePath = File.ReadAllText(a[0]),
                        OutFilePath = File.ReadAllText(a[1]),
                        DamagedPath = File.ReadAllLines(a[2]).Last()
                    },
                    "GetFirstFrame" => new FirstFrameMethod { Method = (int)TsRepairMethod.EXTRACT_FIRST_FRAME_SCALE, PhotoPath = a[0], Scale = int.Parse(a[1]), VideoPath = a[2] },
                    "GetVideoMetaInfo" => new ExtractVideoMetaMethod { VideoPath = a[0] },
                    "ConvertVideo" => new VideoConvertMethod { SrcPath = a[0], DstPath = a[2], TargetFormat = a[3] },
                    "ConvertImage" => new ImageConvertMethod { Method = (int)TsRepairMethod.TRANSCODE_IMAGE, SrcPath = a[0], DstPath = a[2], TargetFormat = a[3] },
                    "IsInCompleteJpg" => new IsInCompleteJpgMethod { Method = (int)TsRepairMethod.CHECK_JPEG, FilePath = a[0] },
                    "GetDetectFileTypeResult" => new DetectFileTypeMethod { Method = (int)TsRepairMethod.DETECT_FILE_TYPE, FilePath = a[0] },
                    "GetRepairHealthReport" => new GetRepairHealthReportMethod { Method = (int)TsRepairMethod.GET_REPAIR_HEALTH_REPORT, FilePath = a[0] },
                    _ => throw new NotSupportedException(message.Method)
                };
                return TsRepairService.Execute(JsonConvert.SerializeObject(model));
            }
            catch (Exception e)
            {
                LogHelper.LogInstance.WriteLog($"{request} failed: {e.Message}");
                return JsonConvert.SerializeObject(new { err_code = -1, msg = e.Message });
            }
        }
    }
}
