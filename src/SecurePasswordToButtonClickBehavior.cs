/*
 * Attached behavior that makes a button run a command with the SecurePassword of a linked
 * PasswordBox as its parameter. It also enables or disables the button whenever the command raises
 * CanExecuteChanged.
 */
namespace DeepL.Views.Account {
    using System;
    using System.Security;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Microsoft.Xaml.Behaviors;

    public class SecurePasswordToButtonClickBehavior : Behavior<Button> {
        public static readonly DependencyProperty ClickCommandProperty = DependencyProperty.Register(
            "ClickCommand", typeof(ICommand), typeof(SecurePasswordToButtonClickBehavior), new PropertyMetadata(default(ICommand), ClickCommandChanged));

        public static readonly DependencyProperty PasswordBoxProperty = DependencyProperty.Register(
            "PasswordBox", typeof(PasswordBox), typeof(SecurePasswordToButtonClickBehavior), new PropertyMetadata(default(PasswordBox)));
        
        protected override void OnAttached() {
            base.OnAttached();
            this.AssociatedObject.Click += this.ButtonClick;
        }

        /// <summary>
        /// Removes the click handler and the CanExecuteChanged handler of the command currently
        /// set, if there is one.
        /// </summary>
        protected override void OnDetaching() {
            this.AssociatedObject.Click -= this.ButtonClick;
            if(ClickCommand != null) {
                ClickCommand.CanExecuteChanged -= this.ClickCommandCanExecuteChanged;
            }
            base.OnDetaching();
        }

        public ICommand ClickCommand {
            get { return (ICommand) GetValue(ClickCommandProperty); }
            set { this.SetValue(ClickCommandProperty, value); }
        }

        /// <summary>
        /// Hooks CanExecuteChanged of each command set, through the setter or a XAML binding.
        /// </summary>
        static void ClickCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            if(e.NewValue is ICommand command) {
                command.CanExecuteChanged += ((SecurePasswordToButtonClickBehavior)d).ClickCommandCanExecuteChanged;
            }
        }

        public PasswordBox PasswordBox {
            get { return (PasswordBox)GetValue(PasswordBoxProperty); }
            set { this.SetValue(PasswordBoxProperty, value); }
        }

        void ButtonClick(object sender, RoutedEventArgs e) {
            // Null when no PasswordBox is linked. The command still gets a CanExecute check with
            // that null and runs only if the check returns true.
            SecureString commandParameter = this.PasswordBox?.SecurePassword;
            if(this.ClickCommand != null && this.ClickCommand.CanExecute(commandParameter)) {
                this.ClickCommand.Execute(commandParameter);
            }
        }

        void ClickCommandCanExecuteChanged(object sender, EventArgs e) {
            if(sender is ICommand command) {
                // The button's enabled state is updated only here, using the password at the
                // moment the command raises the event. Typing in the password box does not change
                // it through this behavior.
                this.AssociatedObject.IsEnabled = command.CanExecute(this.PasswordBox?.SecurePassword);
            }
        }
    }
}
