using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Puts a PDF on the cloud store and tells its object key, size and address.
    /// </summary>
    public class PdfFileConversionManager
    {
        private static readonly PdfFileConversionManager _instance = new PdfFileConversionManager();

        public static PdfFileConversionManager Instance => _instance;

        private readonly Dictionary<string, string> _writeResult = new Dictionary<string, string>();

        /// <summary>
        /// The PDF being converted
        /// </summary>
        public FileRepair pdfModel { get; set; }

        /// <summary>
        /// The fields of the conversion's result file, and where that file is written
        /// </summary>
        public Dictionary<string, string> GetWriteResult()
        {
            return _writeResult;
        }

        public string GetTaskWritePath()
        {
            return Path.Combine(Path.GetTempPath(), ConstStatus.AppName, "resultFile.json");
        }

        public Dictionary<string, string> GetPostUrlResult(string path, out string resultPath)
        {
            var objkey = Guid.NewGuid().ToString("N") + Path.GetExtension(path);
            resultPath = API.HOST_AI.TrimEnd('/') + API.OSS_UPLOAD + objkey;
            using (var client = new HttpClient())
            using (var file = File.OpenRead(path))
            using (var request = new HttpRequestMessage(HttpMethod.Put, resultPath) { Content = new StreamContent(file) })
            {
                client.Send(request).EnsureSuccessStatusCode();
            }
            return new Dictionary<string, string>
            {
                { "size", new FileInfo(path).Length.ToString() },
                { "objkey", objkey },
                { "host", resultPath }
            };
        }
    }
}
