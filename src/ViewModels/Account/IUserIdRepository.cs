/*
 * Declares access to a persistent Guid user id, whether this run created it, and a Reset that
 * discards it.
 */
namespace DeepL.ViewModels.Account;

using System;

public interface IUserIdRepository {
    Guid Id { get; }

    bool CreatedOnThisRun { get; }

    void Reset();
}
