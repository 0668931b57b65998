using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary> <para>Lớp AiTheme là một lớp ánh xạ các dữ liệu được lấy từ API về một đối tượng. Lớp này kế thừa từ lớp SelectedBindBase.</para>
    /// <para>Các thuộc tính của lớp bao gồm:</para>
    /// <list>
    /// <item>ThemeId: mã định danh của chủ đề.</item>
    /// <item>ThemeName: tên của chủ đề.</item>
    /// <item>ThemeImageUrl: đường dẫn tới hình ảnh của chủ đề.</item>
    /// <item>ThemePath: đường dẫn của chủ đề.</item>
    /// </list> </summary>
    public class AiTheme : SelectedBindBase
    {
        [JsonProperty("theme_id")]
        public string ThemeId { set; get; }

        [JsonProperty("theme_name")]
        public string ThemeName { set; get; }

        [JsonProperty("theme_image_url")]
        public string ThemeImageUrl { set; get; }

        /// <summary>
        /// ThemePath has no JsonProperty and binds only to a "ThemePath" key. The snake_case names
        /// used by the other fields would not fill it.
        /// </summary>
        public string ThemePath { set; get; }
    }
}
