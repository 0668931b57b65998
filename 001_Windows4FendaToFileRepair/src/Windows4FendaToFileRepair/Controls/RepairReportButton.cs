/*
 * Shows a button whose hover opens GridPopup, and decides when that popup closes. Loaded attaches
 * the popup and button handlers, and Unloaded detaches them. Opening the popup hooks left-press
 * previews on the control and its window, and closing it unhooks them; _parentWindow marks whether
 * those hooks are live. The popup closes when the pointer leaves it outside Root, when the control
 * itself is pressed, or when a window press comes while
 * AppNotifyManager.Instance.IsMouseInsideWindows() returns false. Hosts supply the button text,
 * the popup content and five command properties.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Windows4FendaToFileRepair.Helper;

namespace Windows4FendaToFileRepair.Controls
{
    /// <summary>
    /// RepairReportButton hover交互：
    /// - hover按钮显示操作网格
    /// - 鼠标离开 Root 且不在 Popup 上时关闭
    /// </summary>
    public partial class RepairReportButton : UserControl
    {
        #region Fields

        /// <summary>
        /// Window whose PreviewMouseLeftButtonDown is hooked while the popup is open. Non-null
        /// means both click-outside handlers are attached, and null means neither is.
        /// </summary>
        private Window _parentWindow;
        private bool _isPlacementTargetSet;

        #endregion

        #region DependencyProperty 定义

        /// <summary>
        /// Defaults to an empty string rather than null.
        /// </summary>
        public static readonly DependencyProperty ButtonTextProperty =
            DependencyProperty.Register(
                nameof(ButtonText),
                typeof(string),
                typeof(RepairReportButton),
                new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty PopupContentProperty =
            DependencyProperty.Register(
                nameof(PopupContent),
                typeof(object),
                typeof(RepairReportButton),
                new PropertyMetadata(null));

        /// <summary>
        /// The CLR setter is private, but the registration is public and writable, so code holding
        /// this field can still call SetValue. OnLoaded reads it to reopen the popup when the
        /// control loads again.
        /// </summary>
        public static readonly DependencyProperty IsPopupOpenProperty =
            DependencyProperty.Register(
                nameof(IsPopupOpen),
                typeof(bool),
                typeof(RepairReportButton),
                new PropertyMetadata(false));

        public static readonly DependencyProperty IsPopupAboveProperty =
            DependencyProperty.Register(
                nameof(IsPopupAbove),
                typeof(bool),
                typeof(RepairReportButton),
                new PropertyMetadata(false));

        public static readonly DependencyProperty IsRegisteredProperty =
            DependencyProperty.Register(
                nameof(IsRegistered),
                typeof(bool),
                typeof(RepairReportButton),
                new PropertyMetadata(false));

        /// <summary>
        /// This and the other four command properties default to null until a host assigns a
        /// command.
        /// </summary>
        public static readonly DependencyProperty FeedbackCommandProperty =
            DependencyProperty.Register(
                nameof(FeedbackCommand),
                typeof(ICommand),
                typeof(RepairReportButton),
                new PropertyMetadata(null));

        public static readonly DependencyProperty ExportCommandProperty =
            DependencyProperty.Register(
                nameof(ExportCommand),
                typeof(ICommand),
                typeof(RepairReportButton),
                new PropertyMetadata(null));

        public static readonly DependencyProperty SaveCommandProperty =
            DependencyProperty.Register(
                nameof(SaveCommand),
                typeof(ICommand),
                typeof(RepairReportButton),
                new PropertyMetadata(null));

        public static readonly DependencyProperty PreviewCommandProperty =
            DependencyProperty.Register(
                nameof(PreviewCommand),
                typeof(ICommand),
                typeof(RepairReportButton),
                new PropertyMetadata(null));

        public static readonly DependencyProperty AdvancedRepairCommandProperty =
            DependencyProperty.Register(
                nameof(AdvancedRepairCommand),
                typeof(ICommand),
                typeof(RepairReportButton),
                new PropertyMetadata(null));

        #endregion

        #region 构造函数

        public RepairReportButton()
        {
            // Builds Root, HoverButton and GridPopup. Every handler below dereferences them, so
            // none may run before this call.
            InitializeComponent();
        }

        #endregion

        #region 属性

        public string ButtonText
        {
            get { return (string)GetValue(ButtonTextProperty); }
            set { SetValue(ButtonTextProperty, value); }
        }

        public object PopupContent
        {
            get { return GetValue(PopupContentProperty); }
            set { SetValue(PopupContentProperty, value); }
        }

        public bool IsPopupOpen
        {
            get { return (bool)GetValue(IsPopupOpenProperty); }
            private set { SetValue(IsPopupOpenProperty, value); }
        }

        public bool IsPopupAbove
        {
            get { return (bool)GetValue(IsPopupAboveProperty); }
            private set { SetValue(IsPopupAboveProperty, value); }
        }

        public bool IsRegistered
        {
            get { return (bool)GetValue(IsRegisteredProperty); }
            set { SetValue(IsRegisteredProperty, value); }
        }

        public ICommand FeedbackCommand
        {
            get { return (ICommand)GetValue(FeedbackCommandProperty); }
            set { SetValue(FeedbackCommandProperty, value); }
        }

        public ICommand ExportCommand
        {
            get { return (ICommand)GetValue(ExportCommandProperty); }
            set { SetValue(ExportCommandProperty, value); }
        }

        public ICommand SaveCommand
        {
            get { return (ICommand)GetValue(SaveCommandProperty); }
            set { SetValue(SaveCommandProperty, value); }
        }

        public ICommand PreviewCommand
        {
            get { return (ICommand)GetValue(PreviewCommandProperty); }
            set { SetValue(PreviewCommandProperty, value); }
        }

        public ICommand AdvancedRepairCommand
        {
            get { return (ICommand)GetValue(AdvancedRepairCommandProperty); }
            set { SetValue(AdvancedRepairCommandProperty, value); }
        }

        #endregion

        #region 事件监听

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Each handler is removed before it is added because Loaded can fire more than once
            // for one instance, and a plain += would stack duplicate subscriptions. Removing a
            // handler that is not attached does nothing.
            GridPopup.Opened -= OnPopupOpened;
            GridPopup.Opened += OnPopupOpened;
            GridPopup.Closed -= OnPopupClosed;
            GridPopup.Closed += OnPopupClosed;
            GridPopup.MouseEnter -= OnPopupMouseEnter;
            GridPopup.MouseEnter += OnPopupMouseEnter;
            GridPopup.MouseLeave -= OnPopupMouseLeave;
            GridPopup.MouseLeave += OnPopupMouseLeave;

            HoverButton.MouseEnter -= OnHoverButtonMouseEnter;
            HoverButton.MouseEnter += OnHoverButtonMouseEnter;
            HoverButton.MouseLeftButtonDown -= OnHoverButtonMouseLeftButtonDown;
            HoverButton.MouseLeftButtonDown += OnHoverButtonMouseLeftButtonDown;
            HoverButton.Click -= OnHoverButtonClick;
            HoverButton.Click += OnHoverButtonClick;

            // Restores the open state on load when IsPopupOpen is true.
            if (IsPopupOpen)
            {
                GridPopup.IsOpen = true;
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // Drops the click-outside hooks if they are still live, so the window's event no
            // longer keeps this unloaded control reachable.
            if (_parentWindow != null)
            {
                PreviewMouseLeftButtonDown -= OnRootPreviewMouseLeftButtonDown;
                _parentWindow.PreviewMouseLeftButtonDown -= OnWindowPreviewMouseLeftButtonDown;
                _parentWindow = null;
            }

            if (IsPopupOpen)
            {
                GridPopup.IsOpen = false;
            }

            // Mirrors the subscriptions made in OnLoaded, so a later Loaded starts from a clean
            // state.
            GridPopup.Opened -= OnPopupOpened;
            GridPopup.Closed -= OnPopupClosed;
            GridPopup.MouseEnter -= OnPopupMouseEnter;
            GridPopup.MouseLeave -= OnPopupMouseLeave;

            HoverButton.MouseEnter -= OnHoverButtonMouseEnter;
            HoverButton.MouseLeftButtonDown -= OnHoverButtonMouseLeftButtonDown;
            HoverButton.Click -= OnHoverButtonClick;
        }

        private void OnHoverButtonMouseEnter(object sender, MouseEventArgs e)
        {
            GridPopup.IsOpen = true;
        }

        private void OnHoverButtonMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the press handled stops it bubbling to ancestors. The tunnelling previews on
            // the window and on this control have already run by then, so this does not stop them
            // from closing the popup.
            e.Handled = true;
        }

        private void OnHoverButtonClick(object sender, RoutedEventArgs e)
        {
            // Keeps Click from bubbling out of the control, so containing elements do not react to
            // it.
            e.Handled = true;
        }

        private void OnPopupOpened(object sender, EventArgs e)
        {
            // The condition below assigns _parentWindow only while it is null, so handlers are
            // attached once per open cycle. If Window.GetWindow returns null, nothing is attached
            // and the field stays null, so the next Opened tries again.
            GridPopup.IsOpen = true;
            // A click elsewhere closes the popup
            if (_parentWindow == null && (_parentWindow = Window.GetWindow(this)) != null)
            {
                // The control's own preview handles presses inside it, while the window's preview
                // handles presses anywhere in the window.
                PreviewMouseLeftButtonDown += OnRootPreviewMouseLeftButtonDown;
                _parentWindow.PreviewMouseLeftButtonDown += OnWindowPreviewMouseLeftButtonDown;
            }
        }

        private void OnPopupClosed(object sender, EventArgs e)
        {
            // Unhooks both previews and clears _parentWindow, which lets OnPopupOpened attach them
            // afresh on the next open.
            if (_parentWindow != null)
            {
                PreviewMouseLeftButtonDown -= OnRootPreviewMouseLeftButtonDown;
                _parentWindow.PreviewMouseLeftButtonDown -= OnWindowPreviewMouseLeftButtonDown;
                _parentWindow = null;
            }
        }

        private void OnPopupMouseEnter(object sender, MouseEventArgs e)
        {
            // Re-asserts the open state while the pointer is over the popup.
            GridPopup.IsOpen = true;
        }

        private void OnPopupMouseLeave(object sender, MouseEventArgs e)
        {
            // The position is relative to Root, so inside means 0 <= X < ActualWidth and 0 <= Y <
            // ActualHeight. For example, with Root 120 by 40, a leave at (50, 20) means the
            // pointer went back onto Root and the popup stays open. A leave at (50, -5) fails Y >=
            // 0, so the popup closes.
            var mousePos = Mouse.GetPosition(Root);
            bool isInsideRoot = mousePos.X >= 0
                && mousePos.Y >= 0
                && mousePos.X < Root.ActualWidth
                && mousePos.Y < Root.ActualHeight;

            if (!isInsideRoot)
            {
                GridPopup.IsOpen = false;
            }
        }

        private void OnRootPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // This preview tunnels before HoverButton sees the press. Any left press within this
            // control therefore closes the popup, including one on the button itself.
            GridPopup.IsOpen = false;
        }

        private void OnWindowPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The helper is consulted only when OriginalSource is a DependencyObject; any other
            // source closes the popup at once.
            if (e.OriginalSource 
                is DependencyObject depObj)
            {
                // When AppNotifyManager.Instance.IsMouseInsideWindows() returns true, the press is
                // ignored and the popup stays open. Otherwise execution falls through and closes
                // it.
                if (AppNotifyManager.Instance.IsMouseInsideWindows())
                {
                    return;
                }
            }
            GridPopup.IsOpen = false;
        }

        #endregion
    }
}
