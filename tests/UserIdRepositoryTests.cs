/*
 * Checks the user id repository against the real HKCU settings key. The first construction creates
 * a Guid, stores its string form and reports it as new; later constructions read that id back. An
 * unparsable stored value is replaced. Reset deletes the id and writes a marker of time and
 * version joined by a semicolon, even when no id is stored. Every key that is opened must be
 * disposed.
 */
namespace Account.Tests;

using System;
using System.Globalization;
using DeepL.Config;
using DeepL.Contexts.WindowsApp.Services;
using DeepL.Views.Account;
using Microsoft.Win32;
using Xunit;

public class UserIdRepositoryTests : RegistryTest {
    /// <summary>
    /// Each repository gets its own RegistryManager but the same logger and version, so two
    /// repositories in one test share the id only through the registry.
    /// </summary>
    private UserIdRepository NewRepository() => new UserIdRepository(new RegistryManager(), this.Logger, this.AppInfo);

    [Fact]
    public void Constructor_CreatesTheIdOnceAndReadsItAfterwards() {
        var first = this.NewRepository();
        var second = this.NewRepository();

        // Only the first of the two reports a new id, because the second finds the value the first
        // stored.
        Assert.True(first.CreatedOnThisRun);
        Assert.NotEqual(Guid.Empty, first.Id);
        Assert.Equal(first.Id.ToString(), SettingsKey.GetValue(Constants.DeepLRegistrySettingsId));
        Assert.False(second.CreatedOnThisRun);
        Assert.Equal(first.Id, second.Id);
        Assert.Empty(this.LoggedErrors);
    }

    [Fact]
    public void Constructor_ReplacesAnUnparsableId() {
        Registry.CurrentUser.CreateSubKey(Constants.DeepLRegistrySettings)
            .SetValue(Constants.DeepLRegistrySettingsId, "not an id");

        var repository = this.NewRepository();

        Assert.True(repository.CreatedOnThisRun);
        Assert.Equal(repository.Id.ToString(), SettingsKey.GetValue(Constants.DeepLRegistrySettingsId));
    }

    [Fact]
    public void Reset_RemovesTheIdAndLeavesTimeAndVersion() {
        var repository = this.NewRepository();

        repository.Reset();

        Assert.Null(SettingsKey.GetValue(Constants.DeepLRegistrySettingsId));
        // The marker is expected as time;version, for example an invariant-culture timestamp
        // followed by 1.2.3, so splitting on ';' must give exactly two parts.
        var marker = ((string)SettingsKey.GetValue(Constants.DeepLRegistrySettingsUninstalled)).Split(';');
        Assert.Equal(2, marker.Length);
        // Parse throws on a malformed time and so fails the test; this is the only check on the
        // first part.
        DateTime.Parse(marker[0], CultureInfo.InvariantCulture);
        Assert.Equal(this.Version, marker[1]);
        // After Reset, a new repository must create a different id, since the old value is gone.
        var next = this.NewRepository();
        Assert.True(next.CreatedOnThisRun);
        Assert.NotEqual(repository.Id, next.Id);
        Assert.Empty(this.LoggedErrors);
    }

    [Fact]
    public void Reset_WithoutAnId_StillLeavesTheMarker() {
        var repository = this.NewRepository();
        // Deletes the id value after construction, so Reset finds the key without an id and must
        // still log no error.
        Registry.CurrentUser.CreateSubKey(Constants.DeepLRegistrySettings).DeleteValue(Constants.DeepLRegistrySettingsId);

        repository.Reset();

        Assert.Empty(this.LoggedErrors);
        Assert.NotNull(SettingsKey.GetValue(Constants.DeepLRegistrySettingsUninstalled));
    }

    [Fact]
    public void ConstructorAndReset_CloseEveryKeyTheyOpen() {
        var registryManager = new RecordingRegistryManager();

        new UserIdRepository(registryManager, this.Logger, this.AppInfo);
        new UserIdRepository(registryManager, this.Logger, this.AppInfo).Reset();

        // The count fixes how many keys two constructions and one Reset ask for; an OpenKey on a
        // missing key records null, so nulls are filtered out before the disposal check.
        Assert.Equal(4, registryManager.Keys.Count);
        Assert.All(registryManager.Keys.FindAll(key => key != null),
            key => Assert.Throws<ObjectDisposedException>(() => key.GetValue(Constants.DeepLRegistrySettingsId)));
    }
}
