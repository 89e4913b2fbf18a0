/*
 * Declares a call that takes a native window handle and returns a bool.
 */
namespace DeepL.Utilities.Native;

using System;

public interface INativeMethods {
    bool SetForegroundWindow(IntPtr hWnd);
}
