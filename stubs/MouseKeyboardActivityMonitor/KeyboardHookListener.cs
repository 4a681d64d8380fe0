// Stand-in for MouseKeyboardActivityMonitor (MouseKeyboardActivityMonitor.dll): KeyboardHookListener raises
// key events for the key messages of this application's own message loop (a message filter), not through a
// system-wide hook.
using System;
using System.Windows.Forms;
using MouseKeyboardActivityMonitor.WinApi;

namespace MouseKeyboardActivityMonitor
{
    public class KeyboardHookListener : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x0100, WM_KEYUP = 0x0101, WM_CHAR = 0x0102, WM_SYSKEYDOWN = 0x0104, WM_SYSKEYUP = 0x0105;
        private readonly Hooker hooker;
        private bool enabled;

        public KeyboardHookListener(Hooker hooker)
        {
            this.hooker = hooker;
        }

        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;

        /// <summary>While enabled, the listener sees the key messages of the application's message loop.</summary>
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (value == enabled) return;
                enabled = value;
                if (value) Application.AddMessageFilter(this);
                else Application.RemoveMessageFilter(this);
            }
        }

        /// <summary>Raises the key events; a handler that sets Handled keeps the message from the application.</summary>
        public bool PreFilterMessage(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_KEYDOWN:
                case WM_SYSKEYDOWN:
                    return Raise(KeyDown, m);
                case WM_KEYUP:
                case WM_SYSKEYUP:
                    return Raise(KeyUp, m);
                case WM_CHAR:
                    if (KeyPress == null) return false;
                    var press = new KeyPressEventArgs((char)m.WParam.ToInt64());
                    KeyPress(this, press);
                    return press.Handled;
            }
            return false;
        }

        private bool Raise(KeyEventHandler handler, Message m)
        {
            if (handler == null) return false;
            var e = new KeyEventArgs((Keys)m.WParam.ToInt64() | Control.ModifierKeys);
            handler(this, e);
            return e.Handled || e.SuppressKeyPress;
        }
    }
}

namespace MouseKeyboardActivityMonitor.WinApi
{
    /// <summary>Says which key messages a listener sees.</summary>
    public abstract class Hooker
    {
    }

    /// <summary>The key messages of this application.</summary>
    public class AppHooker : Hooker
    {
    }
}
