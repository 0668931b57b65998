/*
 * Hosts the enhancement settings panel, where a file's repair type, multiplier, cloud resolution,
 * output size and export path are chosen, and exposes each as a two-way dependency property for a
 * parent page. Changes flow in through property-changed callbacks, which keep the list items'
 * IsSelected flags and CloudResolution in step with each other. Programmatic updates set
 * m_IsPreProfessionModelSetIgnoreEvent around their writes so that the resolution callbacks do not
 * overwrite the value being applied. The three popup buttons each settle the settings, set
 * PreRepairStatus to Pararm and raise ClickAllConfig so the host can continue. ChangRepairSpB
 * switches panel visibility by repair type, both on load and whenever RepairType changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.Properties;

namespace Windows4FendaToFileRepair.Controls
{
    /// <summary>
    /// EnhanceConfigView.xaml 的交互逻辑
    /// </summary>
    public partial class EnhanceConfigView : UserControl
    {
        /// <summary>
        /// Direct routing means only handlers attached to this control itself receive
        /// ClickAllConfig; it does not bubble to ancestors.
        /// </summary>
        public static readonly RoutedEvent ClickAllConfigEvent = EventManager.RegisterRoutedEvent("ClickAllConfig", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(EnhanceConfigView));
        /// <summary>
        /// CLR wrapper so XAML and code can subscribe with += or with a ClickAllConfig attribute.
        /// </summary>
        public event RoutedEventHandler ClickAllConfig
        {
            add { AddHandler(ClickAllConfigEvent, value); }
            remove { RemoveHandler(ClickAllConfigEvent, value); }
        }

        /// <summary>
        /// Defaults to EnhanceModel.None and binds two-way; its callback has an empty body, but
        /// ExportPathChanged writes this property back to None.
        /// </summary>
        public static readonly DependencyProperty ModelProperty = DependencyProperty.Register("Model", typeof(EnhanceModel), typeof(EnhanceConfigView), new FrameworkPropertyMetadata(EnhanceModel.None, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(HandleModelPropertyChanged)));
        public EnhanceModel Model
        {
            get { return (EnhanceModel)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }


        /// <summary>
        /// Shares HandleModelPropertyChanged, which has an empty body, so replacing this collection
        /// causes no extra work here. The default collection in the metadata is a single instance
        /// shared by every view that doesn't set its own.
        /// </summary>
        public static readonly DependencyProperty MdsItemsSourceProperty = DependencyProperty.Register("MdsItemsSource", typeof(ObservableCollection<EnhanceMdsModel>), typeof(EnhanceConfigView), new FrameworkPropertyMetadata(new ObservableCollection<EnhanceMdsModel>(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(HandleModelPropertyChanged)));
        public ObservableCollection<EnhanceMdsModel> MdsItemsSource
        {
            get { return (ObservableCollection<EnhanceMdsModel>)GetValue(MdsItemsSourceProperty); }
            set { SetValue(MdsItemsSourceProperty, value); }
        }

        /// <summary>
        /// Multiplier and ItemsSource share one callback, so changing either one re-syncs the
        /// IsSelected flags of the multiplier list items.
        /// </summary>
        public static readonly DependencyProperty MultiplierProperty = DependencyProperty.Register("Multiplier", typeof(Multiplier), typeof(EnhanceConfigView), new FrameworkPropertyMetadata(Multiplier.None, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(HandleItemsSourcePropertyChanged)));
        public Multiplier Multiplier
        {
            get { return (Multiplier)GetValue(MultiplierProperty); }
            set { SetValue(MultiplierProperty, value); }
        }

        /// <summary>
        /// As with MdsItemsSource, the default collection given in the metadata is shared across
        /// all instances that leave it unset.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(ObservableCollection<MultiplierModel>), typeof(EnhanceConfigView), new FrameworkPropertyMetadata(new ObservableCollection<MultiplierModel>(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(HandleItemsSourcePropertyChanged)));
        public ObservableCollection<MultiplierModel> ItemsSource
        {
            get { return (ObservableCollection<MultiplierModel>)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Defaults to X2. Both this property and the items collection below route to
        /// HandleCloudResolutionChanged, which can write CloudResolution back from the selected
        /// item.
        /// </summary>
        public static readonly DependencyProperty CloudResolutionProperty = DependencyProperty.Register("CloudResolution", typeof(CloudResolutionType), typeof(EnhanceConfigView), new FrameworkPropertyMetadata(CloudResolutionType.X2, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(HandleCloudResolutionChanged)));
        public CloudResolutionType CloudResolution { get { return (CloudResolutionType)GetValue(CloudResolutionProperty); } set { SetValue(CloudResolutionProperty, value); } }

        /// <summary>
        /// A new collection instance must be assigned, not mutated in place, for
        /// HandleCloudResolutionChanged to run; the button handlers rely on this.
        /// </summary>
        public static readonly DependencyProperty CloudResolutionItemsSourceProperty = DependencyProperty.Register("CloudResolutionItemsSource", typeof(ObservableCollection<CloudResolutionModel>), typeof(EnhanceConfigView), new FrameworkPropertyMetadata(new ObservableCollection<CloudResolutionModel>(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(HandleCloudResolutionChanged)));
        public ObservableCollection<CloudResolutionModel> CloudResolutionItemsSource
        {
            get { return (ObservableCollection<CloudResolutionModel>)GetValue(CloudResolutionItemsSourceProperty); }
            set { SetValue(CloudResolutionItemsSourceProperty, value); }
        }

        /// <summary>
        /// Width and height start at 0, so until they are bound, neither matches any
        /// CloudResolutionModel size in the resolution callbacks.
        /// </summary>
        public static readonly DependencyProperty ResolutionWidthProperty = DependencyProperty.Register("ResolutionWidth", typeof(int), typeof(EnhanceConfigView), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(HandleResolutionWidthChanged)));
        public int ResolutionWidth
        {
            get { return (int)GetValue(ResolutionWidthProperty); }
            set { SetValue(ResolutionWidthProperty, value); }
        }

        /// <summary>
        /// WaterResolutionWidth and WaterResolutionHeight share HandleWaterResolutionChanged and
        /// are matched against item sizes as a pair.
        /// </summary>
        public static readonly DependencyProperty WaterResolutionWidthProperty = DependencyProperty.Register("WaterResolutionWidth", typeof(int), typeof(EnhanceConfigView), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(HandleWaterResolutionChanged)));
        public int WaterResolutionWidth
        {
            get { return (int)GetValue(WaterResolutionWidthProperty); }
            set { SetValue(WaterResolutionWidthProperty, value); }
        }

        public static readonly DependencyProperty ResolutionHeightProperty = DependencyProperty.Register("ResolutionHeight", typeof(int), typeof(EnhanceConfigView), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(HandleResolutionHeightChanged)));
        public int ResolutionHeight
        {
            get { return (int)GetValue(ResolutionHeightProperty); }
            set { SetValue(ResolutionHeightProperty, value); }
        }

        public static readonly DependencyProperty WaterResolutionHeightProperty = DependencyProperty.Register("WaterResolutionHeight", typeof(int), typeof(EnhanceConfigView), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(HandleWaterResolutionChanged)));
        public int WaterResolutionHeight
        {
            get { return (int)GetValue(WaterResolutionHeightProperty); }
            set { SetValue(WaterResolutionHeightProperty, value); }
        }

        /// <summary>
        /// Defaults to None. Each change calls ChangRepairSpB, which shows or hides the panel
        /// sections; None matches no branch, so it leaves visibility as it is.
        /// </summary>
        public static readonly DependencyProperty RepairTypeProperty = DependencyProperty.Register("RepairType", typeof(RepairType), typeof(EnhanceConfigView), new FrameworkPropertyMetadata(RepairType.None, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(HandleRepairTypeChanged)));
        public RepairType RepairType { get { return (RepairType)GetValue(RepairTypeProperty); } set { SetValue(RepairTypeProperty, value); } }



        /// <summary>
        /// Starts at 1, and ChangRepairSpB sets it back to 1 for File and VideoEnhance. Its change
        /// callback has an empty body.
        /// </summary>
        public static readonly DependencyProperty InPicZoomOutValueProperty = DependencyProperty.Register("InPicZoomOutValue", typeof(int), typeof(EnhanceConfigView), new FrameworkPropertyMetadata(1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(HandleInPicZoomOutValuePropertyChanged)));
        public int InPicZoomOutValue
        {
            get { return (int)GetValue(InPicZoomOutValueProperty); }
            set { SetValue(InPicZoomOutValueProperty, value); }
        }

        /// <summary>
        /// Cleared by CloudResolutionListBox_SelectionChanged when a photo repair type ends up on a
        /// resolution outside X2, X3 and X4.
        /// </summary>
        public static readonly DependencyProperty IsConfigAllProperty = DependencyProperty.Register("IsConfigAll", typeof(bool), typeof(EnhanceConfigView), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(ClickAllCheckBoxLostChecked)));
        public bool IsConfigAll
        {
            get { return (bool)GetValue(IsConfigAllProperty); }
            set { SetValue(IsConfigAllProperty, value); }
        }


        /// <summary>
        /// Uses plain PropertyMetadata, so bindings to it are one-way unless declared TwoWay. Each
        /// popup button sets it to Pararm before raising ClickAllConfig.
        /// </summary>
        public static readonly DependencyProperty PreRepairStatusProperty = DependencyProperty.Register("PreRepairStatus", typeof(PreRepairStatus), typeof(EnhanceConfigView), new PropertyMetadata(PreRepairStatus.None));
        public PreRepairStatus PreRepairStatus
        {
            get { return (PreRepairStatus)GetValue(PreRepairStatusProperty); }
            set { SetValue(PreRepairStatusProperty, value); }
        }

        public static readonly DependencyProperty RepairedFileCountProperty = DependencyProperty.Register("RepairedFileCount", typeof(int), typeof(EnhanceConfigView), new PropertyMetadata(0));
        public int RepairedFileCount
        {
            get { return (int)GetValue(RepairedFileCountProperty); }
            set { SetValue(RepairedFileCountProperty, value); }
        }

        public static readonly DependencyProperty TotalCountProperty = DependencyProperty.Register("TotalCount", typeof(int), typeof(EnhanceConfigView), new PropertyMetadata(0));
        public int TotalCount
        {
            get { return (int)GetValue(TotalCountProperty); }
            set { SetValue(TotalCountProperty, value); }
        }
        /// <summary>
        /// The IsRegistered callback has an empty body. Both branches of the button handlers do the
        /// same thing, so this value does not change their outcome.
        /// </summary>
        public static readonly DependencyProperty IsRegisteredProperty = DependencyProperty.Register("IsRegistered", typeof(bool), typeof(EnhanceConfigView), new PropertyMetadata(false, RepairPage_IsRegisteredChanged));
        public bool IsRegistered
        {
            get { return (bool)GetValue(IsRegisteredProperty); }
            set { SetValue(IsRegisteredProperty, value); }
        }

        /// <summary>
        /// Binds two-way; its callback PreviewResultChange has an empty body.
        /// </summary>
        public static readonly DependencyProperty PreviewResultProperty =
                    DependencyProperty.Register("PreviewResult", typeof(PreViewResult), typeof(EnhanceConfigView), new FrameworkPropertyMetadata(PreViewResult.None, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, PreviewResultChange));
        public PreViewResult PreviewResult
        {
            get { return (PreViewResult)GetValue(PreviewResultProperty); }
            set { SetValue(PreviewResultProperty, value); }
        }

        private static void PreviewResultChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
        /// <summary>
        /// Has no change callback, so it is only stored here for bindings to read and write.
        /// </summary>
        public static readonly DependencyProperty ExportPathTypeProperty = DependencyProperty.Register("ExportPathType", typeof(ExportPathType), typeof(EnhanceConfigView), new FrameworkPropertyMetadata(ExportPathType.Default, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public ExportPathType ExportPathType
        {
            get { return (ExportPathType)GetValue(ExportPathTypeProperty); }
            set { SetValue(ExportPathTypeProperty, value); }
        }

        /// <summary>
        /// 导出路径
        /// </summary>
        public static readonly DependencyProperty ExportPathProperty = DependencyProperty.Register("ExportPath", typeof(string), typeof(EnhanceConfigView), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(ExportPathChanged)));
        /// <summary>
        /// Setting a different path resets Model to None through ExportPathChanged.
        /// </summary>
        public string ExportPath
        {
            get { return (string)GetValue(ExportPathProperty); }
            set { SetValue(ExportPathProperty, value); }
        }

        /// <summary>
        /// While true, HandleCloudResolutionChanged and the width, height and water-size callbacks
        /// return at once. Setters set it just before a programmatic write and clear it right
        /// after, so a callback cannot replace that value with one taken from stale list
        /// selections.
        /// </summary>
        private bool m_IsPreProfessionModelSetIgnoreEvent = false;

        /// <summary>
        /// The control parts named in XAML exist only after InitializeComponent, which is why
        /// button wiring waits for HandleLoaded.
        /// </summary>
        public EnhanceConfigView()
        {
            InitializeComponent();
            this.Loaded += HandleLoaded;
            // Calls GASync.Sample with the screen-load code once per constructed instance.
            GASync.Sample(GA4FunCode.RepairCenter_ScreenLoad);
        }

        private void HandleLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes first so the wiring below runs once, even if Loaded fires again when
            // the control is re-added to the visual tree.
            this.Loaded -= HandleLoaded;

            SameButton.Click += SameButton_Click;
            DefaultButton.Click += DefaultButton_Click;
            SelectButton.Click += SelectButton_Click;

            ExportPathToggleButton.Click += ExportPathToggleButton_Click;

            // Copies the current size into ResolutionControl a single time; nothing in this class
            // pushes later ResolutionWidth or ResolutionHeight changes to it.
            ResolutionControl.ResolutionWidth = ResolutionWidth;
            ResolutionControl.ResolutionHeight = ResolutionHeight;
            ResolutionControl.HeightIsChanged += ResolutionControl_HeightIsChanged;
            ResolutionControl.WidthIsChanged += ResolutionControl_WidthIsChanged;
            // When no repair settings are loaded, automatic resolution reduction is off; otherwise
            // it follows the saved setting.
            if (Config.RepairSettings == null)
            {
                ResolutionControl.isAutoResolutionReduction = false;
            }
            else
            {
                ResolutionControl.isAutoResolutionReduction = Config.RepairSettings.IsAutoResolutionReduction;
            }

            // Applies the visibility for the RepairType already set, since that property's
            // callback may have run before the named parts were ready.
            ChangRepairSpB(RepairType);
        }

        private void ResolutionControl_WidthIsChanged(object sender, RoutedEventArgs e)
        {
            // a typed size is the custom size the file is enhanced to
            this.Multiplier = Multiplier.Customization;
        }

        /// <summary>
        /// Same as the width handler: any height edit switches Multiplier to Customization, which
        /// through HandleItemsSourcePropertyChanged selects only the Customization multiplier item.
        /// </summary>
        private void ResolutionControl_HeightIsChanged(object sender, RoutedEventArgs e)
        {
            this.Multiplier = Multiplier.Customization;
        }

        #region Event
        /// <summary>
        /// Marking the press handled stops it from bubbling to ancestors, so clicks inside this
        /// border don't reach outer handlers.
        /// </summary>
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
        private void EnhanceConfigView_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removes itself so the screen-close sample is sent once for each subscription.
            this.Unloaded -= EnhanceConfigView_Unloaded;
            GASync.Sample(GA4FunCode.RepairCenter_ScreenClose);
        }

        #endregion

        #region 导出版本选择相关

        /// <summary>
        /// Keeps the current settings unchanged and only closes the popup, records choice "0" and
        /// signals the host.
        /// </summary>
        private void SameButton_Click(object sender, RoutedEventArgs e)
        {
            Popup.IsOpen = false;

            GASync.Sample(GA4FunCode.RepairCenter_Quantities_Button_250115, "0", RepairType);
            // Both branches set PreRepairStatus to Pararm and raise ClickAllConfig, so the result
            // doesn't depend on IsRegistered.
            if (IsRegistered)
            {
                PreRepairStatus = PreRepairStatus.Pararm;
                this.RaiseEvent(new RoutedEventArgs(EnhanceConfigView.ClickAllConfigEvent, this));
                return;
            }
            else
            {
                PreRepairStatus = PreRepairStatus.Pararm;
                this.RaiseEvent(new RoutedEventArgs(EnhanceConfigView.ClickAllConfigEvent, this));
                return;
            }
        }

        /// <summary>
        /// Resets the cloud resolution to the saved default, re-marks the matching list item, then
        /// rebuilds the items collection per repair type before signalling the host.
        /// </summary>
        private void DefaultButton_Click(object sender, RoutedEventArgs e)
        {
            Popup.IsOpen = false;

            // The flag makes HandleCloudResolutionChanged return early, so the saved value isn't
            // replaced by whatever item is still marked selected in the list.
            m_IsPreProfessionModelSetIgnoreEvent = true;
            CloudResolution = Config.RepairSettings.CloudResolution;
            m_IsPreProfessionModelSetIgnoreEvent = false;
            // Selects only the item whose type equals the restored value and sizes
            // ResolutionControl from it. If no item matches, the size stays as it was.
            foreach (var item in CloudResolutionItemsSource)
            {
                item.IsSelected = item.ResolutionType == CloudResolution;
                if (item.IsSelected == true)
                {
                    ResolutionControl.ResolutionWidth = CloudResolutionModel.GetWidth(item.ResolutionType);
                    ResolutionControl.ResolutionHeight = CloudResolutionModel.GetHeight(item.ResolutionType);
                }
            }

            ResolutionControl.RepairType = RepairType;
            if (RepairType == RepairType.File)
            {
                // For File with a non-X2 default, every item is deselected and the collection
                // replaced. HandleCloudResolutionChanged then finds no selected item and leaves
                // CloudResolution at the default.
                if (CloudResolution != CloudResolutionType.X2)
                {
                    // The clone holds the same item objects. Clearing the old collection does not
                    // empty the clone, and assigning a new instance is what makes the property
                    // change and its callback fire.
                    var m_CloneResolutionItemsSource = new ObservableCollection<CloudResolutionModel>();
                    foreach (var item in CloudResolutionItemsSource)
                    {
                        item.IsSelected = false;
                        m_CloneResolutionItemsSource.Add(item);
                    }
                    CloudResolutionItemsSource?.Clear();
                    CloudResolutionItemsSource = m_CloneResolutionItemsSource;
                }
            }
            else
            {

                // Every non-File type turns automatic resolution reduction on before its list is
                // rebuilt.
                ResolutionControl.isAutoResolutionReduction = true;
                var m_CloneResolutionItemsSource = new ObservableCollection<CloudResolutionModel>();
                foreach (var item in CloudResolutionItemsSource)
                {
                    // Photo types always select X4 here. The replacement collection then triggers
                    // HandleCloudResolutionChanged with the flag clear, so CloudResolution becomes
                    // X4 even when the saved default was, for example, X2.
                    if (RepairType == RepairType.PhotoColorizer || RepairType == RepairType.PhotoEnhance)
                    {
                        item.IsSelected = item.ResolutionType == CloudResolutionType.X4;
                    }
                    else
                    {
                        item.IsSelected = CloudResolution == item.ResolutionType;
                    }

                    m_CloneResolutionItemsSource.Add(item);
                }
                CloudResolutionItemsSource?.Clear();
                CloudResolutionItemsSource = m_CloneResolutionItemsSource;
            }

            // As in the other buttons, signalling the host comes last so it reads the settled
            // values.
            PreRepairStatus = PreRepairStatus.Pararm;
            this.RaiseEvent(new RoutedEventArgs(EnhanceConfigView.ClickAllConfigEvent, this));
        }


        /// <summary>
        /// Takes the user's current list selection as the resolution, records choice "1" and
        /// signals the host.
        /// </summary>
        private void SelectButton_Click(object sender, RoutedEventArgs e)
        {
            Popup.IsOpen = false;

            var m_CloneResolutionItemsSource = new ObservableCollection<CloudResolutionModel>();

            foreach (var item in CloudResolutionItemsSource)
            {
                // Only these four repair types copy the selection into CloudResolution. If several
                // items are marked selected, the last one in list order wins.
                if (item.IsSelected && (RepairType == RepairType.PhotoColorizer || RepairType == RepairType.PhotoEnhance || RepairType == RepairType.VideoEnhance || RepairType == RepairType.AiAudio))
                {
                    CloudResolution = item.ResolutionType;
                }
                m_CloneResolutionItemsSource.Add(item);
            }

            // The collection is swapped for the clone only when at least one item is selected.
            // With none selected, the old instance stays and no resolution callback fires.
            if (CloudResolutionItemsSource.Count(a => a.IsSelected == true) > 0)
            {
                CloudResolutionItemsSource.Clear();
                CloudResolutionItemsSource = m_CloneResolutionItemsSource;
            }

            GASync.Sample(GA4FunCode.RepairCenter_Quantities_Button_250115, "1", RepairType);
            if (IsRegistered)
            {
                PreRepairStatus = PreRepairStatus.Pararm;
                this.RaiseEvent(new RoutedEventArgs(EnhanceConfigView.ClickAllConfigEvent, this));
                return;
            }
            else
            {
                PreRepairStatus = PreRepairStatus.Pararm;
                this.RaiseEvent(new RoutedEventArgs(EnhanceConfigView.ClickAllConfigEvent, this));
                return;
            }
        }

        #endregion

        /// <summary>
        /// True only for X2, X3 and X4; any other CloudResolutionType counts as not a cloud
        /// enhancement in CloudResolutionListBox_SelectionChanged.
        /// </summary>
        private bool isCloudEnhanceR()
        {
            return CloudResolution == CloudResolutionType.X2 || CloudResolution == CloudResolutionType.X4 || CloudResolution == CloudResolutionType.X3;
        }

        #region 属性变更相关

        static void HandleModelPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
        /// <summary>
        /// Marks as selected the multiplier list item whose Multiplier equals the view's current
        /// value and deselects the rest. Items that aren't MultiplierModel are skipped.
        /// </summary>
        static void HandleItemsSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = d as EnhanceConfigView;
            if (view == null)
                return;
            // The list box is null until InitializeComponent has run, so a value set during
            // construction is skipped rather than throwing.
            if (view.EnhanceMdsAndMultiplierListBox == null)
                return;
            // Sets the flag so that selection changes made here cannot start a resolution
            // recalculation.
            view.m_IsPreProfessionModelSetIgnoreEvent = true;
            foreach (var item in view.EnhanceMdsAndMultiplierListBox.Items)
            {
                var multiplierModel = item as MultiplierModel;
                if (multiplierModel == null)
                {
                    continue;
                }
                multiplierModel.IsSelected = multiplierModel.Multiplier == view.Multiplier;
            }
            view.m_IsPreProfessionModelSetIgnoreEvent = false;
        }

        /// <summary>
        /// For File and the photo types, copies the selected list item's type into CloudResolution.
        /// Other repair types are ignored.
        /// </summary>
        static void HandleCloudResolutionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = d as EnhanceConfigView;
            if (view == null)
                return;

            if (view.RepairType == RepairType.File || view.RepairType == RepairType.PhotoColorizer || view.RepairType == RepairType.PhotoEnhance)
            {
                if (view.m_IsPreProfessionModelSetIgnoreEvent)
                {
                    return;
                }
                {
                    // The static selection handler is detached and then re-attached. Removing a
                    // handler that isn't attached does nothing, so this leaves exactly one
                    // subscription. Setting CloudResolution below re-enters this callback only if
                    // the value actually changed, and that nested run assigns the same value
                    // again, so it stops there.
                    view.CloudResolutionListBox.SelectionChanged -= CloudResolutionListBox_SelectionChanged;
                    foreach (var item in view.CloudResolutionItemsSource)
                    {
                        if (item.IsSelected)
                        {
                            view.CloudResolution = item.ResolutionType;
                        }
                    }
                    view.CloudResolutionListBox.SelectionChanged += CloudResolutionListBox_SelectionChanged;
                }
            }
        }

        /// <summary>
        /// For File and the photo types, picks the item whose GetWidth and GetHeight both equal the
        /// current ResolutionWidth and ResolutionHeight. For example, if only the width has been
        /// updated, the old height usually matches nothing and CloudResolution stays as it was
        /// until the height catches up.
        /// </summary>
        static void HandleResolutionWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = d as EnhanceConfigView;
            if (view == null)
                return;
            if (view.RepairType == RepairType.File || view.RepairType == RepairType.PhotoColorizer || view.RepairType == RepairType.PhotoEnhance)
            {
                if (view.m_IsPreProfessionModelSetIgnoreEvent)
                {
                    return;
                }
                {
                    view.CloudResolutionListBox.SelectionChanged -= CloudResolutionListBox_SelectionChanged;
                    foreach (var item in view.CloudResolutionItemsSource)
                    {
                        if (CloudResolutionModel.GetWidth(item.ResolutionType) == view.ResolutionWidth && CloudResolutionModel.GetHeight(item.ResolutionType) == view.ResolutionHeight)
                        {
                            view.CloudResolution = item.ResolutionType;
                        }
                    }
                    view.CloudResolutionListBox.SelectionChanged += CloudResolutionListBox_SelectionChanged;
                }
            }
        }

        /// <summary>
        /// Same matching as the width callback. The pair is compared as a whole, so whichever of
        /// width or height arrives second is the one that completes the match.
        /// </summary>
        static void HandleResolutionHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = d as EnhanceConfigView;
            if (view == null)
                return;
            if (view.RepairType == RepairType.File || view.RepairType == RepairType.PhotoColorizer || view.RepairType == RepairType.PhotoEnhance)
            {
                if (view.m_IsPreProfessionModelSetIgnoreEvent)
                {
                    return;
                }
                {
                    view.CloudResolutionListBox.SelectionChanged -= CloudResolutionListBox_SelectionChanged;
                    foreach (var item in view.CloudResolutionItemsSource)
                    {
                        if (CloudResolutionModel.GetWidth(item.ResolutionType) == view.ResolutionWidth && CloudResolutionModel.GetHeight(item.ResolutionType) == view.ResolutionHeight)
                        {
                            view.CloudResolution = item.ResolutionType;
                        }
                    }
                    view.CloudResolutionListBox.SelectionChanged += CloudResolutionListBox_SelectionChanged;
                }
            }


        }

        /// <summary>
        /// 	AI水印相关的宽度发送变更更新
        /// </summary>
        static void HandleWaterResolutionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = d as EnhanceConfigView;
            if (view == null)
                return;
            if (view.RepairType == RepairType.File || view.RepairType == RepairType.PhotoColorizer || view.RepairType == RepairType.PhotoEnhance)
            {
                if (view.m_IsPreProfessionModelSetIgnoreEvent)
                {
                    return;
                }
                {
                    view.CloudResolutionListBox.SelectionChanged -= CloudResolutionListBox_SelectionChanged;
                    foreach (var item in view.CloudResolutionItemsSource)
                    {
                        if (CloudResolutionModel.GetWidth(item.ResolutionType) == view.WaterResolutionWidth && CloudResolutionModel.GetHeight(item.ResolutionType) == view.WaterResolutionHeight)
                        {
                            view.CloudResolution = item.ResolutionType;
                        }
                    }
                    view.CloudResolutionListBox.SelectionChanged += CloudResolutionListBox_SelectionChanged;
                }
            }
        }
        /// <summary>
        /// Forwards to ChangRepairSpB so the visible sections follow each new repair type.
        /// </summary>
        static void HandleRepairTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = d as EnhanceConfigView;
            if (view == null)
                return;
            view.ChangRepairSpB(view.RepairType);
        }

        static void HandleInPicZoomOutValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// 增强相关发送变更
        /// </summary>
        static void CloudResolutionListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var view = FindView(sender as DependencyObject);
            if (view == null)
                return;
            if (view.RepairType == RepairType.PhotoColorizer || view.RepairType == RepairType.PhotoEnhance)
            {
                if (!view.isCloudEnhanceR())
                {
                    if (view.IsConfigAll == true)
                    {
                        view.IsConfigAll = false;
                    }
                }
            }
        }

        /// <summary>
        /// Walks up the logical tree from the element until it reaches an EnhanceConfigView.
        /// Returns null for a null element or when no ancestor is one.
        /// </summary>
        private static EnhanceConfigView FindView(DependencyObject element)
        {
            while (element != null && !(element is EnhanceConfigView))
            {
                element = LogicalTreeHelper.GetParent(element);
            }
            return element as EnhanceConfigView;
        }

        static void ClickAllCheckBoxLostChecked(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        static void RepairPage_IsRegisteredChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Any change to ExportPath puts Model back to None, unless it is None already.
        /// </summary>
        private static void ExportPathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var feedBackModualOrtherTabView = d as EnhanceConfigView;
            if (feedBackModualOrtherTabView != null)
            {
                if (feedBackModualOrtherTabView.Model != EnhanceModel.None)
                {
                    feedBackModualOrtherTabView.Model = EnhanceModel.None;
                }
            }
        }

        #endregion

        #region 导出路径相关
        /// <summary>
        /// Each click flips the popup between open and closed, after calling GASync.Sample with the
        /// current repair type.
        /// </summary>
        private void ExportPathToggleButton_Click(object sender, RoutedEventArgs e)
        {
            GASync.Sample(GA4FunCode.RepairCenter_FilePath, RepairType);
            Popup.IsOpen = Popup.IsOpen == false;
        }

        #endregion

        /// <summary>
        /// Shows or hides panel sections by repair type. Types not listed, such as None, change
        /// nothing, and AiAudio leaves AiEnhanceBd in whatever state it had.
        /// </summary>
        private void ChangRepairSpB(RepairType repairType)
        {
            if (repairType == RepairType.File)
            {

                // File and VideoEnhance both reset InPicZoomOutValue to 1; the photo types and
                // AiAudio keep their current value.
                InPicZoomOutValue = 1;
                AiEnhanceBd.Visibility = Visibility.Visible;
                InCloudEnhanceGrid.Visibility = Visibility.Visible;
            }
            else if (repairType == RepairType.PhotoColorizer)
            {
                AiEnhanceBd.Visibility = Visibility.Collapsed;
                InCloudEnhanceGrid.Visibility = Visibility.Collapsed;
            }
            else if (repairType == RepairType.PhotoEnhance)
            {
                AiEnhanceBd.Visibility = Visibility.Collapsed;
                InCloudEnhanceGrid.Visibility = Visibility.Visible;
            }
            else if (repairType == RepairType.VideoEnhance)
            {
                InPicZoomOutValue = 1;
                AiEnhanceBd.Visibility = Visibility.Visible;
                InCloudEnhanceGrid.Visibility = Visibility.Collapsed;

            }
            else if (repairType == RepairType.AiAudio)
            {
                // AiAudio is the only branch that touches MultiplierSp and CloudResolutionSp,
                // making both visible.
                InCloudEnhanceGrid.Visibility = Visibility.Visible;
                MultiplierSp.Visibility = Visibility.Visible;

                CloudResolutionSp.Visibility = Visibility.Visible;
            }
        }

        private void ExportPathTextBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Leaving the event unhandled lets the press keep routing, so the text box still
            // receives it.
            e.Handled = false;
        }
    }
}
