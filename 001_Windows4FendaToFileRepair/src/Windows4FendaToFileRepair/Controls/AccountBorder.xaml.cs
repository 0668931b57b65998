/*
 * Defines a Border-based control that exposes a UserInfo dependency property and a bubbling
 * AccountActionInvoked routed event. The static constructor registers both once per type, and the
 * instance property and event forward to those registrations.
 */
using AccountCenterV3.Models;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;


namespace Windows4FendaToFileRepair.Controls
{
  public partial class AccountBorder : Border 
	{
    public static readonly DependencyProperty UserInfoProperty;

    public static readonly RoutedEvent AccountActionInvokedEvent;

    [MethodImpl(MethodImplOptions.NoInlining)]
		static AccountBorder()
		{
			// The property is registered with no change callback, so setting UserInfo only stores
			// the value and runs no code in this class.
			UserInfoProperty = DependencyProperty.Register("UserInfo", typeof(UserInfo), typeof(AccountBorder), new PropertyMetadata((PropertyChangedCallback)null));
			// Bubble routing carries the event from the element that raises it up through its
			// ancestors.
			AccountActionInvokedEvent = EventManager.RegisterRoutedEvent("AccountActionInvoked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AccountBorder));
		}

    [MethodImpl(MethodImplOptions.NoInlining)]
		public AccountBorder()
		{
			this.InitializeComponent();
		}

		public UserInfo UserInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (UserInfo)base.GetValue(AccountBorder.UserInfoProperty);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.SetValue(AccountBorder.UserInfoProperty, value);
			}
		}

    public event RoutedEventHandler AccountActionInvoked
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      add
      {
        // Handlers are kept in the element's routed-handler store rather than a delegate field, so
        // they run when the routed event reaches this element.
        base.AddHandler(AccountBorder.AccountActionInvokedEvent, value);
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      remove
      {
        base.RemoveHandler(AccountBorder.AccountActionInvokedEvent, value);
      }
    }
	}
}
