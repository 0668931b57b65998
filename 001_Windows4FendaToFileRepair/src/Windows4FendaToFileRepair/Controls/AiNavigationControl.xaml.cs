/*
 * A WPF navigation tile, built on a Grid, that shows a title, a description and an animated image,
 * and raises a ClickStarted routed event when a mouse handler wired in XAML fires. Changes to
 * MainTitle, Description and Content push the text into the named TextBlocks. ImagePath and IsAuto
 * each have a change callback that can load the image through XamlAnimatedGif. The two callbacks
 * share the _loaded flag, so one does not reload an image the other has already applied for the
 * current path.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using Windows4FendaToFileRepair.Models;
using XamlAnimatedGif;

namespace Windows4FendaToFileRepair.Controls;

/// <summary>
/// AiNavigationControl.xaml 的交互逻辑
/// </summary>
public partial class AiNavigationControl : Grid
{
    // Using a DependencyProperty as the backing store for RepairType.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty RepairTypeProperty =
        DependencyProperty.Register(nameof(RepairType), typeof(RepairType), typeof(AiNavigationControl),
            new PropertyMetadata(RepairType.None, RepairTypeChanged));

    /// <summary>
    /// MainTitle, Description and Content share one callback that rewrites both the title and the
    /// description text whichever property changed, so a Content change only refreshes those two
    /// texts.
    /// </summary>
    public static readonly DependencyProperty MainTitleProperty = DependencyProperty.Register(nameof(MainTitle),
        typeof(string), typeof(AiNavigationControl), new PropertyMetadata(string.Empty, PropertyChangedCallback));

    public static readonly DependencyProperty DescriptionProperty =
        DependencyProperty.Register("Description", typeof(string), typeof(AiNavigationControl),
            new PropertyMetadata(string.Empty, PropertyChangedCallback));

    /// <summary>
    /// ColorMainTitle and ColorDescription have no change callback, so nothing in this class reacts
    /// when they change.
    /// </summary>
    public static readonly DependencyProperty ColorMainTitleProperty =
        DependencyProperty.Register(nameof(ColorMainTitle), typeof(string), typeof(AiNavigationControl),
            new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty ColorDescriptionProperty = DependencyProperty.Register(
        nameof(ColorDescription), typeof(string), typeof(AiNavigationControl), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(nameof(Content),
        typeof(string), typeof(AiNavigationControl), new PropertyMetadata(string.Empty, PropertyChangedCallback));

    /// <summary>
    /// With the Direct strategy the event is raised on this control only and does not bubble or
    /// tunnel.
    /// </summary>
    public static readonly RoutedEvent ClickStartedEvent = EventManager.RegisterRoutedEvent("ClickStarted",
        RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(AiNavigationControl));
    public static readonly DependencyProperty ImagePathProperty =
        DependencyProperty.Register(nameof(ImagePath), typeof(string), typeof(AiNavigationControl),
            new PropertyMetadata(string.Empty, ImagePathChanged));

    /// <summary>
    /// Binds two-way by default, so a binding on IsAuto needs no explicit Mode to write back.
    /// </summary>
    public static readonly DependencyProperty IsAutoProperty = DependencyProperty.Register(nameof(IsAuto),
        typeof(bool), typeof(AiNavigationControl),
        new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
            IsAutoChanged));

    private const string VideoEnhance = "pack://application:,,,/Themes/Images/Repair/main_video_enhance.png";
    private const string PhotoEnhance = "pack://application:,,,/Themes/Images/Repair/main_photo_enhance.png";

    /// <summary>
    /// True once NavigationImage has been given a source URI for the current ImagePath; every
    /// ImagePath change resets it.
    /// </summary>
    private bool _loaded;

    public AiNavigationControl()
    {
        InitializeComponent();
    }

    public RepairType RepairType
    {
        get => (RepairType)GetValue(RepairTypeProperty);
        set => SetValue(RepairTypeProperty, value);
    }

    public string MainTitle
    {
        get => (string)GetValue(MainTitleProperty);
        set => SetValue(MainTitleProperty, value);
    }

    public string Description
    {
        get => (string)GetValue(DescriptionProperty);
        set => SetValue(DescriptionProperty, value);
    }

    public string ColorMainTitle
    {
        get => (string)GetValue(ColorMainTitleProperty);
        set => SetValue(ColorMainTitleProperty, value);
    }

    public string ColorDescription
    {
        get => (string)GetValue(ColorDescriptionProperty);
        set => SetValue(ColorDescriptionProperty, value);
    }

    public string Content
    {
        get => (string)GetValue(ContentProperty);
        set => SetValue(ContentProperty, value);
    }

    public event RoutedEventHandler ClickStarted
    {
        add => this.AddHandler(ClickStartedEvent, value);
        remove => this.RemoveHandler(ClickStartedEvent, value);
    }

    public string ImagePath
    {
        get => (string)GetValue(ImagePathProperty);
        set => SetValue(ImagePathProperty, value);
    }

    public bool IsAuto
    {
        get => (bool)GetValue(IsAutoProperty);
        set => SetValue(IsAutoProperty, value);
    }

    private static void RepairTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not AiNavigationControl control)
            return;
        // Any change of RepairType shows FileEnhanceBorder, including a change back to None,
        // because the new value is never examined.
        control.FileEnhanceBorder.Visibility = Visibility.Visible;
    }

    private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Returns without doing anything while the named TextBlocks do not yet exist.
        if (d is not AiNavigationControl control || control.MainTitleTb == null || control.DescriptionTb == null)
            return;
        control.MainTitleTb.Text = (string)control.GetValue(MainTitleProperty);
        control.DescriptionTb.Text = (string)control.GetValue(DescriptionProperty);
    }

    private static void ImagePathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not AiNavigationControl control)
            return;
        // The flag is cleared before the IsAuto check, so in auto mode the new path stays unloaded
        // and IsAutoChanged can load it later.
        control._loaded = false;
        if (control.IsAuto)
            return;

        // Clears any video so that only the image is shown.
        control.NavigationVideoImage.VideoPath = null;
        var path = (e.NewValue ?? string.Empty).ToString();
        // A null or empty path, or one that cannot form a URI, returns with _loaded still false. A
        // relative string such as "Images/a.gif" is accepted as a relative URI.
        if (path.Length == 0 || !Uri.TryCreate(path, UriKind.RelativeOrAbsolute, out var uri))
            return;
        AnimationBehavior.SetSourceUri(control.NavigationImage, uri);
        control._loaded = true;
    }

    private static void IsAutoChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not AiNavigationControl control)
            return;
        // While the control is collapsed, or in auto mode with an image already showing, this only
        // stops the video and loads nothing.
        if (control.Visibility == Visibility.Collapsed ||
            control.IsAuto && control.NavigationImage.Source != null)
        {
            control.NavigationVideoImage.VideoPath = null;
            return;
        }

        var path = control.ImagePath;
        // This loads only a path that has not yet been applied. For example, if ImagePath is set
        // while IsAuto is true, _loaded stays false, and switching IsAuto back to false loads it
        // here.
        if (control._loaded || string.IsNullOrEmpty(path) ||
            !Uri.TryCreate(path, UriKind.RelativeOrAbsolute, out var uri))
            return;
        AnimationBehavior.SetSourceUri(control.NavigationImage, uri);
        control._loaded = true;
    }

    /// <summary>
    /// Re-raises the mouse click as ClickStarted, using the clicked element as Source so that
    /// handlers can tell which part was pressed.
    /// </summary>
    private void ClickStartedHandel(object sender, MouseButtonEventArgs e)
    {
        var arg = new RoutedEventArgs()
        {
            RoutedEvent = ClickStartedEvent,
            Source = sender
        };
        this.RaiseEvent(arg);
    }
}
