/*
 * Win32 imports from user32 for releasing mouse capture and sending a message to a window handle.
 */
using System;
using System.Runtime.InteropServices;

namespace SinKey.Forms;

internal static class NativeMethods
{
    [DllImport("user32.dll")]
    public static extern bool ReleaseCapture();

    [DllImport("user32.dll")]
    public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
}
