// The tests share the registry keys, so none runs in parallel with another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Account.Tests;

using System;
using System.Collections.Generic;
using DeepL.Config;
using DeepL.Contexts.WindowsApp.Services;
using DeepL.ViewModels.App;
using DeepL.ViewModels.Registry;
using DeepL.Utilities.Logging;
using Microsoft.Win32;

/// <summary>
/// Removes the keys the jobs write, before and after each test.
/// </summary>
public abstract class RegistryTest : IDisposable, ILogger, IAppInfoViewModel {
    /// <summary>
    /// The scheme's class key under HKLM, removed by Dispose so each registration test starts
    /// without it.
    /// </summary>
    public const string SchemeKey = @"SOFTWARE\Classes\deepl";

    /// <summary>
    /// Collects exceptions given to Error, so tests can assert how many were logged; xUnit builds a
    /// new instance per test, so the list starts empty each time.
    /// </summary>
    protected readonly List<Exception> LoggedErrors = new List<Exception>();

    protected RegistryTest() {
        // Cleans before the test too, so keys left by an aborted run cannot affect it; xUnit calls
        // Dispose again afterwards.
        this.Dispose();
    }

    protected ILogger Logger => this;

    /// <summary>
    /// Returns a new Lazy on each read, whose factory yields this instance with Version 1.2.3.
    /// </summary>
    protected Lazy<IAppInfoViewModel> AppInfo => new Lazy<IAppInfoViewModel>(() => this);

    public string Version => "1.2.3";

    /// <summary>
    /// Opens the settings key read-only on every access, giving a fresh view of what was written,
    /// or null when the key is missing.
    /// </summary>
    protected static RegistryKey SettingsKey => Registry.CurrentUser.OpenSubKey(Constants.DeepLRegistrySettings);

    public void Error(string messageTemplate, Exception exception) {
        this.LoggedErrors.Add(exception);
    }

    public void Dispose() {
        // The false argument makes a missing key a no-op instead of an ArgumentException, so the
        // cleanup before the first test succeeds.
        Registry.CurrentUser.DeleteSubKeyTree(Constants.DeepLRegistrySettings, false);
        Registry.LocalMachine.DeleteSubKeyTree(SchemeKey, false);
    }

    /// <summary>
    /// A registry whose every key throws on access.
    /// </summary>
    protected class ThrowingRegistryManager : IRegistryManager, IRegistryKeyInfo {
        /// <summary>
        /// Returns itself for every path and space, so every open or create throws
        /// UnauthorizedAccessException, as a denied registry access does.
        /// </summary>
        public IRegistryKeyInfo Get(string subKey, RegistrySpace space) => this;

        public RegistryKey OpenKey() => throw new UnauthorizedAccessException();

        public RegistryKey CreateOrOpenKey() => throw new UnauthorizedAccessException();
    }

    /// <summary>
    /// The real registry, keeping every key it hands out.
    /// </summary>
    protected class RecordingRegistryManager : IRegistryManager {
        /// <summary>
        /// Holds keys in the order handed out, including the null OpenKey returns for a missing
        /// key; tests count them and check each was disposed.
        /// </summary>
        public readonly List<RegistryKey> Keys = new List<RegistryKey>();

        /// <summary>
        /// Wraps the real manager's handle, so real keys are opened while each one returned is
        /// added to the shared list.
        /// </summary>
        public IRegistryKeyInfo Get(string subKey, RegistrySpace space) =>
            new RecordingKeyInfo(this.Keys, new RegistryManager().Get(subKey, space));

        private class RecordingKeyInfo : IRegistryKeyInfo {
            private readonly List<RegistryKey> keys;
            private readonly IRegistryKeyInfo keyInfo;

            public RecordingKeyInfo(List<RegistryKey> keys, IRegistryKeyInfo keyInfo) {
                this.keys = keys;
                this.keyInfo = keyInfo;
            }

            public RegistryKey OpenKey() => this.Record(this.keyInfo.OpenKey());

            public RegistryKey CreateOrOpenKey() => this.Record(this.keyInfo.CreateOrOpenKey());

            /// <summary>
            /// Records before returning, so a key is listed even if the caller never closes it.
            /// </summary>
            private RegistryKey Record(RegistryKey key) {
                this.keys.Add(key);
                return key;
            }
        }
    }
}
