// Stand-in for the maker's licence, account and purchase service. It answers unpaid, logged out and
// no credits, and refuses every activation (a purchase or a sign-in). Only a test may set another state.
namespace LicenseService
{
    public static class License
    {
        public static bool IsPaid { get; private set; }

        public static bool IsLogin { get; private set; }

        public static int Credits { get; private set; }

        /// <summary>
        /// Activates the goods of a purchase or a sign-in: the service refuses every one.
        /// </summary>
        public static bool Activate(string goods)
        {
            return false;
        }

        // Test hook: nothing in the program can reach it.
        internal static void SetForTest(bool isPaid, bool isLogin, int credits)
        {
            IsPaid = isPaid;
            IsLogin = isLogin;
            Credits = credits;
        }
    }
}
