// Stand-in for the maker's AccountCenterV3 account library: the signed-in user and the logger it writes to.
using System;

namespace AccountCenterV3.Models
{
    public class UserInfo
    {
        public string Email { get; set; }

        public long WPSUserID { get; set; }

        public string UserStatus { get; set; }

        public string CampaignCode { get; set; }
    }
}

namespace AccountCenterV3.Services.Interfaces
{
    public interface ILogger
    {
        void Debug(string message);

        void Error(string message, Exception ex = null);

        void Info(string message);

        void Warn(string message);
    }
}
