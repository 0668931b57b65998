using System.Collections.Generic;

namespace Windows4FendaToFileRepair.Helper
{
    public static partial class AudioHelper
    {
        static readonly Dictionary<string, byte> Dic;

        public static void TryGetValue(string key, out int value)
        {
            value = 1;
        }

        /// <summary>
        /// Returns the shared dictionary itself, so a caller's changes are seen by every other
        /// caller.
        /// </summary>
        public static Dictionary<string, byte> GetAudioRepairDic()
        {
            return Dic;
        }

        public static string GetAudioRepairFilterFormat()
        {
            return AudioSafeExtension;
        }

        public static string GetAudioRepairSupportFormat()
        {
            return AudioExtension;
        }

        static AudioHelper()
        {
            // Keys are compared with FormatExtensionComparer. Two keys that compare equal throw
            // during type initialisation. Every value is 1, so membership is what matters.
            Dic = new Dictionary<string, byte>(FormatExtensionComparer.Instance)
            {
                    { ExtensionParameters.Aac, 1 },
                    { ExtensionParameters.Mp3, 1 },
                    { ExtensionParameters.M4a, 1 },
                    { ExtensionParameters.Wav, 1 },
                    { ExtensionParameters.Flac, 1 },
                    { ExtensionParameters.Ape, 1 },
                    { ExtensionParameters.Ogg, 1 },
                    { ExtensionParameters.Wma, 1 },
                    { ExtensionParameters.Oga, 1 }
            };
        }
    }
}
