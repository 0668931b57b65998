using LicenseService;
using Windows4FendaToFileRepair.Core;
using Windows4FendaToFileRepair.Helper;
using Xunit;

namespace Program.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void EveryPaidStateRead_AnswersUnpaid_AndActivationIsRefused()
        {
            Assert.False(License.Activate("upgrade_cp_cloudenhance_yearly"));

            Assert.False(UserHelper.IsProLicense);
            Assert.False(UserHelper.IsLogin());
            Assert.Equal("free", UserHelper.GetUserLoginStateString());
            Assert.Equal(PageShowType.Free, FeatureActionHelper.GetShowPageTypeFunc());
            Assert.False(LoginHelp.Instance.IsLogin);
            Assert.Empty(LoginHelp.Instance.AIResourceDic);
        }

        [Fact]
        public void PaidStateReads_FollowTheStandIn()
        {
            License.SetForTest(true, true);
            try
            {
                Assert.True(UserHelper.IsProLicense);
                Assert.Equal("paid", UserHelper.GetUserLoginStateString());
                Assert.Equal(PageShowType.Paid, FeatureActionHelper.GetShowPageTypeFunc());
                Assert.True(LoginHelp.Instance.IsLogin);
            }
            finally
            {
                License.SetForTest(false, false);
            }
        }
    }
}
