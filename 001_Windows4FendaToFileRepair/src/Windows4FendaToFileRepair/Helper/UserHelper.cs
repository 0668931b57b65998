// The paid state under the names the pages read it, answered by the licence stand-in (LicenseService).
using LicenseService;

namespace Windows4FendaToFileRepair.Helper
{
    public static class UserHelper
    {
        public static bool IsProLicense => License.IsPaid;

        public static bool IsLogin()
        {
            return License.IsLogin;
        }
    }

    public static class WebRequestHelper
    {
        /// <summary>
        /// Buys the goods: opens the buy address and asks the service to activate them, which it refuses.
        /// </summary>
        public static bool CpBuy(string goodsType)
        {
            Utils.LoadTxFormSafeUrl(AppConfigHelper.Instance.OpenRegisterAddress);
            return License.Activate(goodsType);
        }
    }
}
