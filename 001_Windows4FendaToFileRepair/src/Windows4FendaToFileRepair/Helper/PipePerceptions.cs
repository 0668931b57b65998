/*
 * Plain data holders with public get/set properties and no logic of their own. PipeReturnResult<T>
 * pairs a command, an integer code and a message with a payload of any type T. PipeVideoMetaResult
 * nests a PipeVideoInfo and can hold further PipeVideoMetaResult entries keyed by path, in a
 * dictionary that starts empty rather than null.
 */
using System.Collections.Generic;

namespace Windows4FendaToFileRepair.Helper
{
    public class PipeReturnResult<T>
    {
        /// <summary>
        /// Being sbyte, Cmd only holds values from -128 to 127.
        /// </summary>
        public sbyte Cmd { get; set; }
        public int Code { get; set; }
        public string Msg { get; set; }
        public T Data { get; set; }
    }

    public class PipeVideoMetaResult
    {
        public int err_code { get; set; }
        public int function { get; set; }
        public PipeVideoInfo vedio_info { get; set; }
        public long file_size { get; set; }
        public long duration { get; set; }
        public int width { get; set; }
        public int height { get; set; }
        public long bitrate { get; set; }
        /// <summary>
        /// The average frame rate is stored as a numerator and denominator pair, e.g. 30000 over
        /// 1001 gives about 29.97; a zero denominator leaves the rate undefined.
        /// </summary>
        public long avg_frame_rate_num { get; set; }
        public long avg_frame_rate_den { get; set; }
        /// <summary>
        /// Each video file of a folder, by path
        /// </summary>
        public Dictionary<string, PipeVideoMetaResult> videoDetails { get; set; } = new Dictionary<string, PipeVideoMetaResult>();
    }

    public class PipeVideoInfo
    {
        public int height { get; set; }
        public string make { get; set; }
        public string model { get; set; }
        public string name { get; set; }
        public double video_avg_bitrate { get; set; }
        public string video_codec { get; set; }
        /// <summary>
        /// Unlike the long fraction pair in PipeVideoMetaResult, the frame rate here is already a
        /// single double.
        /// </summary>
        public double video_frame_rate { get; set; }
        public int width { get; set; }
    }

    public class PipeVideoRepairResult
    {
        public int err_code { get; set; }
        public int function { get; set; }
        public RepairInfo repairInfo { get; set; }
    }

    public class RepairInfo
    {
        public string matchResult { get; set; }
        public string matchType { get; set; }
        public string name { get; set; }
        public int ownVideoParam { get; set; }
        public string repairResult { get; set; }
        public string repairScheme { get; set; }
        public string videoContent { get; set; }
    }

    public class PipePictureMetaResult
    {
        public int err_code { get; set; }
        public int function { get; set; }
        public string make_info { get; set; }
        public string model_info { get; set; }
    }
}
