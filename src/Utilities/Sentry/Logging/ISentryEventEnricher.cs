/*
 * Declares a step that receives a Sentry event and returns one; the global prefix stops this
 * namespace's own Sentry segment from shadowing the library.
 */
namespace DeepL.Utilities.Sentry.Logging;

public interface ISentryEventEnricher {
    global::Sentry.SentryEvent Enrich(global::Sentry.SentryEvent ev);
}
