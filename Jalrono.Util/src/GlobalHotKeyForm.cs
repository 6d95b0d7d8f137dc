/*
 * Binds system-wide hotkeys to this form's window through user32, keeping a map from registration
 * id to callback. Registration stores the action only when Windows accepts it; WndProc looks up
 * the id carried by each hotkey message and runs it; closing the form unregisters every entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Linq;

namespace Jalrono.Util
{
    public class GlobalHotKeyForm : Form
    {
        public GlobalHotKeyForm()
        {
            Closing += OnClosing;
        }

        [Flags]
        public enum KeyModifier
        {
            None = 0x0,
            Alt = 0x1,
            Control = 0x2,
            Shift = 0x4,
            WinKey = 0x8
        }

        [DllImport("user32.dll")]
        private static extern bool RegisterHotKey(IntPtr HWnd, int id, int fsModifiers, int VK);

        [DllImport("user32.dll")]
        private static extern bool UnregisterHotKey(IntPtr HWnd, int id);

        private readonly Dictionary<int, Action> _registrations = new Dictionary<int, Action>();

        public int? RegisterHotKey(KeyModifier modifier, Keys key, Action action)
        {
            // Next id is one above the largest in use; an empty map yields 0, so the first id is
            // 1.
            var id = _registrations.Keys.DefaultIfEmpty().Max() + 1;

            // An enum's hash code is its numeric value, passed here as the virtual-key code.
            var result = RegisterHotKey(Handle, id, (int) modifier, key.GetHashCode());
            if(result)
                _registrations.Add(id, action);

            return result ? id : (int?) null;
        }

        public void UnregisterHotKey(int registrationID)
        {
            if(_registrations.ContainsKey(registrationID))
            {
                UnregisterHotKey(Handle, registrationID);

                _registrations.Remove(registrationID);
            }
        }

        private void OnClosing(object sender, CancelEventArgs cancelEventArgs)
        {
            // Copy the keys first, since UnregisterHotKey removes entries during the loop.
            foreach(var registrationID in _registrations.Keys.ToList())
            {
                UnregisterHotKey(registrationID);
            }
            _registrations.Clear();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // 0x312 is WM_HOTKEY; its WParam holds the registered id.
            if(m.Msg == 0x312)
            {
                var id = m.WParam.ToInt32();

                if(_registrations.ContainsKey(id))
                {
                    _registrations[id]();
                }
            }
        }
    }
}
