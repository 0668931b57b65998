/*
 * A WPF control that edits a width and height, keeps them inside a fixed maximum and can keep
 * their aspect ratio while the user types. Values the user types reach the ResolutionWidth and
 * ResolutionHeight dependency properties through the text boxes' bindings when a box loses focus.
 * Their change callbacks then run Follow, which can set the other side in proportion. The private
 * width and height fields hold the last known pair that ratio is based on. Values pushed from
 * outside through the Water properties or a binding are only recorded; they never mark a change,
 * never move the other side and never raise the events.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Controls
{
    public partial class ResolutionControl : UserControl
    {
        /// <summary>
        /// Last known width, used as the base of the aspect ratio in Follow; heightValue below is
        /// its partner.
        /// </summary>
        private int widthValue;

        private int heightValue;

        private int scaleValue;

        private bool isChangedResolution;

        /// <summary>
        /// Any change of RepairType clears IsChangedResolution, so the flag only reports typed
        /// edits made since the last repair type change.
        /// </summary>
        public static readonly DependencyProperty RepairTypeProperty = DependencyProperty.Register(
            "RepairType", typeof(RepairType), typeof(ResolutionControl),
            new PropertyMetadata(RepairType.None, OnRepairTypeChanged));

        /// <summary>
        /// Defaults to true; its callback only acts when the value becomes true.
        /// </summary>
        public static readonly DependencyProperty LostKeyboardFocusWithinProperty = DependencyProperty.Register("LostKeyboardFocusWithin", typeof(bool), typeof(ResolutionControl), new PropertyMetadata(true, OnLostKeyboardFocusWithinChanged));

        /// <summary>
        /// Binds two-way by default, and every value passes through CoerceResolution before the
        /// change callback sees it.
        /// </summary>
        public static readonly DependencyProperty ResolutionWidthProperty = DependencyProperty.Register("ResolutionWidth", typeof(int), typeof(ResolutionControl), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnResolutionWidthChanged), new CoerceValueCallback(CoerceResolution)));

        /// <summary>
        /// Setting this copies the value into ResolutionWidth without counting as a typed change;
        /// WaterResolutionHeight does the same for the height.
        /// </summary>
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
        /// <summary>
        /// Keep the aspect ratio: a new width brings the height along and the other way round
        /// </summary>
        public bool isAutoResolutionReduction;

        /// <summary>
        /// Re-entrancy guard: set while Follow writes the other side, so that side's callback only
        /// records its value instead of scaling back.
        /// </summary>
        private bool _isFollowing;

        /// <summary>
        /// The size being set is the one the user typed (not the selected file's)
        /// </summary>
        private bool _isTyped;

        /// <summary>
        /// Raised only while _isTyped is set, so programmatic updates stay silent.
        /// </summary>
        public event RoutedEventHandler WidthIsChanged;

        public event RoutedEventHandler HeightIsChanged;

        private static void OnRepairTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ResolutionControl)d).IsChangedResolution = false;
        }

        private static void OnLostKeyboardFocusWithinChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // the user left the boxes: the values now entered are the ones to keep the ratio of
            if ((bool)e.NewValue)
            {
                // Takes a fresh snapshot of both sides so the next typed value scales against what
                // is shown now.
                var control = (ResolutionControl)d;
                control.widthValue = control.ResolutionWidth;
                control.heightValue = control.ResolutionHeight;
            }
        }

        private static object CoerceResolution(DependencyObject d, object baseValue)
        {
            // Clamps to the range from 0 to the 8K width, so a negative entry becomes 0. The
            // height uses the same limit.
            return Math.Clamp((int)baseValue, 0, EnhacneHelper.GetWidth(CloudResolutionType.EightK));
        }

        private static void OnResolutionWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (ResolutionControl)d;
            // The width passes its own field first and the height field as "other";
            // OnResolutionHeightChanged swaps them.
            control.Follow((int)e.NewValue, ref control.widthValue, ref control.heightValue, ResolutionHeightProperty);
            // During a proportional update, the nested callback for the other side also runs with
            // _isTyped set, so both WidthIsChanged and HeightIsChanged are raised.
            if (control._isTyped)
            {
                control.WidthIsChanged?.Invoke(control, new RoutedEventArgs());
            }
        }

        private static void OnResolutionHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (ResolutionControl)d;
            control.Follow((int)e.NewValue, ref control.heightValue, ref control.widthValue, ResolutionWidthProperty);
            if (control._isTyped)
            {
                control.HeightIsChanged?.Invoke(control, new RoutedEventArgs());
            }
        }

        private static void OnWaterResolutionWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ResolutionControl)d).ResolutionWidth = (int)e.NewValue;
        }

        private static void OnWaterResolutionHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ResolutionControl)d).ResolutionHeight = (int)e.NewValue;
        }

        /// <summary>
        /// Takes a new side length and, when the user typed it and the ratio is kept, sets the other side to match
        /// </summary>
        private void Follow(int value, ref int own, ref int other, DependencyProperty otherProperty)
        {
            // Skipped when the call comes from Follow's own SetValue or from a value that was not
            // typed; then only the field is updated at the end.
            if (!_isFollowing && _isTyped)
            {
                IsChangedResolution = true;
                // A zero stored side would divide by zero or produce 0, so no ratio is applied
                // until both sides are positive.
                if (isAutoResolutionReduction && own > 0 && other > 0)
                {
                    _isFollowing = true;
                    // Worked example: with 1920 by 1080 stored and 1280 typed as the width, the
                    // height becomes round(1280 × 1080 / 1920) = 720.
                    other = (int)Math.Round((double)value * other / own);
                    // The other property's coercion and callback run synchronously here. Its
                    // callback sets the other field again to the coerced value. If the value is
                    // unchanged, no callback runs, but the field was already assigned above.
                    SetValue(otherProperty, other);
                    _isFollowing = false;
                }
            }
            // Runs on every path, so the field always follows the latest value of its side.
            own = value;
        }

        /// <summary>
        /// The user leaves a box: what was typed becomes the size
        /// </summary>
        private void TextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Marks the binding push as a typed change for the duration of UpdateSource only, so
            // the change callbacks it triggers run Follow and raise the events.
            _isTyped = true;
            (e.OriginalSource as TextBox)?.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
            _isTyped = false;
        }
    }
}
