// Stand-in for the BZ helper library (namespace BZ): the IME calls of imm32. Only the members that
// eMetaEdit2 calls. Off Windows there is no IME context: ImmGetContext gives IntPtr.Zero, which the
// caller takes as "no IME input", and the others do nothing.
using System;
using System.Runtime.InteropServices;

namespace BZ {
public static class Win32 {
    static readonly bool _bWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;

    [DllImport("imm32.dll", EntryPoint = "ImmGetContext")]
    static extern IntPtr GetContext(IntPtr hWnd);
    [DllImport("imm32.dll", EntryPoint = "ImmGetOpenStatus")]
    static extern int GetOpenStatus(IntPtr hIMC);
    [DllImport("imm32.dll", EntryPoint = "ImmGetCompositionStringW")]
    static extern int GetCompositionString(IntPtr hIMC, int dwIndex, IntPtr lpBuf, int dwBufLen);
    [DllImport("imm32.dll", EntryPoint = "ImmReleaseContext")]
    static extern bool ReleaseContext(IntPtr hWnd, IntPtr hIMC);

    public static IntPtr ImmGetContext(IntPtr hWnd) { return _bWindows ? GetContext(hWnd) : IntPtr.Zero; }

    public static int ImmGetOpenStatus(IntPtr hIMC) { return _bWindows ? GetOpenStatus(hIMC) : 0; }

    // The byte size of the composition string when lpBuf is null and dwBufLen 0.
    public static int ImmGetCompositionString(IntPtr hIMC, int dwIndex, IntPtr lpBuf, int dwBufLen)
    {
        return _bWindows ? GetCompositionString(hIMC, dwIndex, lpBuf, dwBufLen) : 0;
    }

    public static bool ImmReleaseContext(IntPtr hWnd, IntPtr hIMC) { return _bWindows && ReleaseContext(hWnd, hIMC); }
}
}
