/*
 * Checks the URI scheme registration against the real registry. A successful TryRegister must
 * leave the deepl class key under HKLM with its description, the URL Protocol value, an icon and
 * an open command pointing at the running executable. It must also have closed every key it
 * opened. When the registry throws, TryRegister must return false.
 */
namespace Account.Tests;

using System;
using System.Reflection;
using DeepL.Views.Account;
using Microsoft.Win32;
using Xunit;

public class ApplicationUriSchemeRegistrationTests : RegistryTest {
    [Fact]
    public void TryRegister_WritesTheSchemeForAllUsers() {
        // GetEntryAssembly can return null, so the defining assembly's location is the fallback.
        var exe = (Assembly.GetEntryAssembly() ?? typeof(ApplicationUriSchemeRegistration).Assembly).Location;

        var registryManager = new RecordingRegistryManager();

        Assert.True(new ApplicationUriSchemeRegistration(registryManager).TryRegister());

        var scheme = Registry.LocalMachine.OpenSubKey(SchemeKey);
        Assert.Equal("URL:DeepL SSO Protocol", scheme.GetValue(""));
        Assert.Equal("", scheme.GetValue("URL Protocol"));
        Assert.Equal(exe + ",1", scheme.OpenSubKey("DefaultIcon").GetValue(""));
        Assert.Equal("\"" + exe + "\" \"%1\"", scheme.OpenSubKey(@"shell\open\command").GetValue(""));
        // GetValue on a disposed RegistryKey throws ObjectDisposedException, so this proves each
        // recorded key was closed.
        Assert.All(registryManager.Keys, key => Assert.Throws<ObjectDisposedException>(() => key.GetValue("")));
    }

    [Fact]
    public void TryRegister_ReturnsFalse_WhenTheRegistryFails() {
        Assert.False(new ApplicationUriSchemeRegistration(new ThrowingRegistryManager()).TryRegister());
    }
}
