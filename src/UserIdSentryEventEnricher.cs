/*
 * Enriches each Sentry event with the repository's id as the event's user id, unless the id is
 * Guid.Empty.
 */
using System;
using DeepL.Utilities.Sentry.Logging;
using DeepL.ViewModels.Account;
using Sentry;

namespace DeepL.Views.Account
{
    internal class UserIdSentryEventEnricher :
        ISentryEventEnricher
    {
        private readonly IUserIdRepository repository;

        public UserIdSentryEventEnricher(IUserIdRepository repository)
        {
            this.repository = repository;
        }

        public SentryEvent Enrich(SentryEvent ev)
        {
            var id = repository.Id;
            // An empty id means the repository could not read or store one, so the event is
            // returned without a user.
            if (id != Guid.Empty)
            {
                ev.User = new User
                {
                    Id = id.ToString()
                };
            }

            return ev;
        }
    }
}
