using System;
using System.Runtime.InteropServices;

namespace WinShell
{
    public enum ShowCommands : int
    {
        SW_SHOWNORMAL = 1,
    }

    /// <summary>
    /// Windows' shell32 ShellExecute. A result above 32 means the file was started.
    /// </summary>
    public static class API
    {
        [DllImport("shell32.dll")]
        public static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, ShowCommands nShowCmd);
    }
}
