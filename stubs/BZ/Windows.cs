// Stand-in for the BZ helper library (namespace BZ.Windows): key state and status-bar text.
// Only the members that eMetaEdit2 calls, written from its callers.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BZ.Windows {
public static class API {
    [DllImport("user32.dll", EntryPoint = "GetKeyState")]
    static extern short User32GetKeyState(int nVirtKey);

    // As user32's GetKeyState: the high bit is set while the key is down, the low bit while a lock
    // key is on. Off Windows the modifier and lock keys are read through Control, which cannot
    // tell the left key from the right one; other keys read as up.
    public static short GetKeyState(int vk)
    {
        if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            return User32GetKeyState(vk);
        Keys down = Keys.None;
        switch (vk) {
        case 0x10: case 0xA0: case 0xA1: down = Keys.Shift; break;
        case 0x11: case 0xA2: case 0xA3: down = Keys.Control; break;
        case 0x12: case 0xA4: case 0xA5: down = Keys.Alt; break;
        case 0x14: case 0x90: case 0x91:
            return (short)(Control.IsKeyLocked((Keys)vk) ? 1 : 0);
        }
        return down != Keys.None && (Control.ModifierKeys & down) == down ? unchecked((short)0x8000) : (short)0;
    }
}

// Keeps the status bar's text and puts it back on Dispose, so that text set meanwhile is temporary.
public class XSetStatusText : IDisposable {
    readonly StatusBar _bar;
    readonly string _sOld;

    public XSetStatusText(StatusBar bar)
    {
        _bar = bar;
        _sOld = bar.Text;
    }

    public void Dispose() { _bar.Text = _sOld; }
}
}
