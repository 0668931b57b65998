/*
 * A navigation tile built on a WPF Grid. Its state lives in dependency properties: RepairType,
 * which defaults to RepairType.None, and three strings, MainTitle, Description and AddFileContent,
 * which default to string.Empty. It also declares a direct routed event, ClickAddFile. Four pack
 * URIs name a selected-state image for each repair kind. Values reach the change callbacks through
 * the property system, so bindings and styles trigger them without passing through the CLR
 * wrappers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Controls
{
    /// <summary>
    /// FileRepairNavigationControl.xaml 的交互逻辑
    /// </summary>
    public partial class FileRepairNavigationControl : Grid
    {
        #region Constants

        /// <summary>
        /// These pack URIs resolve to resources compiled into the application assembly. The video
        /// image is a .png and the other three are .jpg, so each extension must match the
        /// resource's real file name.
        /// </summary>
        private const string VideoRepair = "pack://application:,,,/Themes/Images/Repair/selected_video_repair.png";

        private const string PhotoRepair = "pack://application:,,,/Themes/Images/Repair/selected_photo_repair.jpg";

        private const string DocRepair = "pack://application:,,,/Themes/Images/Repair/selected_doc_repair.jpg";

        private const string AudioRepair = "pack://application:,,,/Themes/Images/Repair/selected_audio_repair.jpg";

        #endregion Constants

        #region RepairType

        /// <summary>
        /// This uses plain PropertyMetadata without layout flags, so a change does not by itself
        /// re-measure or re-render the control.
        /// </summary>
        public static readonly DependencyProperty RepairTypeProperty = DependencyProperty.Register(nameof(RepairType), typeof(RepairType), typeof(FileRepairNavigationControl), new PropertyMetadata(RepairType.None, RepairTypePropertyChangedCallback));

        public RepairType RepairType
        {
            get
            {
                return (RepairType)GetValue(RepairTypeProperty);
            }
            set
            {
                SetValue(RepairTypeProperty, value);
            }
        }

        private void Set_RepairType(bool isMouseEnter)
        {

        }

        private void SetHoverState(bool isMouseEnter)
        {

        }

        #endregion RepairType

        #region MainTitle

        public static readonly DependencyProperty MainTitleProperty = DependencyProperty.Register(nameof(MainTitle), typeof(string), typeof(FileRepairNavigationControl), new PropertyMetadata(string.Empty, MainTitlePropertyChangedCallback));

        public string MainTitle
        {
            get
            {
                return (string)GetValue(MainTitleProperty);
            }
            set
            {
                SetValue(MainTitleProperty, value);
            }
        }

        #endregion MainTitle

        #region Description

        /// <summary>
        /// Description and AddFileContent register the same callback as MainTitle, so a change to
        /// any of the three strings arrives in MainTitlePropertyChangedCallback. The callback can
        /// tell them apart through e.Property.
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register(nameof(Description), typeof(string), typeof(FileRepairNavigationControl), new PropertyMetadata(string.Empty, MainTitlePropertyChangedCallback));

        public string Description
        {
            get
            {
                return (string)GetValue(DescriptionProperty);
            }
            set
            {
                SetValue(DescriptionProperty, value);
            }
        }

        #endregion Description

        #region AddFileContent

        public static readonly DependencyProperty AddFileContentProperty = DependencyProperty.Register(nameof(AddFileContent), typeof(string), typeof(FileRepairNavigationControl), new PropertyMetadata(string.Empty, MainTitlePropertyChangedCallback));

        public string AddFileContent
        {
            get
            {
                return (string)GetValue(AddFileContentProperty);
            }
            set
            {
                SetValue(AddFileContentProperty, value);
            }
        }

        #endregion AddFileContent

        #region Events

        #region ClickAddFile

        /// <summary>
        /// RoutingStrategy.Direct means the event neither bubbles nor tunnels. A handler must be
        /// attached to this element itself, because one on an ancestor will not see it.
        /// </summary>
        public static readonly RoutedEvent ClickAddFileEvent = EventManager.RegisterRoutedEvent("ClickAddFile", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(FileRepairNavigationControl));

        public event RoutedEventHandler ClickAddFile
        {
            add
            {
                // AddHandler keeps the delegate in the element's routed-event handler store rather
                // than in a field. Handlers run only when RaiseEvent is called with
                // ClickAddFileEvent.
                AddHandler(ClickAddFileEvent, value);
            }
            remove
            {
                RemoveHandler(ClickAddFileEvent, value);
            }
        }
        #endregion

        #endregion Events

        #region PropertyChangedCallback Methods
        private static void MainTitlePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

        }
        private static void RepairTypePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

        }

        #endregion

        public FileRepairNavigationControl()
        {
            // Named parts and event hookups declared in the markup exist only after this call
            // returns.
            InitializeComponent();
        }
        #region Event Handlers

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {

        }

        private void NavigationOption_OnClick(object sender, MouseButtonEventArgs e)
        {

        }

        private void Add_OnClick(object sender, RoutedEventArgs e)
        {

        }
        #endregion Event Handlers

        #region Private method

        private void ChangeImg(FrameworkElement item)
        {

        }
        #endregion Private method
    }
}
