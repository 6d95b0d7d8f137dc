/*
 * Restores a minimized form through the Win32 ShowWindow call with SW_RESTORE; forms in any other
 * window state are left as they are.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Jalrono.Util
{
    public static class FormExtension
    {
        private const uint SW_RESTORE = 9;

        [DllImport("user32.dll")]
        static extern int ShowWindow(IntPtr hWnd, uint Msg);

        public static void Restore(this Form form)
        {
            if (form.WindowState == FormWindowState.Minimized)
            {
                ShowWindow(form.Handle, SW_RESTORE);
            }
        }
    }
}
