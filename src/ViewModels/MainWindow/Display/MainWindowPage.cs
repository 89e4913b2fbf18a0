/*
 * Lists the main window's pages; Overlay is the only one.
 */
namespace DeepL.ViewModels.MainWindow.Display;

public enum MainWindowPage {
    Overlay
}
