using System.Collections.Generic;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// When the questionnaire may show: the switches per repair type and the languages it serves.
    /// </summary>
    public class QuestionnaireConfig
    {
        public QuestionnaireSwitch Switch { get; set; }

        public List<QuestionnaireLanguage> International { get; set; }
    }

    public class QuestionnaireSwitch
    {
        public bool Enable { get; set; }

        public bool PhotoRepair { get; set; }

        public bool VideoRepair { get; set; }

        public bool AudioRepair { get; set; }

        public bool EpubRepair { get; set; }

        public bool DocumentRepair { get; set; }
    }

    public class QuestionnaireLanguage
    {
        public string Lang { get; set; }

        public string Country { get; set; }
    }
}
