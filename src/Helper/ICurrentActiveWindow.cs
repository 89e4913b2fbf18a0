/*
 * Declares getting the currently active WPF window and the active main window.
 */
namespace DeepL.Helper;

using System.Windows;

public interface ICurrentActiveWindow {
    Window GetCurrentActiveWindow();

    Window GetCurrentActiveMainWindow();
}
