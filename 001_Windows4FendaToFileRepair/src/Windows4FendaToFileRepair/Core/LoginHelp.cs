// The account state of the AI pages, answered by the licence stand-in (LicenseService): logged out, no VIP resources.
using System.Collections.Generic;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Core
{
    public enum AIProductSize
    {
        Small,
        Large
    }

    public class LoginHelp
    {
        public static LoginHelp Instance { get; } = new LoginHelp();

        public bool IsLogin => LicenseService.License.IsLogin;

        public string UserName { get; set; }

        /// <summary>
        /// The signed-in account; null while logged out.
        /// </summary>
        public AccountCenterV3.Models.UserInfo CurrentUser { get; set; }

        /// <summary>
        /// The VIP level of the account per AI product size; empty while logged out.
        /// </summary>
        public Dictionary<int, UserSourceStrategyModel> AIResourceDic { get; } = new Dictionary<int, UserSourceStrategyModel>();

        public int AiImageUserCount { get; set; }

        public int AiVideoUserCount { get; set; }
    }
}
