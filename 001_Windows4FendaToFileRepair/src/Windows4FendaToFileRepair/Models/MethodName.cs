namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// Method numbers of the media requests, as the repair library numbers them.
    /// </summary>
    public static class MethodName
    {
        public const int RepairGeneralVideo = (int)TsRepairMethod.REPAIR_GENERAL;
        public const int RepairAdvancedVideo = (int)TsRepairMethod.REPAIR_ADVANCED;
        public const int VideoIsGoodOrBad = (int)TsRepairMethod.VIDEO_IS_GOOD_OR_BAD;
        public const int VideoToPics = (int)TsRepairMethod.VIDEO_TO_PICS;
        public const int PicsToVideo = (int)TsRepairMethod.PICS_TO_VIDEO;
        public const int ExtractVideoMeta = (int)TsRepairMethod.EXTRACT_VIDEO_META;
        public const int VideoConvert = (int)TsRepairMethod.TRANSCODE_VIDEO;
    }
}
