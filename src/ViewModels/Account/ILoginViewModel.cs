namespace DeepL.ViewModels.Account;

using System;
using System.ComponentModel;
using System.Security;
using System.Windows.Input;

public interface ILoginViewModel : INotifyPropertyChanged {
    string Message { get; set; }

    string EMail { get; set; }

    bool IsLoginWindowOpen { get; set; }

    IObservable<bool> ObserveLoginChanged { get; }

    /// <summary>
    /// Executed by the login button with the password box's SecureString as parameter.
    /// </summary>
    ICommand LoginCommand { get; }

    void OnPasswordChanged(SecureString password);
}
