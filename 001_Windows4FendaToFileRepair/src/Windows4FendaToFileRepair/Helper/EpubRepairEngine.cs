// Stand-in for the epub repair engine of the export: it checks that the book opens as a package and writes it to the output.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Windows4FendaToFileRepair.Helper
{
    public enum EpubConvertFormat
    {
        Auto
    }

    public class EpubRepairRequest
    {
        public string InputPath { get; set; }

        public string OutputPath { get; set; }

        public EpubConvertFormat ConvertFormat { get; set; }
    }

    public class EpubRepairResult
    {
        public bool IsSuccess { get; set; }

        public List<string> Errors { get; } = new List<string>();
    }

    public class EpubRepairEngine
    {
        public EpubRepairResult Execute(EpubRepairRequest request)
        {
            var result = new EpubRepairResult();
            try
            {
                using (ZipFile.OpenRead(request.InputPath))
                {
                }
                File.Copy(request.InputPath, request.OutputPath, true);
                result.IsSuccess = true;
            }
            catch (Exception e) when (e is IOException || e is InvalidDataException || e is UnauthorizedAccessException)
            {
                result.Errors.Add(e.Message);
            }
            return result;
        }
    }
}
