// Stand-in for the maker's licence, account and purchase service. It answers unpaid and logged out (so no
// credits or VIP resources), and refuses to activate any bought goods. Only a test may set another state.
namespace LicenseService
{
    public static class License
    {
        public static bool IsPaid { get; private set; }

        public static bool IsLogin { get; private set; }

        /// <summary>
        /// Activates bought goods: the service refuses every activation.
        /// </summary>
        public static bool Activate(string goods)
        {
            return false;
        }

        // Test hook: nothing in the program can reach it.
        internal static void SetForTest(bool isPaid, bool isLogin)
        {
            IsPaid = isPaid;
            IsLogin = isLogin;
        }
    }
}
