using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Windows4FendaToFileRepair.Dialogs
{
    /// <summary>
    /// Window that shows a control over its owner and tells whether the user took what it offered
    /// </summary>
    public class PopupDialog : Window
    {
        public new event EventHandler<IsSelectedArgs> DialogResult;

        public event EventHandler<CompletedEventArgs> Completed;

        public event EventHandler<OpenedEventArgs> Opened;

        private readonly Window _owner;

        private bool _isClosing;

        public PopupDialog(Window owner)
        {
            _owner = owner;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Closing += (s, e) => _isClosing = true;
            Deactivated += (s, e) =>
            {
                if (CloseOnClickingOutside && IsVisible && !_isClosing)
                {
                    Close();
                }
            };
            Closed += (s, e) => Completed?.Invoke(this, new CompletedEventArgs());
        }

        /// <summary>
        /// Fade the dialog in
        /// </summary>
        public bool PopupAnimation { get; set; }

        public bool CloseOnClickingOutside { get; set; }

        public void DoPopup(object content)
        {
            // the owner is shown by now
            Owner = _owner;
            Content = content;
            Opened?.Invoke(this, new OpenedEventArgs());
            if (PopupAnimation)
            {
                BeginAnimation(OpacityProperty, new DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(200)));
            }
            Show();
        }

        /// <summary>
        /// Closes with the user's answer
        /// </summary>
        public void Close(bool isSelected)
        {
            DialogResult?.Invoke(this, new IsSelectedArgs(isSelected));
            Close();
        }
    }

    public class IsSelectedArgs : EventArgs
    {
        public IsSelectedArgs(bool isSelected)
        {
            IsSelected = isSelected;
        }

        public bool IsSelected { get; }
    }

    public class CompletedEventArgs : EventArgs
    {
    }

    public class OpenedEventArgs : EventArgs
    {
    }
}
