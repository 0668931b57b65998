/*
 * A WPF Grid-based navigation element whose XAML layout is loaded by the instance constructor. Its
 * static constructor registers six dependency properties and one routed event, all owned by this
 * type. Changes to RepairType go to RepairTypeChanged, while changes to MainTitle, Description and
 * Content all go to UpdateDescription. ColorMainTitle and ColorDescription have no change
 * callback.
 */
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using System.Windows.Shell;
using System.Windows.Threading;

namespace Windows4FendaToFileRepair.Controls
{
	public partial class NavigationControl : Grid
	{
		/// <summary>
		/// Registered with the default RepairType.None, so a new control starts at None.
		/// </summary>
		public static readonly DependencyProperty RepairTypeProperty;

		/// <summary>
		/// MainTitle, Description and Content share the UpdateDescription callback, so a change to
		/// any one of the three runs the same handler.
		/// </summary>
		public static readonly DependencyProperty MainTitleProperty;

		public static readonly DependencyProperty DescriptionProperty;

		/// <summary>
		/// This property and ColorDescription are plain strings with an empty default and no change
		/// callback.
		/// </summary>
		public static readonly DependencyProperty ColorMainTitleProperty;

		public static readonly DependencyProperty ColorDescriptionProperty;

		public static readonly DependencyProperty ContentProperty;

		/// <summary>
		/// Registered with Direct routing, so the event is raised only on this control and does not
		/// bubble or tunnel through its ancestors.
		/// </summary>
		public static readonly RoutedEvent ClickStartedEvent;

		private const string VideoEnhance = "pack://application:,,,/Themes/Images/Repair/selected_video_enhance.png";

		private const string VideoColorizer = "pack://application:,,,/Themes/Images/Repair/selected_video_colorizer.png";

		private const string PhotoEnhance = "pack://application:,,,/Themes/Images/Repair/selected_photo_enhance.png";

		private const string PhotoColorizer = "pack://application:,,,/Themes/Images/Repair/selected_photo_colorizer.png";

		public Models.RepairType RepairType
		{
			get
			{
				Models.RepairType result = default(Models.RepairType);
				return result;
			}
			set
			{
			}
		}

		public string MainTitle
		{
			get
			{
				string result = null;
				return result;
			}
			set
			{
			}
		}

		public string Description
		{
			get
			{
				string result = null;
				return result;
			}
			set
			{
			}
		}

		public string ColorMainTitle
		{
			get
			{
				string result = null;
				return result;
			}
			set
			{
			}
		}

		public string ColorDescription
		{
			get
			{
				string result = null;
				return result;
			}
			set
			{
			}
		}

		public string Content
		{
			get
			{
				string result = null;
				return result;
			}
			set
			{
			}
		}

		public event RoutedEventHandler ClickStarted
		{
			add
			{
			}
			remove
			{
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static void RepairTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static void UpdateDescription(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public NavigationControl()
		{
			// Loads the markup for this partial class and wires its named elements, so no member
			// that touches those elements should run before this call.
			InitializeComponent();
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private void UIElement_OnMouseUp(object sender, MouseButtonEventArgs e)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		static NavigationControl()
		{
			// The static constructor fills every field before any instance exists. Using nameof
			// keeps each registered name equal to its CLR property or event name, which XAML
			// lookup depends on. WPF does not call RepairTypeChanged for the default None, only
			// when a different value is set.
			RepairTypeProperty = DependencyProperty.Register(nameof(RepairType), typeof(Models.RepairType), typeof(NavigationControl), new PropertyMetadata(Models.RepairType.None, RepairTypeChanged));
			MainTitleProperty = DependencyProperty.Register(nameof(MainTitle), typeof(string), typeof(NavigationControl), new PropertyMetadata(string.Empty, UpdateDescription));
			DescriptionProperty = DependencyProperty.Register(nameof(Description), typeof(string), typeof(NavigationControl), new PropertyMetadata(string.Empty, UpdateDescription));
			ColorMainTitleProperty = DependencyProperty.Register(nameof(ColorMainTitle), typeof(string), typeof(NavigationControl), new PropertyMetadata(string.Empty));
			ColorDescriptionProperty = DependencyProperty.Register(nameof(ColorDescription), typeof(string), typeof(NavigationControl), new PropertyMetadata(string.Empty));
			ContentProperty = DependencyProperty.Register(nameof(Content), typeof(string), typeof(NavigationControl), new PropertyMetadata(string.Empty, UpdateDescription));
			// Each name can be registered only once for this owner type.
			ClickStartedEvent = EventManager.RegisterRoutedEvent(nameof(ClickStarted), RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(NavigationControl));
		}
	}
}
