using System.Windows;
using System.Windows.Controls;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Controls
{
    public partial class ResolutionControl : UserControl
    {
        private int widthValue;

        private int heightValue;

        private int scaleValue;

        private bool isChangedResolution;

        public static readonly DependencyProperty RepairTypeProperty = DependencyProperty.Register(
            "RepairType", typeof(RepairType), typeof(ResolutionControl),
            new PropertyMetadata(RepairType.None, OnRepairTypeChanged));

        public static readonly DependencyProperty LostKeyboardFocusWithinProperty = DependencyProperty.Register("LostKeyboardFocusWithin", typeof(bool), typeof(ResolutionControl), new PropertyMetadata(true, OnLostKeyboardFocusWithinChanged));

        public static readonly DependencyProperty ResolutionWidthProperty = DependencyProperty.Register("ResolutionWidth", typeof(int), typeof(ResolutionControl), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnResolutionWidthChanged), new CoerceValueCallback(CoerceResolution)));

        public static readonly DependencyProperty WaterResolutionWidthProperty = DependencyProperty.Register("WaterResolutionWidth", typeof(int), typeof(ResolutionControl), new PropertyMetadata(0, OnWaterResolutionWidthChanged));

        public static readonly DependencyProperty ResolutionHeightProperty = DependencyProperty.Register("ResolutionHeight", typeof(int), typeof(ResolutionControl), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnResolutionHeightChanged), new CoerceValueCallback(CoerceResolution)));

        public static readonly DependencyProperty WaterResolutionHeightProperty = DependencyProperty.Register("WaterResolutionHeight", typeof(int), typeof(ResolutionControl), new PropertyMetadata(0, OnWaterResolutionHeightChanged));

        public ResolutionControl()
        {
            InitializeComponent();
        }

        public bool IsChangedResolution
        {
            get
            {
                return this.isChangedResolution;
            }
            set
            {
                this.isChangedResolution = value;
            }
        }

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

        public bool LostKeyboardFocusWithin
        {
            get
            {
                return (bool)GetValue(LostKeyboardFocusWithinProperty);
            }
            set
            {
                SetValue(LostKeyboardFocusWithinProperty, value);
            }
        }

        public int ResolutionWidth
        {
            get
            {
                return (int)GetValue(ResolutionWidthProperty);
            }
            set
            {
                SetValue(ResolutionWidthProperty, value);
            }
        }

        public int WaterResolutionWidth
        {
            get
            {
                return (int)GetValue(WaterResolutionWidthProperty);
            }
            set
            {
                SetValue(WaterResolutionWidthProperty, value);
            }
        }

        public int ResolutionHeight
        {
            get
            {
                return (int)GetValue(ResolutionHeightProperty);
            }
            set
            {
                SetValue(ResolutionHeightProperty, value);
            }
        }

        public int WaterResolutionHeight
        {
            get
            {
                return (int)GetValue(WaterResolutionHeightProperty);
            }
            set
            {
                SetValue(WaterResolutionHeightProperty, value);
            }
        }
    }
}
