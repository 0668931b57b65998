/*
 * Declares RenewBuyHelper with a static Init that takes a pid and an email.
 */
namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// 续费购买逻辑 Helper
    /// </summary>
    public class RenewBuyHelper
    {
        public static void Init(int pid, string email)
        {
        }
    }
}
