/*
 * Shows a repair-type card whose picture follows the RepairType property and which reports clicks
 * as a single ClickAddFile routed event. Setting RepairType runs CallBack, which loads one of four
 * packed resource images into the NavigationImage brush declared in XAML. MainTitle, Description
 * and AddFileContent are plain dependency properties with no effect in this class. Both the
 * add-file button handler and a left-button release anywhere on the control raise the same event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Windows4FendaToFileRepair.Controls.Custom;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Controls
{
    /// <summary>
    /// 内容：第三方修复的内容提示
    /// </summary>
    public partial class AiOtherNavigationControl : Grid
    {
        /// <summary>
        /// Defaults to None; CallBack only runs when the value changes, so a control left at None
        /// keeps whatever image the XAML gives NavigationImage.
        /// </summary>
        public static readonly DependencyProperty RepairTypeProperty =
            DependencyProperty.Register("RepairType",
                      typeof(RepairType),
                      typeof(AiOtherNavigationControl),
                      new PropertyMetadata(RepairType.None, CallBack));


        /// <summary>
        /// MainTitle, Description and AddFileContent share OnValueChanged, whose body is empty, so
        /// setting them runs no code in this class.
        /// </summary>
        public static readonly DependencyProperty MainTitleProperty =
            DependencyProperty.Register("MainTitle",
                typeof(string),
                typeof(AiOtherNavigationControl),
                new PropertyMetadata(string.Empty, OnValueChanged));

        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register(nameof(Description),
                typeof(string),
                typeof(AiOtherNavigationControl),
                new PropertyMetadata(string.Empty, OnValueChanged));

        public static readonly DependencyProperty AddFileContentProperty =
            DependencyProperty.Register(nameof(AddFileContent),
                typeof(string),
                typeof(AiOtherNavigationControl),
                new PropertyMetadata(string.Empty, OnValueChanged));

        /// <summary>
        /// Direct routing means the event is raised only on this control, so handlers must be
        /// attached to the instance itself, not to an ancestor.
        /// </summary>
        public static readonly RoutedEvent ClickAddFileEvent = EventManager.RegisterRoutedEvent("ClickAddFile",
            RoutingStrategy.Direct,
            typeof(RoutedEventHandler),
            typeof(AiOtherNavigationControl));

        /// <summary>
        /// Absolute pack URIs into the application's resources, one for each RepairType case
        /// handled in CallBack.
        /// </summary>
        private const string VideoRepair = "pack://application:,,,/Themes/Images/Repair/selected_video_repair.png";
        private const string PhotoRepair = "pack://application:,,,/Themes/Images/Repair/selected_photo_repair.jpg";
        private const string DocRepair = "pack://application:,,,/Themes/Images/Repair/selected_doc_repair.jpg";
        private const string AudioRepair = "pack://application:,,,/Themes/Images/Repair/selected_audio_repair.jpg";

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
        public string AddFileContent
        {
            get => (string)GetValue(AddFileContentProperty);
            set => SetValue(AddFileContentProperty, value);
        }

        public event RoutedEventHandler ClickAddFile
        {
            add { this.AddHandler(ClickAddFileEvent, value); }
            remove { this.RemoveHandler(ClickAddFileEvent, value); }
        }


        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
           
        }

        private static void CallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AiOtherNavigationControl obj = (AiOtherNavigationControl)d;
            // The type pattern unboxes NewValue and exits for anything that is not a RepairType.
            if (!(e.NewValue is RepairType type))
            {
                return;
            }
            // None, or any value without a case, leaves the image as it was, so changing Photo to
            // None still shows the photo image.
            switch (type)
            {
                case RepairType.Video:  
                    obj.NavigationImage.ImageSource = new BitmapImage(new Uri(VideoRepair));
                    break;

                case RepairType.Photo: 
                    obj.NavigationImage.ImageSource = new BitmapImage(new Uri(PhotoRepair));
                    break;

                case RepairType.Doc:  
                    obj.NavigationImage.ImageSource = new BitmapImage(new Uri(DocRepair));
                    break;

                case RepairType.Audio:  
                    obj.NavigationImage.ImageSource = new BitmapImage(new Uri(AudioRepair));
                    break;
            }

        }

        public AiOtherNavigationControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gate for SetMouseAction; while false, the title colour is never changed.
        /// </summary>
        private bool isHoverValue;

        /// <summary>
        /// isOpen true picks the KeyBlue14 brush, false picks Grey_10; TryFindResource returns null
        /// for a missing key, which would assign a null Foreground.
        /// </summary>
        private void SetMouseAction(bool isOpen)
        {
            if (!isHoverValue)
                return;
            if (isOpen)
                this.MainTitleTb.Foreground = (Brush)Application.Current.TryFindResource("KeyBlue14");
            else
                this.MainTitleTb.Foreground = (Brush)Application.Current.TryFindResource("Grey_10");
        }

     

        /// <summary>
        /// The button click and a left-button release both raise the same ClickAddFile event, so
        /// subscribers cannot tell which one triggered it.
        /// </summary>
        private void AddFile_OnClick(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(ClickAddFileEvent));
        }

        private void Control_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(ClickAddFileEvent));
        }
    }
}
