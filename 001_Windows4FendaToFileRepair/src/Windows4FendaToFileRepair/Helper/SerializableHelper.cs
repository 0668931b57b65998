
/*
 * Extension methods that call the SerializeJson and DerializeJson overloads taking JsonSettings
 * with fixed options. All three use spaced output, with lowercase names by default and CapCase
 * names in SerializeJsonCaseName.
 */
namespace Windows4FendaToFileRepair.Helper
{
    public static class SerializableHelper
        {
            public static string SerializeJson(this object obj)
            {
                JsonSettings jsonSetting = new JsonSettings();
                jsonSetting.UseSpace = true;
                jsonSetting.TextCase = TextCase.LowerCase;
                return obj.SerializeJson(jsonSetting);
            }
    
            public static string SerializeJsonCaseName(this object obj)
            {
                JsonSettings jsonSetting = new JsonSettings();
                jsonSetting.UseSpace = true;
                jsonSetting.TextCase = TextCase.CapCase;
                return obj.SerializeJson(jsonSetting);
            }
    
            /// <summary>
            /// Uses the same LowerCase and spacing settings as SerializeJson, not the CapCase
            /// settings of SerializeJsonCaseName.
            /// </summary>
            public static T DerializeJson<T>(this string json) where T : class
            {
                JsonSettings jsonSetting = new JsonSettings();
                jsonSetting.UseSpace = true;
                jsonSetting.TextCase = TextCase.LowerCase;
                return json.DerializeJson<T>(jsonSetting);
            }
        }
}
