namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// The labels of the questionnaire answers (QuestionInfo).
    /// </summary>
    public static partial class GABizHelper
    {
        public static readonly string GaAudioRepairRateOption1 = "AudioRepairRateOption1";
        public static readonly string GaAudioRepairRateOption2 = "AudioRepairRateOption2";
        public static readonly string GaAudioRepairRateOption3 = "AudioRepairRateOption3";
        public static readonly string GaAudioRepairRateOption4 = "AudioRepairRateOption4";
        public static readonly string GaAudioRepairRateOption5 = "AudioRepairRateOption5";
        public static readonly string GaAudioRepairResultOption2 = "AudioRepairResultOption2";
        public static readonly string GaAudioRepairResultOption3 = "AudioRepairResultOption3";
        public static readonly string GaAudioRepairResultOption4 = "AudioRepairResultOption4";
        public static readonly string GaAudioRepairResultOption5 = "AudioRepairResultOption5";
        public static readonly string GaAudioUploadOption1 = "AudioUploadOption1";
        public static readonly string GaAudioUploadOption2 = "AudioUploadOption2";
        public static readonly string GaAudioUploadOption3 = "AudioUploadOption3";
        public static readonly string GaCopyrightConcern = "CopyrightConcern";
        public static readonly string GaDirectoryFileNameTooLong = "DirectoryFileNameTooLong";
        public static readonly string GaDirectoryTooLong = "DirectoryTooLong";
        public static readonly string GaDocumentRepairRateOption1 = "DocumentRepairRateOption1";
        public static readonly string GaDocumentRepairRateOption2 = "DocumentRepairRateOption2";
        public static readonly string GaDocumentRepairRateOption3 = "DocumentRepairRateOption3";
        public static readonly string GaDocumentRepairRateOption4 = "DocumentRepairRateOption4";
        public static readonly string GaDocumentRepairRateOption5 = "DocumentRepairRateOption5";
        public static readonly string GaDocumentRepairRateOption6 = "DocumentRepairRateOption6";
        public static readonly string GaDocumentRepairResultOption1 = "DocumentRepairResultOption1";
        public static readonly string GaDocumentRepairResultOption2 = "DocumentRepairResultOption2";
        public static readonly string GaDocumentRepairResultOption3 = "DocumentRepairResultOption3";
        public static readonly string GaDocumentRepairResultOption4 = "DocumentRepairResultOption4";
        public static readonly string GaDocumentUploadOption1 = "DocumentUploadOption1";
        public static readonly string GaDocumentUploadOption2 = "DocumentUploadOption2";
        public static readonly string GaDocumentUploadOption5 = "DocumentUploadOption5";
        public static readonly string GaEnhance2Option1 = "Enhance2Option1";
        public static readonly string GaEnhance2Option2 = "Enhance2Option2";
        public static readonly string GaEnhance2Option3 = "Enhance2Option3";
        public static readonly string GaEnhance2Option4 = "Enhance2Option4";
        public static readonly string GaEnhance3Option1 = "Enhance3Option1";
        public static readonly string GaEnhance3Option2 = "Enhance3Option2";
        public static readonly string GaEnhance3Option3 = "Enhance3Option3";
        public static readonly string GaEnhance3Option4 = "Enhance3Option4";
        public static readonly string GaFilenameTooLong = "FilenameTooLong";
        public static readonly string GaInsufficientStorage = "InsufficientStorage";
        public static readonly string GaNotClear = "NotClear";
        public static readonly string GaOthers = "Others";
        public static readonly string GaPhotoRepairRateOption2 = "PhotoRepairRateOption2";
        public static readonly string GaPhotoRepairRateOption4 = "PhotoRepairRateOption4";
        public static readonly string GaPhotoRepairRateOption5 = "PhotoRepairRateOption5";
        public static readonly string GaPhotoRepairResultOption1 = "PhotoRepairResultOption1";
        public static readonly string GaPhotoRepairResultOption2 = "PhotoRepairResultOption2";
        public static readonly string GaPhotoRepairResultOption3 = "PhotoRepairResultOption3";
        public static readonly string GaPhotoRepairResultOption4 = "PhotoRepairResultOption4";
        public static readonly string GaPhotoRepairResultOption5 = "PhotoRepairResultOption5";
        public static readonly string GaRecoveredDocumentHaveData = "RecoveredDocumentHaveData";
        public static readonly string GaRecoveredVideoHaveData = "RecoveredVideoHaveData";
        public static readonly string GaRepair1Option1 = "Repair1Option1";
        public static readonly string GaRepair1Option2 = "Repair1Option2";
        public static readonly string GaRepair1Option3 = "Repair1Option3";
        public static readonly string GaRepair1Option4 = "Repair1Option4";
        public static readonly string GaRepair1Option5 = "Repair1Option5";
        public static readonly string GaRepair1Option6 = "Repair1Option6";
        public static readonly string GaRepair2Option1 = "Repair2Option1";
        public static readonly string GaRepair2Option2 = "Repair2Option2";
        public static readonly string GaRepair2Option3 = "Repair2Option3";
        public static readonly string GaRepair2Option4 = "Repair2Option4";
        public static readonly string GaRepair2Option5 = "Repair2Option5";
        public static readonly string GaRepair2Option6 = "Repair2Option6";
        public static readonly string GaRepair3Option1 = "Repair3Option1";
        public static readonly string GaRepair3Option2 = "Repair3Option2";
        public static readonly string GaRepair3Option3 = "Repair3Option3";
        public static readonly string GaRepair3Option4 = "Repair3Option4";
        public static readonly string GaRepair3Option5 = "Repair3Option5";
        public static readonly string GaRepair3Option6 = "Repair3Option6";
        public static readonly string GaRepair3Option7 = "Repair3Option7";
        public static readonly string GaRepair4Option2 = "Repair4Option2";
        public static readonly string GaRepair4Option6 = "Repair4Option6";
        public static readonly string GaRepair5Option1 = "Repair5Option1";
        public static readonly string GaRepair5Option2 = "Repair5Option2";
        public static readonly string GaRepair5Option3 = "Repair5Option3";
        public static readonly string GaRepair5Option4 = "Repair5Option4";
        public static readonly string GaRepair5Option5 = "Repair5Option5";
        public static readonly string GaRepair5Option6 = "Repair5Option6";
        public static readonly string GaSatisfiedWithRepairResultAnswer1 = "SatisfiedWithRepairResultAnswer1";
        public static readonly string GaSatisfiedWithRepairResultAnswer2 = "SatisfiedWithRepairResultAnswer2";
        public static readonly string GaSatisfiedWithRepairResultAnswer6 = "SatisfiedWithRepairResultAnswer6";
        public static readonly string GaVerySatisfied = "VerySatisfied";
        public static readonly string GaVideoNotImproved = "VideoNotImproved";
        public static readonly string GaVideoRepairRateOption1 = "VideoRepairRateOption1";
        public static readonly string GaVideoRepairRateOption2 = "VideoRepairRateOption2";
        public static readonly string GaVideoRepairRateOption3 = "VideoRepairRateOption3";
        public static readonly string GaVideoRepairRateOption4 = "VideoRepairRateOption4";
        public static readonly string GaVideoRepairRateOption5 = "VideoRepairRateOption5";
        public static readonly string GaYes = "Yes";
    }
}
