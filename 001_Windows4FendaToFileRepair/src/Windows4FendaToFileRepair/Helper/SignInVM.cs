// Stand-in for the maker's sign-in service and window: it refuses every sign-in, so the success action never runs.
using System;
using System.Windows;
using System.Windows.Controls;
using CYSAREX.Language;

namespace Windows4FendaToFileRepair.Helper
{
    public class UserModel
    {
        public string Email { get; set; }
    }

    public class SignInVM
    {
        public Action<UserModel> SignInSuccessAction { get; set; }
    }

    public class SignInV : Window
    {
        public SignInV()
        {
            Content = new TextBlock { Text = LanguageManager.Instance["SignIn_Unavailable"], Margin = new Thickness(24) };
        }
    }
}
