// Stand-in for MouseKeyboardActivityMonitor (MouseKeyboardActivityMonitor.dll): KeyboardHookListener raises KeyDown
// for the key-down messages of this application's own message loop (a message filter), not through a
// system-wide hook.
using System;
using System.Windows.Forms;
using MouseKeyboardActivityMonitor.WinApi;

namespace MouseKeyboardActivityMonitor
{
    public class KeyboardHookListener : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x0100, WM_SYSKEYDOWN = 0x0104;
        private bool enabled;

        public KeyboardHookListener(Hooker hooker)
        {
        }

        public event KeyEventHandler KeyDown;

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

        /// <summary>Raises KeyDown; a handler that sets Handled keeps the message from the application.</summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN)
                return Raise(KeyDown, m);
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
