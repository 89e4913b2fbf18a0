/*
 * Checks that the enricher sets the event's user id to the repository's Guid string. When the
 * registry throws, the repository must fall back to Guid.Empty, log exactly one error and not
 * report the id as created. In that case the enricher must leave the event's existing user object
 * in place.
 */
namespace Account.Tests;

using System;
using DeepL.Contexts.WindowsApp.Services;
using DeepL.Views.Account;
using Sentry;
using Xunit;

public class UserIdSentryEventEnricherTests : RegistryTest {
    [Fact]
    public void Enrich_SetsTheStoredUserId() {
        var repository = new UserIdRepository(new RegistryManager(), this.Logger, this.AppInfo);
        var enricher = new UserIdSentryEventEnricher(repository);

        var ev = enricher.Enrich(new SentryEvent());

        Assert.NotEqual(Guid.Empty, repository.Id);
        Assert.Equal(repository.Id.ToString(), ev.User.Id);
    }

    [Fact]
    public void Enrich_KeepsTheUser_WhenTheRegistryFails() {
        var repository = new UserIdRepository(new ThrowingRegistryManager(), this.Logger, this.AppInfo);
        // A preset user lets the test see whether the enricher replaced it, checked by reference
        // with Assert.Same.
        var user = new SentryUser { Id = "earlier" };

        var ev = new UserIdSentryEventEnricher(repository).Enrich(new SentryEvent { User = user });

        Assert.Equal(Guid.Empty, repository.Id);
        Assert.False(repository.CreatedOnThisRun);
        Assert.Single(this.LoggedErrors);
        Assert.Same(user, ev.User);
    }
}
