/*
 * Theme-list shapes: AiThemesResponse reads the themes straight from a "data" array, and
 * AiThemesListData reads them from a "themes" key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Models
{
    public class AiThemesResponse : AiResponse
    {
        [JsonProperty("data")]
        public List<AiTheme> data { get; set; }
    }

    public class AiThemesListData
    {
        [JsonProperty("themes")]
        public List<AiTheme> Themes { get; set; }
    }
}
