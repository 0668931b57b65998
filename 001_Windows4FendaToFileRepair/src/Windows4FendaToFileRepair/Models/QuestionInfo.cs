/*
 * Builds six fixed survey definitions and exposes them as static fields, each an ordered list of
 * Questionnaire objects whose Items hold the answers a user can pick. A static constructor fills
 * every list in one pass. It pairs each question and option text, taken from Strings, with a
 * GaLabel from GABizHelper, so the text shown and the label recorded for an option come from
 * separate members and can change independently. All state lives in these static fields and
 * nothing is computed from input. The lists are ready the first time any member of the class is
 * touched, and callers share the same List instances, so a change one caller makes to a list or
 * its entries is seen by every later reader.
 */
using System.Collections.Generic;
using Windows4FendaToFileRepair.Helper;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// Being static, the class cannot be instantiated and has no per-instance state, so every
    /// consumer reads the same six lists. Within each list the questions carry an Index that starts
    /// at 1 and rises by one in list order, so position and Index agree (the third entry has Index
    /// 3). Adding, removing or reordering an entry means renumbering the Index values that follow
    /// to keep that agreement.
    /// </summary>
    public static class QuestionInfo
    {
        /// <summary>
        /// Holds five single-choice questions, Index 1 to 5, each with seven options. In questions
        /// 1, 2, 4 and 5 the seventh option is flagged IsOther and labelled GaOthers. Question 3
        /// has no IsOther option, so code that looks for an other entry there finds none. The Items
        /// entries here set no MultipleChoices of their own and take whatever QuestionnaireItem
        /// defaults to.
        /// </summary>
        public static readonly List<Questionnaire> RepairItems;
        /// <summary>
        /// Holds five questions: Index 1, 2 and 4 are single choice and Index 3 is multiple choice.
        /// Index 5 has no option list and sets IsRequired to false, and it is the only question in
        /// any of the six lists that sets IsRequired at all. The first four questions have 7, 5, 5
        /// and 7 options.
        /// </summary>
        public static readonly List<Questionnaire> EnhanceItems;
        /// <summary>
        /// Holds three questions. The first is multiple choice with six options, and the next two
        /// are single choice with seven options each. The last option of every question is the
        /// IsOther entry built from Strings.QuestionOthers and labelled GaOthers.
        /// </summary>
        public static readonly List<Questionnaire> PhotoRepairItems;
        /// <summary>
        /// Has the same three-question shape as PhotoRepairItems: a multiple-choice first question
        /// with six options, then two single-choice questions with seven each. The third question
        /// matches the photo one entry for entry, but it is built from its own objects, so editing
        /// one list's entries leaves the other unchanged.
        /// </summary>
        public static readonly List<Questionnaire> VideoRepairItems;
        /// <summary>
        /// Holds three questions with seven options each. The first allows multiple choices and the
        /// other two are single choice. Every question ends with an IsOther entry labelled
        /// GaOthers, and every item sets MultipleChoices explicitly to match its question.
        /// </summary>
        public static readonly List<Questionnaire> DocRepairItems;
        /// <summary>
        /// Holds three questions with seven options each. The first is multiple choice and the
        /// second and third are single choice. Each ends with an IsOther entry labelled GaOthers,
        /// and every item states its own MultipleChoices value to match its question.
        /// </summary>
        public static readonly List<Questionnaire> AudioRepairItems;
        
        /// <summary>
        /// The runtime runs a static constructor once per application domain, before the first
        /// access to any static member, and serialises that run so concurrent first callers never
        /// see half-built lists. If any Strings or GABizHelper member read here throws, the error
        /// surfaces as a TypeInitializationException, and the class stays unusable for the rest of
        /// the process. None of the six lists reads another, so the order of the assignments does
        /// not matter.
        /// </summary>
        static QuestionInfo()
        {
            // Each question is created from its text, and the object initializer then sets
            // MultipleChoices, Index and Items. Each item is created from its text and given a
            // GaLabel, and IsOther is set only on entries labelled GaOthers. Options with the same
            // meaning in different questions reuse one GaLabel. GaOthers closes every
            // other-option, and question 4 uses GaYes, GaInsufficientStorage, GaDirectoryTooLong
            // and GaFilenameTooLong, which several upload questions in later lists also use.
            // Changing one of these labels therefore changes what is recorded for all of them.
            RepairItems = new List<Questionnaire>
            {
                new Questionnaire(Strings.QuestionRepair1){MultipleChoices = false,Index = 1,Items = new List<QuestionnaireItem>
                {
                    new QuestionnaireItem(Strings.QuestionRepair1Option1){GaLabel = GABizHelper.GaRepair1Option1},
                    new QuestionnaireItem(Strings.QuestionRepair1Option2){GaLabel = GABizHelper.GaRepair1Option2},
                    new QuestionnaireItem(Strings.QuestionRepair1Option3){GaLabel = GABizHelper.GaRepair1Option3},
                    new QuestionnaireItem(Strings.QuestionRepair1Option4){GaLabel = GABizHelper.GaRepair1Option4},
                    new QuestionnaireItem(Strings.QuestionRepair1Option5){GaLabel = GABizHelper.GaRepair1Option5},
                    new QuestionnaireItem(Strings.QuestionRepair1Option6){GaLabel = GABizHelper.GaRepair1Option6},
                    new QuestionnaireItem(Strings.QuestionRepair1Option7){GaLabel = GABizHelper.GaOthers,IsOther = true}
                }},
                new Questionnaire(Strings.QuestionRepair2){MultipleChoices = false,Index = 2,Items = new List<QuestionnaireItem>
                {
                    new QuestionnaireItem(Strings.QuestionRepair2Option1){GaLabel = GABizHelper.GaRepair2Option1},
                    new QuestionnaireItem(Strings.QuestionRepair2Option2){GaLabel = GABizHelper.GaRepair2Option2},
                    new QuestionnaireItem(Strings.QuestionRepair2Option3){GaLabel = GABizHelper.GaRepair2Option3},
                    new QuestionnaireItem(Strings.QuestionRepair2Option4){GaLabel = GABizHelper.GaRepair2Option4},
                    new QuestionnaireItem(Strings.QuestionRepair2Option5){GaLabel = GABizHelper.GaRepair2Option5},
                    new QuestionnaireItem(Strings.QuestionRepair2Option6){GaLabel = GABizHelper.GaRepair2Option6},
                    new QuestionnaireItem(Strings.QuestionRepair2Option7){GaLabel = GABizHelper.GaOthers,IsOther = true}
                }},
                new Questionnaire(Strings.QuestionRepair3){MultipleChoices = false,Index = 3,Items = new List<QuestionnaireItem>
                {
                    new QuestionnaireItem(Strings.QuestionRepair3Option1){GaLabel = GABizHelper.GaRepair3Option1},
                    new QuestionnaireItem(Strings.QuestionRepair3Option2){GaLabel = GABizHelper.GaRepair3Option2},
                    new QuestionnaireItem(Strings.QuestionRepair3Option3){GaLabel = GABizHelper.GaRepair3Option3},
                    new QuestionnaireItem(Strings.QuestionRepair3Option4){GaLabel = GABizHelper.GaRepair3Option4},
                    new QuestionnaireItem(Strings.QuestionRepair3Option5){GaLabel = GABizHelper.GaRepair3Option5},
                    new QuestionnaireItem(Strings.QuestionRepair3Option6){GaLabel = GABizHelper.GaRepair3Option6},
                    new QuestionnaireItem(Strings.QuestionRepair3Option7){GaLabel = GABizHelper.GaRepair3Option7}
                }},
                new Questionnaire(Strings.QuestionRepair4){MultipleChoices = false,Index = 4,Items = new List<QuestionnaireItem>
                {
                    new QuestionnaireItem(Strings.QuestionRepair4Option1){GaLabel = GABizHelper.GaYes},
                    new QuestionnaireItem(Strings.QuestionRepair4Option2){GaLabel = GABizHelper.GaRepair4Option2},
                    new QuestionnaireItem(Strings.QuestionRepair4Option3){GaLabel = GABizHelper.GaInsufficientStorage},
                    new QuestionnaireItem(Strings.QuestionRepair4Option4){GaLabel = GABizHelper.GaDirectoryTooLong},
                    new QuestionnaireItem(Strings.QuestionRepair4Option5){GaLabel = GABizHelper.GaFilenameTooLong},
                    new QuestionnaireItem(Strings.QuestionRepair4Option6){GaLabel = GABizHelper.GaRepair4Option6},
                    new QuestionnaireItem(Strings.QuestionRepair4Option7){GaLabel = GABizHelper.GaOthers,IsOther = true}
                }},
                new Questionnaire(Strings.QuestionRepair5){MultipleChoices = false,Index = 5,Items = new List<QuestionnaireItem>
                {
                    new QuestionnaireItem(Strings.QuestionRepair5Option1){GaLabel = GABizHelper.GaRepair5Option1},
                    new QuestionnaireItem(Strings.QuestionRepair5Option2){GaLabel = GABizHelper.GaRepair5Option2},
                    new QuestionnaireItem(Strings.QuestionRepair5Option3){GaLabel = GABizHelper.GaRepair5Option3},
                    new QuestionnaireItem(Strings.QuestionRepair5Option4){GaLabel = GABizHelper.GaRepair5Option4},
                    new QuestionnaireItem(Strings.QuestionRepair5Option5){GaLabel = GABizHelper.GaRepair5Option5},
                    new QuestionnaireItem(Strings.QuestionRepair5Option6){GaLabel = GABizHelper.GaRepair5Option6},
                    new QuestionnaireItem(Strings.QuestionRepair5Option7){GaLabel = GABizHelper.GaOthers,IsOther = true}
                }}
            };
            // The first question uses exactly the labels of question 4 in RepairItems, in the same
            // order (GaYes, GaRepair4Option2, GaInsufficientStorage, GaDirectoryTooLong,
            // GaFilenameTooLong, GaRepair4Option6, GaOthers). The fourth question reuses
            // GaRepair5Option1 to GaRepair5Option6 from question 5. Answers here are therefore
            // recorded under the repair survey's labels, while their texts come from separate
            // QuestionEnhance members. Question 3 is the only multiple-choice question in this
            // list, and each of its items also sets MultipleChoices = true. Question 5 is given no
            // Items.
            EnhanceItems = new List<Questionnaire>
            {
                new Questionnaire(Strings.QuestionEnhance1){MultipleChoices = false,Index = 1,Items = new List<QuestionnaireItem>
                {
                    new QuestionnaireItem(Strings.QuestionEnhance1Option1){GaLabel = GABizHelper.GaYes},
                    new QuestionnaireItem(Strings.QuestionEnhance1Option2){GaLabel = GABizHelper.GaRepair4Option2},
                    new QuestionnaireItem(Strings.QuestionEnhance1Option3){GaLabel = GABizHelper.GaInsufficientStorage},
                    new QuestionnaireItem(Strings.QuestionEnhance1Option4){GaLabel = GABizHelper.GaDirectoryTooLong},
                    new QuestionnaireItem(Strings.QuestionEnhance1Option5){GaLabel = GABizHelper.GaFilenameTooLong},
                    new QuestionnaireItem(Strings.QuestionEnhance1Option6){GaLabel = GABizHelper.GaRepair4Option6},
                    new QuestionnaireItem(Strings.QuestionEnhance1Option7){GaLabel = GABizHelper.GaOthers,IsOther = true}
                }},
                new Questionnaire(Strings.QuestionEnhance2){MultipleChoices = false,Index = 2,Items = new List<QuestionnaireItem>
                {
                    new QuestionnaireItem(Strings.QuestionEnhance2Option1){GaLabel = GABizHelper.GaEnhance2Option1},
                    new QuestionnaireItem(Strings.QuestionEnhance2Option2){GaLabel = GABizHelper.GaEnhance2Option2},
                    new QuestionnaireItem(Strings.QuestionEnhance2Option3){GaLabel = GABizHelper.GaEnhance2Option3},
                    new QuestionnaireItem(Strings.QuestionEnhance2Option4){GaLabel = GABizHelper.GaEnhance2Option4},
                    new QuestionnaireItem(Strings.QuestionEnhance2Option5){GaLabel = GABizHelper.GaOthers,IsOther = true}
                }},
                new Questionnaire(Strings.QuestionEnhance3){MultipleChoices = true,Index = 3,Items = new List<QuestionnaireItem>
                {
                    new QuestionnaireItem(Strings.QuestionEnhance3Option1){MultipleChoices = true,GaLabel = GABizHelper.GaEnhance3Option1},
                    new QuestionnaireItem(Strings.QuestionEnhance3Option2){MultipleChoices = true,GaLabel = GABizHelper.GaEnhance3Option2},
                    new QuestionnaireItem(Strings.QuestionEnhance3Option3){MultipleChoices = true,GaLabel = GABizHelper.GaEnhance3Option3},
                    new QuestionnaireItem(Strings.QuestionEnhance3Option4){MultipleChoices = true,GaLabel = GABizHelper.GaEnhance3Option4},
                    new QuestionnaireItem(Strings.QuestionEnhance3Option5){MultipleChoices = true,GaLabel = GABizHelper.GaOthers,IsOther = true}
                }},
                new Questionnaire(Strings.QuestionEnhance4){MultipleChoices = false,Index = 4,Items = new List<QuestionnaireItem>
                {
                    new QuestionnaireItem(Strings.QuestionEnhance4Option1){GaLabel = GABizHelper.GaRepair5Option1},
                    new QuestionnaireItem(Strings.QuestionEnhance4Option2){GaLabel = GABizHelper.GaRepair5Option2},
                    new QuestionnaireItem(Strings.QuestionEnhance4Option3){GaLabel = GABizHelper.GaRepair5Option3},
                    new QuestionnaireItem(Strings.QuestionEnhance4Option4){GaLabel = GABizHelper.GaRepair5Option4},
                    new QuestionnaireItem(Strings.QuestionEnhance4Option5){GaLabel = GABizHelper.GaRepair5Option5},
                    new QuestionnaireItem(Strings.QuestionEnhance4Option6){GaLabel = GABizHelper.GaRepair5Option6},
                    new QuestionnaireItem(Strings.QuestionEnhance4Option7){GaLabel = GABizHelper.GaOthers,IsOther = true}
                }},
                new Questionnaire(Strings.QuestionEnhance5){MultipleChoices = false,Index = 5,IsRequired = false}
            };
            // Every item here sets MultipleChoices explicitly to match its question: true for the
            // first question and false for the other two. An item's text and its label need not
            // share a name. The second result option reads
            // Strings.QASatisfiedWithRepairResultAnswer2 but records GaPhotoRepairResultOption2,
            // so renaming the text member leaves what is recorded unchanged. The sixth result
            // option pairs QASatisfiedWithRepairResultAnswer6 with
            // GaSatisfiedWithRepairResultAnswer6. The result questions in the video, document and
            // audio lists use that same pair at position 6.
            PhotoRepairItems = new List<Questionnaire>
            {
                new Questionnaire(Strings.QuestionRate){MultipleChoices = true,Index = 1,Items = new List<QuestionnaireItem>
                {
                    new QuestionnaireItem(Strings.QuestionPhotoRepairSatisfiedOptionVerySatisfied){MultipleChoices = true,GaLabel = GABizHelper.GaVerySatisfied},
                    new QuestionnaireItem(Strings.QuestionRateOption2){MultipleChoices = true,GaLabel = GABizHelper.GaPhotoRepairRateOption2},
                    new QuestionnaireItem(Strings.QuestionRateOption3){MultipleChoices = true,GaLabel = GABizHelper.GaNotClear},
                    new QuestionnaireItem(Strings.QuestionRateOption4){MultipleChoices = true,GaLabel = GABizHelper.GaPhotoRepairRateOption4},
                    new QuestionnaireItem(Strings.QuestionRateOption5){MultipleChoices = true,GaLabel = GABizHelper.GaPhotoRepairRateOption5},
                    new QuestionnaireItem(Strings.QuestionOthers){MultipleChoices = true,GaLabel = GABizHelper.GaOthers,IsOther = true}
                }},
                new Questionnaire(Strings.QuestionPhotoRepairResult){MultipleChoices = false,Index = 2,Items = new List<QuestionnaireItem>
                {
                    new QuestionnaireItem(Strings.QuestionPhotoRepairResultOption1){MultipleChoices = false,GaLabel = GABizHelper.GaPhotoRepairResultOption1},
                    new QuestionnaireItem(Strings.QASatisfiedWithRepairResultAnswer2){MultipleChoices = false,GaLabel = GABizHelper.GaPhotoRepairResultOption2},
                    new QuestionnaireItem(Strings.QuestionPhotoRepairResultOption3){MultipleChoices = false,GaLabel = GABizHelper.GaPhotoRepairResultOption3},
                    new QuestionnaireItem(Strings.QuestionPhotoRepairResultOption4){MultipleChoices = false,GaLabel = GABizHelper.GaPhotoRepairResultOption4},
                    new QuestionnaireItem(Strings.QuestionPhotoRepairResultOption5){MultipleChoices = false,GaLabel = GABizHelper.GaPhotoRepairResultOption5},
                    new QuestionnaireItem(Strings.QASatisfiedWithRepairResultAnswer6){MultipleChoices = false,GaLabel = GABizHelper.GaSatisfiedWithRepairResultAnswer6},
                    new QuestionnaireItem(Strings.QuestionOthers){MultipleChoices = false,GaLabel = GABizHelper.GaOthers,IsOther = true}
                }},
                new Questionnaire(Strings.QuestionUploadImage){MultipleChoices = false,Index = 3,Items = new List<QuestionnaireItem>
                {
                    new QuestionnaireItem(Strings.AnswerYes){MultipleChoices = false,GaLabel = GABizHelper.GaYes},
                    new QuestionnaireItem(Strings.QuestionNoAnswerCopyrightConcern){MultipleChoices = false,GaLabel = GABizHelper.GaCopyrightConcern},
                    new QuestionnaireItem(Strings.QuestionNoAnswerLowMemory){MultipleChoices = false,GaLabel = GABizHelper.GaInsufficientStorage},
                    new QuestionnaireItem(Strings.QAdirectorTooLong){MultipleChoices = false,GaLabel = GABizHelper.GaDirectoryTooLong},
                    new QuestionnaireItem(Strings.QADialogTooLong){MultipleChoices = false,GaLabel = GABizHelper.GaFilenameTooLong},
                    new QuestionnaireItem(Strings.QADirectoryFileNameTooLong){MultipleChoices = false,GaLabel = GABizHelper.GaDirectoryFileNameTooLong},
                    new QuestionnaireItem(Strings.QuestionOthers){MultipleChoices = false,GaLabel = GABizHelper.GaOthers,IsOther = true}
                }}
            };
            // The fourth option of question 2 records GaRepair3Option5, a label that question 3 of
            // RepairItems also uses, so editing that label affects both surveys. The upload
            // question reuses Strings.QuestionUploadImage and the same seven text and label pairs
            // as the photo list. Those pairs run from AnswerYes with GaYes, through
            // GaDirectoryFileNameTooLong, to the GaOthers entry.
            VideoRepairItems = new List<Questionnaire>
            {
                new Questionnaire(Strings.QuestionVideoRepairRate){MultipleChoices = true,Index = 1,Items = new List<QuestionnaireItem>
                {
                    new QuestionnaireItem(Strings.QuestionVideoRepairSatisfiedOptionVerySatisfied){MultipleChoices = true,GaLabel = GABizHelper.GaVideoRepairRateOption1},
                    new QuestionnaireItem(Strings.QuestionVideoRepairRateOption2){MultipleChoices = true,GaLabel = GABizHelper.GaVideoRepairRateOption2},
                    new QuestionnaireItem(Strings.QuestionVideoRepairRateOption3){MultipleChoices = true,GaLabel = GABizHelper.GaVideoRepairRateOption3},
                    new QuestionnaireItem(Strings.QuestionVideoRepairRateOption4){MultipleChoices = true,GaLabel = GABizHelper.GaVideoRepairRateOption4},
                    new QuestionnaireItem(Strings.QuestionVideoRepairRateOption5){MultipleChoices = true,GaLabel = GABizHelper.GaVideoRepairRateOption5},
                    new QuestionnaireItem(Strings.QuestionOthers){MultipleChoices = true,GaLabel = GABizHelper.GaOthers,IsOther = true}
                }},
                new Questionnaire(Strings.QuestionSatisfiedWithRepairResult){MultipleChoices = false,Index = 2,Items = new List<QuestionnaireItem>
                {
                    new QuestionnaireItem(Strings.QASatisfiedWithRepairResultAnswer1){MultipleChoices = false,GaLabel = GABizHelper.GaSatisfiedWithRepairResultAnswer1},
                    new QuestionnaireItem(Strings.QASatisfiedWithRepairResultAnswer2){MultipleChoices = false,GaLabel = GABizHelper.GaSatisfiedWithRepairResultAnswer2},
                    new QuestionnaireItem(Strings.QASatisfiedWithRepairResultAnswer3){MultipleChoices = false,GaLabel = GABizHelper.GaVideoNotImproved},
                    new QuestionnaireItem(Strings.QASatisfiedWithRepairResultAnswer4){MultipleChoices = false,GaLabel = GABizHelper.GaRepair3Option5},
                    new QuestionnaireItem(Strings.QASatisfiedWithRepairResultAnswer5){MultipleChoices = false,GaLabel = GABizHelper.GaRecoveredVideoHaveData},
                    new QuestionnaireItem(Strings.QASatisfiedWithRepairResultAnswer6){MultipleChoices = false,GaLabel = GABizHelper.GaSatisfiedWithRepairResultAnswer6},
                    new QuestionnaireItem(Strings.QuestionOthers){MultipleChoices = false, GaLabel = GABizHelper.GaOthers,IsOther = true}
                }},
                new Questionnaire(Strings.QuestionUploadImage){MultipleChoices = false,Index = 3,Items = new List<QuestionnaireItem>
                {
                    new QuestionnaireItem(Strings.AnswerYes){MultipleChoices = false,GaLabel = GABizHelper.GaYes},
                    new QuestionnaireItem(Strings.QuestionNoAnswerCopyrightConcern){MultipleChoices = false,GaLabel = GABizHelper.GaCopyrightConcern},
                    new QuestionnaireItem(Strings.QuestionNoAnswerLowMemory){MultipleChoices = false,GaLabel = GABizHelper.GaInsufficientStorage},
                    new QuestionnaireItem(Strings.QAdirectorTooLong){MultipleChoices = false,GaLabel = GABizHelper.GaDirectoryTooLong},
                    new QuestionnaireItem(Strings.QADialogTooLong){MultipleChoices = false,GaLabel = GABizHelper.GaFilenameTooLong},
                    new QuestionnaireItem(Strings.QADirectoryFileNameTooLong){MultipleChoices = false,GaLabel = GABizHelper.GaDirectoryFileNameTooLong},
                    new QuestionnaireItem(Strings.QuestionOthers){MultipleChoices = false,GaLabel = GABizHelper.GaOthers,IsOther = true}
                }}
            };
            // The upload question keeps the QuestionUploadImage text but uses document-specific
            // options at positions 1, 2 and 5 (GaDocumentUploadOption1, 2 and 5). At positions 3,
            // 4 and 6 it keeps the shared storage, directory-length and combined directory and
            // file-name labels. The result question's second option reads
            // QuestionNoAnswerMissingDocuments and records GaDocumentRepairResultOption2, and its
            // fifth records GaRecoveredDocumentHaveData.
            DocRepairItems = new List<Questionnaire>()
            {
                new Questionnaire(Strings.QuestionDocumentRepairRate){MultipleChoices = true,Index = 1,Items = new List<QuestionnaireItem>()
                {
                    new QuestionnaireItem(Strings.QuestionDocumentRepairRateOption1){MultipleChoices = true,GaLabel = GABizHelper.GaDocumentRepairRateOption1},
                    new QuestionnaireItem(Strings.QuestionDocumentRepairRateOption2){MultipleChoices = true,GaLabel = GABizHelper.GaDocumentRepairRateOption2},
                    new QuestionnaireItem(Strings.QuestionDocumentRepairRateOption3){MultipleChoices = true,GaLabel = GABizHelper.GaDocumentRepairRateOption3},
                    new QuestionnaireItem(Strings.QuestionDocumentRepairRateOption4){MultipleChoices = true,GaLabel = GABizHelper.GaDocumentRepairRateOption4},
                    new QuestionnaireItem(Strings.QuestionDocumentRepairRateOption5){MultipleChoices = true,GaLabel = GABizHelper.GaDocumentRepairRateOption5},
                    new QuestionnaireItem(Strings.QuestionDocumentRepairRateOption6){MultipleChoices = true,GaLabel = GABizHelper.GaDocumentRepairRateOption6},
                    new QuestionnaireItem(Strings.QuestionOthers){MultipleChoices = true,GaLabel = GABizHelper.GaOthers,IsOther = true}
                }},
                new Questionnaire(Strings.QuestionDocumentRepairResult){MultipleChoices = false,Index = 2,Items = new List<QuestionnaireItem>{
                    new QuestionnaireItem(Strings.QuestionDocumentRepairResultOption1){MultipleChoices = false,GaLabel = GABizHelper.GaDocumentRepairResultOption1},
                    new QuestionnaireItem(Strings.QuestionNoAnswerMissingDocuments){MultipleChoices = false,GaLabel = GABizHelper.GaDocumentRepairResultOption2},
                    new QuestionnaireItem(Strings.QuestionDocumentRepairResultOption3){MultipleChoices = false,GaLabel = GABizHelper.GaDocumentRepairResultOption3},
                    new QuestionnaireItem(Strings.QuestionDocumentRepairResultOption4){MultipleChoices = false,GaLabel = GABizHelper.GaDocumentRepairResultOption4},
                    new QuestionnaireItem(Strings.QuestionDocumentRepairResultOption5){MultipleChoices = false,GaLabel = GABizHelper.GaRecoveredDocumentHaveData},
                    new QuestionnaireItem(Strings.QASatisfiedWithRepairResultAnswer6){MultipleChoices = false,GaLabel = GABizHelper.GaSatisfiedWithRepairResultAnswer6},
                    new QuestionnaireItem(Strings.QuestionOthers){MultipleChoices = false,GaLabel = GABizHelper.GaOthers,IsOther = true}
                }},
                new Questionnaire(Strings.QuestionUploadImage){MultipleChoices = false,Index = 3,Items = new List<QuestionnaireItem>{
                    new QuestionnaireItem(Strings.QuestionDocumentUploadOption1){MultipleChoices = false,GaLabel = GABizHelper.GaDocumentUploadOption1},
                    new QuestionnaireItem(Strings.QuestionDocumentUploadOption2){MultipleChoices = false,GaLabel = GABizHelper.GaDocumentUploadOption2},
                    new QuestionnaireItem(Strings.QuestionNoAnswerLowMemory){MultipleChoices = false,GaLabel = GABizHelper.GaInsufficientStorage},
                    new QuestionnaireItem(Strings.QAdirectorTooLong){MultipleChoices = false,GaLabel = GABizHelper.GaDirectoryTooLong},
                    new QuestionnaireItem(Strings.QuestionDocumentUploadOption5){MultipleChoices = false,GaLabel = GABizHelper.GaDocumentUploadOption5},
                    new QuestionnaireItem(Strings.QADirectoryFileNameTooLong){MultipleChoices = false,GaLabel = GABizHelper.GaDirectoryFileNameTooLong},
                    new QuestionnaireItem(Strings.QuestionOthers){MultipleChoices = false,GaLabel = GABizHelper.GaOthers,IsOther = true}
                }}
            };
            // The rating question's sixth option takes both its text and its label from the video
            // rating option 5 (Strings.QuestionVideoRepairRateOption5 and
            // GaVideoRepairRateOption5). The result question's first option records
            // GaSatisfiedWithRepairResultAnswer2, so changes to those video or shared members also
            // show up here. The upload question starts with three audio-specific options. These
            // are followed by the shared storage, directory-length and directory and file-name
            // options, and then the IsOther entry.
            AudioRepairItems = new List<Questionnaire>()
            {
                new Questionnaire(Strings.QuestionAudioRepairRate){MultipleChoices = true,Index = 1,Items = new List<QuestionnaireItem>
                {
                    new QuestionnaireItem(Strings.QuestionAudioRepairRateOption1){MultipleChoices = true,GaLabel = GABizHelper.GaAudioRepairRateOption1},
                    new QuestionnaireItem(Strings.QuestionAudioRepairRateOption2){MultipleChoices = true,GaLabel = GABizHelper.GaAudioRepairRateOption2},
                    new QuestionnaireItem(Strings.QuestionAudioRepairRateOption3){MultipleChoices = true,GaLabel = GABizHelper.GaAudioRepairRateOption3},
                    new QuestionnaireItem(Strings.QuestionAudioRepairRateOption4){MultipleChoices = true,GaLabel = GABizHelper.GaAudioRepairRateOption4},
                    new QuestionnaireItem(Strings.QuestionAudioRepairRateOption5){MultipleChoices = true,GaLabel = GABizHelper.GaAudioRepairRateOption5},
                    new QuestionnaireItem(Strings.QuestionVideoRepairRateOption5){MultipleChoices = true,GaLabel = GABizHelper.GaVideoRepairRateOption5},
                    new QuestionnaireItem(Strings.QuestionOthers){MultipleChoices = true,GaLabel = GABizHelper.GaOthers,IsOther = true}
                }},
                new Questionnaire(Strings.QuestionAudioRepairResult){MultipleChoices = false,Index = 2,Items = new List<QuestionnaireItem>
                {
                    new QuestionnaireItem(Strings.QuestionAudioRepairResultOption1){MultipleChoices = false,GaLabel = GABizHelper.GaSatisfiedWithRepairResultAnswer2},
                    new QuestionnaireItem(Strings.QuestionAudioRepairResultOption2){MultipleChoices = false,GaLabel = GABizHelper.GaAudioRepairResultOption2},
                    new QuestionnaireItem(Strings.QuestionAudioRepairResultOption3){MultipleChoices = false,GaLabel = GABizHelper.GaAudioRepairResultOption3},
                    new QuestionnaireItem(Strings.QuestionAudioRepairResultOption4){MultipleChoices = false,GaLabel = GABizHelper.GaAudioRepairResultOption4},
                    new QuestionnaireItem(Strings.QuestionAudioRepairResultOption5){MultipleChoices = false,GaLabel = GABizHelper.GaAudioRepairResultOption5},
                    new QuestionnaireItem(Strings.QASatisfiedWithRepairResultAnswer6){MultipleChoices = false,GaLabel = GABizHelper.GaSatisfiedWithRepairResultAnswer6},
                    new QuestionnaireItem(Strings.QuestionOthers){MultipleChoices = false,GaLabel = GABizHelper.GaOthers,IsOther = true}
                }},
                new Questionnaire(Strings.QuestionUploadImage){MultipleChoices = false,Index = 3,Items = new List<QuestionnaireItem>
                {
                    new QuestionnaireItem(Strings.QuestionAudioUploadOption1){MultipleChoices = false,GaLabel = GABizHelper.GaAudioUploadOption1},
                    new QuestionnaireItem(Strings.QuestionAudioUploadOption2){MultipleChoices = false,GaLabel = GABizHelper.GaAudioUploadOption2},
                    new QuestionnaireItem(Strings.QuestionAudioUploadOption3){MultipleChoices = false,GaLabel = GABizHelper.GaAudioUploadOption3},
                    new QuestionnaireItem(Strings.QuestionNoAnswerLowMemory){MultipleChoices = false,GaLabel = GABizHelper.GaInsufficientStorage},
                    new QuestionnaireItem(Strings.QAdirectorTooLong){MultipleChoices = false,GaLabel = GABizHelper.GaDirectoryTooLong},
                    new QuestionnaireItem(Strings.QADirectoryFileNameTooLong){MultipleChoices = false,GaLabel = GABizHelper.GaDirectoryFileNameTooLong},
                    new QuestionnaireItem(Strings.QuestionOthers){MultipleChoices = false,GaLabel = GABizHelper.GaOthers,IsOther = true}
                }}
            };
        }
    }
}
