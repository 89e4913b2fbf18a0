namespace Account.Tests;

using System;
using System.Globalization;
using DeepL.Config;
using DeepL.Contexts.WindowsApp.Services;
using DeepL.Views.Account;
using Microsoft.Win32;
using Xunit;

public class UserIdRepositoryTests : RegistryTest {
    private UserIdRepository NewRepository() => new UserIdRepository(new RegistryManager(), this.Logger, this.AppInfo);

    [Fact]
    public void Constructor_CreatesTheIdOnceAndReadsItAfterwards() {
        var first = this.NewRepository();
        var second = this.NewRepository();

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
        var marker = ((string)SettingsKey.GetValue(Constants.DeepLRegistrySettingsUninstalled)).Split(';');
        Assert.Equal(2, marker.Length);
        DateTime.Parse(marker[0], CultureInfo.InvariantCulture);
        Assert.Equal(this.Version, marker[1]);
        var next = this.NewRepository();
        Assert.True(next.CreatedOnThisRun);
        Assert.NotEqual(repository.Id, next.Id);
        Assert.Empty(this.LoggedErrors);
    }

    [Fact]
    public void Reset_WithoutAnId_LogsAndLeavesNoMarker() {
        var repository = this.NewRepository();
        Registry.CurrentUser.CreateSubKey(Constants.DeepLRegistrySettings).DeleteValue(Constants.DeepLRegistrySettingsId);

        repository.Reset();

        Assert.Single(this.LoggedErrors);
        Assert.Null(SettingsKey.GetValue(Constants.DeepLRegistrySettingsUninstalled));
    }
}
