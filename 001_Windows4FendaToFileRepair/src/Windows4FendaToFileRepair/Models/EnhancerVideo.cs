/*
 * Plain data holders for photo and video enhancement requests, with no logic or validation. Each
 * class derived from EnhancerBase carries its settings in OpData. The start payloads hold scale,
 * device, GPU limit and a model list; the job payloads hold paths, a watermark flag, a zoom value
 * and a custom output size. Every field keeps its type's default (null, 0 or false) until a caller
 * sets it.
 */
using System.Collections.Generic;
using Windows4FendaToFileRepair.Views;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// Differs from EnhancerVideoStar only in its payload type, whose model list holds
    /// EnhancerModelList entries.
    /// </summary>
    public class EnhancerPhotoStar : EnhancerBase
    {
        EnhancerPhotoStartData data;
        public EnhancerPhotoStartData OpData { get => data; set => data = value; }
    }
    public class EnhancerPhotoStartData
    {
        /// <summary>
        /// ModelList stays null until assigned, so readers must check it before iterating.
        /// </summary>
        int scale;
        string device;
        int gpulimit;
        List<EnhancerModelList> modelList;
        public int Scale { get => scale; set => scale = value; }
        public string Device { get => device; set => device = value; }
        public int Gpulimit { get => gpulimit; set => gpulimit = value; }
        public List<EnhancerModelList> ModelList { get => modelList; set => modelList = value; }
    }
    /// <summary>
    /// Wraps a job payload rather than a start payload.
    /// </summary>
    public class EnhancerPhoto : EnhancerBase
    {
        EnhancerPhotoData data;
        public EnhancerPhotoData OpData { get => data; set => data = value; }
    }
    public class EnhancerPhotoData
    {
        string inPath;
        string inCache;     // 缓存文件夹
        string outPath; // 输出地址
        bool waterMark; // 水印
        int inPicZoomOutValue; // 输入图片缩放值
        /// <summary>
        /// Stays null unless a custom size is set, so readers must check before using Width or
        /// Height.
        /// </summary>
        OutSize outSize; // 自定义输出大小
        public string Inpath { get => inPath; set => inPath = value; }
        public string Incache { get => inCache; set => inCache = value; }
        public string Outpath { get => outPath; set => outPath = value; }
        public bool Watermark { get => waterMark; set => waterMark = value; }
        public int InPicZoomOutValue { get => inPicZoomOutValue; set => inPicZoomOutValue = value; }
        public OutSize OutSize { get => outSize; set => outSize = value; }
    }
    /// <summary>
    /// Width and Height are taken as given; nothing checks for zero or negative values.
    /// </summary>
    public class OutSize
    {
        int width;
        int height;
        public int Width { get => width; set => width = value; }
        public int Height { get => height; set => height = value; }
    }
    public class EnhancerVideoStar : EnhancerBase
    {
        EnhancerVideoStartData data;
        public EnhancerVideoStartData OpData { get => data; set => data = value; }
    }
    public class EnhancerVideoStartData
    {
        int scale;
        string device;
        int gpulimit;
        /// <summary>
        /// Holds EnhancerVideoModelList entries, not the photo start payload's EnhancerModelList.
        /// </summary>
        List<EnhancerVideoModelList> modelList;
        public int Scale { get => scale; set => scale = value; }
        public string Device { get => device; set => device = value; }
        public int Gpulimit { get => gpulimit; set => gpulimit = value; }
        public List<EnhancerVideoModelList> ModelList { get => modelList; set => modelList = value; }
    }
    public class EnhancerVideo : EnhancerBase
    {
        EnhancerVideoData data;
        public EnhancerVideoData OpData { get => data; set => data = value; }
    }
    public class EnhancerVideoAI : EnhancerBase
    {
        EnhancerVideoAIData data;
        public EnhancerVideoAIData OpData { get => data; set => data = value; }
    }
    /// <summary>
    /// Inherits every photo job field, so a video job takes one input path string and adds VideoId
    /// and Framenum.
    /// </summary>
    public class EnhancerVideoData : EnhancerPhotoData
    {
        int videoId;
        int framenum;
        public int VideoId { get => videoId; set => videoId = value; }
        public int Framenum { get => framenum; set => framenum = value; }
    }
    /// <summary>
    /// Repeats the photo job fields without deriving from EnhancerPhotoData, because Inpath is a
    /// list here. It therefore cannot be passed where EnhancerPhotoData is expected.
    /// </summary>
    public class EnhancerVideoAIData
    {
        /// <summary>
        /// Stays null until assigned, so an unset list differs from an empty one.
        /// </summary>
        List<string> inPath;
        string inCache;     // 缓存文件夹
        string outPath; // 输出地址
        bool waterMark; // 水印
        int inPicZoomOutValue; // 输入图片缩放值
        OutSize outSize; // 自定义输出大小
        int videoId; // id
        int framenum;
        public List<string> Inpath { get => inPath; set => inPath = value; }
        public string Incache { get => inCache; set => inCache = value; }
        public string Outpath { get => outPath; set => outPath = value; }
        public bool Watermark { get => waterMark; set => waterMark = value; }
        public int InPicZoomOutValue { get => inPicZoomOutValue; set => inPicZoomOutValue = value; }
        public OutSize OutSize { get => outSize; set => outSize = value; }
        public int VideoId { get => videoId; set => videoId = value; }
        public int Framenum { get => framenum; set => framenum = value; }
    }
}
