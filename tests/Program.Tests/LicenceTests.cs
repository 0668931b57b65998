using Windows4FendaToFileRepair.Core;
using Windows4FendaToFileRepair.Helper;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The licence as the program reads it: unpaid, and a purchase is never activated.
    /// </summary>
    public class LicenceTests
    {
        [Fact]
        public void Buying_ActivatesNothing_AndTheProgramStaysFree()
        {
            // No browser here: an empty buy address opens nothing
            string buyAddress = AppConfigHelper.Instance.OpenRegisterAddress;
            AppConfigHelper.Instance.SetAppSettingValue("OpenRegisterAddress", string.Empty);
            try
            {
                Assert.False(WebRequestHelper.CpBuy("upgrade_cp_cloudenhance_yearly"));
            }
            finally
            {
                AppConfigHelper.Instance.SetAppSettingValue("OpenRegisterAddress", buyAddress);
            }
            Assert.False(UserHelper.IsProLicense);
            Assert.Equal(PageShowType.Free, FeatureActionHelper.GetShowPageTypeFunc());
            Assert.False(LoginHelp.Instance.IsLogin);
        }
    }
}
