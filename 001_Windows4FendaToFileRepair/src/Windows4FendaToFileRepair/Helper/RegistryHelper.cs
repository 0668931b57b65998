/*
 * Reads and writes values under a per-application key in HKEY_CURRENT_USER, built from a fixed
 * SOFTWARE path plus Utils.AppName. It also offers generic read and write helpers for any root key
 * and two read-only probes of machine and theme settings. Value names come from key.ToString(), so
 * enum members and strings both work as names. Three names are loaded from XMText when the class
 * is first used, and they back the registration check.
 */
using Microsoft.Win32;

namespace Windows4FendaToFileRepair.Helper
{
    public static class RegistryHelper
            {
                /// <summary>
                /// These value names are resolved once, at type initialization, and are not read
                /// again.
                /// </summary>
                private static readonly string never_access_question = XMText.Instance.GetValue(28892);

                private static readonly string claim_code = XMText.Instance.GetValue(28844);

                private static readonly string email = XMText.Instance.GetValue(28950);

                /// <summary>
                /// Returns true only when the stored value equals the string "true" exactly,
                /// case-sensitively; a missing key, a missing value, or any other text or type
                /// gives false.
                /// </summary>
                public static bool IsNeverAccess<T>(T key)
                {
                    return "true".Equals(ReadKey(key));
                }
    
                /// <summary>
                /// Both the email value and the claim-code value must exist; their content is not
                /// examined.
                /// </summary>
                public static bool IsHasRegisteredKey()
                {
                    var emailFilter = RegistryHelper.ReadKey(RegistryHelper.email);
                    var isNeedRigest = RegistryHelper.ReadKey(RegistryHelper.claim_code);
    
                    return emailFilter != null && isNeedRigest != null;
                }
    
                /// <summary>
                /// Stores CacheData.ApplicationGUID as text under the given name; CreateSubKey
                /// opens the application key, or creates it when it is missing.
                /// </summary>
                public static void WriteKey<T>(T key)
                {
                    RegistryKey root = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\PeldaBex\" + Utils.AppName);
    
                    string subkey = key.ToString();
                    root.SetValue(subkey, CacheData.ApplicationGUID.ToString());
                }
    
                /// <summary>
                /// The caller picks the RegistryValueKind, so the same name can be stored, for
                /// example, as a DWord or as a String.
                /// </summary>
                public static void WriteKey<T>(T key, object value, RegistryValueKind kind)
                {
                    RegistryKey root = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\PeldaBex\" + Utils.AppName);
    
                    string subkey = key.ToString();
                    root.SetValue(subkey, value, kind);
                }
    
                /// <summary>
                /// Opens the key read-only and returns null when the application key has never been
                /// created; otherwise it returns the raw stored object, which is null for an absent
                /// value.
                /// </summary>
                public static object ReadKey<T>(T key)
                {
                    RegistryKey root = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\PeldaBex\" + Utils.AppName);
    
                    if (root == null)
                    {
                        return null;
                    }
    
                    string subkey = key.ToString();
    
                    var value_string = root.GetValue(subkey);
    
                    root.Close();
                    root.Dispose();
    
                    return value_string;
                }
    
                // 读取
                public static string GetRegistryData(RegistryKey root, string subkey, string name)
                {
                    RegistryKey newkey = root.OpenSubKey(subkey);
                    // 判断指令码中指定的子键路径是否存在
                    if (newkey == null)
                    {
                        return null;
                    }
                    else
                    {
                        string str_value = newkey.GetValue(name)?.ToString();
                        newkey.Close();
                        return str_value;
                    }
                }
    
                // 写入
                public static void SetRegistryData(RegistryKey root, string subkey, string name, string value)
                {
                    RegistryKey newkey = root.CreateSubKey(subkey);
                    newkey.SetValue(name, value);
                    newkey.Close();
                }
    
    
                /// <summary>
                /// Passing false to DeleteValue makes an absent value a no-op instead of an
                /// exception.
                /// </summary>
                public static void DeleteKey<T>(T key)
                {
                    RegistryKey root = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\PeldaBex\" + Utils.AppName);
    
                    var keyString = key.ToString();
                    root.DeleteValue(keyString, false);
                }
    
                /// <summary>
                /// Reads TaskBarDesign under HKEY_LOCAL_MACHINE. A missing key gives false, a
                /// missing value gives true, and a present value gives true only when its text is
                /// "2".
                /// </summary>
                public static bool IsRegTaskbar()
                {
                    var hkml = Registry.LocalMachine;
                    var software = hkml.OpenSubKey(@"SOFTWARE\Windows4DiGit-Up");
                    if (software == null)
                    {
                        return false;
                    }
    
                    var TaskBarDesign = software.GetValue(@"TaskBarDesign");
                    if (TaskBarDesign != null)
                    {
                        if (TaskBarDesign.ToString() == "2")
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                        /*
                         * 大写的“1”对应Windows7及Windows8系统；
                        大写的“2”对应Windows10系统；
                        没有写入该键值或为空对应Windows7、Windows8及Windows10系统；
                         */
                    }
    
                    return true;
                }
    
                /// <summary>
                /// Returns false only when the value reads "0"; a missing key or a missing value
                /// both count as the light theme.
                /// </summary>
                public static bool IsUseLightTheme()
                {
                    //HKEY_CURRENT_USER\SOFTWARE\Microsoft\Windows\CurrentVersion\Themes\Personalize\SystemUsesLightTheme 1
                    //0 暗色
                    //1 亮色
                    var hkcu = Registry.CurrentUser;
                    var software = hkcu.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Themes\Personalize");
                    if (software == null)
                    {
                        return true;
                    }
    
                    var isDarkTheme = software.GetValue(@"SystemUsesLightTheme");
                    if (isDarkTheme != null)
                    {
                        if (isDarkTheme.ToString() == "0")
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                        /*
                         * "0" 对应暗色
                        "1" 对应亮色；
                       
                         */
                    }
    
                    return true;
                }
            }
}
