using System.IO;
using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Helper
{
    public static class JsonHelper
    {
        /// <summary>
        /// Reads a JSON file into T; the default when it can't be read
        /// </summary>
        public static T ReadJsonFile<T>(string path)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
            }
            catch (IOException)
            {
                return default;
            }
            catch (JsonException)
            {
                return default;
            }
        }
    }
}
