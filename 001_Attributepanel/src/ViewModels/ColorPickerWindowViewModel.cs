/*
 * Holds the colour picker's red, green and blue channels and exposes them also as one Color. Every
 * channel change, whether direct or through SelectedColor, notifies both that channel and
 * SelectedColor. Apply and Cancel both raise RequestCloseWindow, with a true or false result, for
 * the window service to act on.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using Api;
using Attributepanel.WindowServices;

namespace Attributepanel.ViewModels
{
    /// <summary>
    /// The colour picker's colour as red, green and blue; Apply and Cancel close the window.
    /// </summary>
    public class ColorPickerWindowViewModel : ObservableObject, IColorPickerWindowViewModel, IDialogResultRequest
    {
        private byte _r, _g, _b;

        public ColorPickerWindowViewModel(byte r, byte g, byte b)
        {
            _r = r;
            _g = g;
            _b = b;
            // Apply asks to close with a true result and Cancel with false; nothing happens if no
            // window listens.
            ApplyCommand = new ModelCommand(o => RequestCloseWindow?.Invoke(this, new RequestCloseWindowEventArgs(true)));
            CancelCommand = new ModelCommand(o => RequestCloseWindow?.Invoke(this, new RequestCloseWindowEventArgs(false)));
        }

        public event EventHandler<RequestCloseWindowEventArgs> RequestCloseWindow;

        public byte R
        {
            get { return _r; }
            set { _r = value; ColorChanged("R"); }
        }

        public byte G
        {
            get { return _g; }
            set { _g = value; ColorChanged("G"); }
        }

        public byte B
        {
            get { return _b; }
            set { _b = value; ColorChanged("B"); }
        }

        public Color? SelectedColor
        {
            // The getter always returns a colour, never null.
            get { return Color.FromRgb(_r, _g, _b); }
            set
            {
                // A null value is ignored. A colour goes through the three channel setters, so
                // SelectedColor is notified three times.
                if (value.HasValue)
                {
                    R = value.Value.R;
                    G = value.Value.G;
                    B = value.Value.B;
                }
            }
        }

        public ICommand ApplyCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        private void ColorChanged(string channel)
        {
            Notify(channel);
            Notify("SelectedColor");
        }
    }
}
