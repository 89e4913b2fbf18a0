/*
 * Code-behind of the inactive-subscription dialog, owned by the active main window and bound to
 * its view model.
 */
namespace DeepL.Views.Account {
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using Helper;
    using ViewModels.Account;

    [ExcludeFromCodeCoverage]
    public partial class InactiveSubscriptionView {
        public InactiveSubscriptionView(InactiveSubscriptionViewModel viewModel,
            ICurrentActiveWindow currentActiveWindow) {
            this.Owner = currentActiveWindow.GetCurrentActiveMainWindow();
            this.InitializeComponent();
            this.DataContext = viewModel;
        }

        /// <summary>
        /// Event handler that only closes the dialog.
        /// </summary>
        private void CloseWindow(object sender, RoutedEventArgs e) {
            this.Close();
        }
    }
}
