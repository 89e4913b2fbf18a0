/*
 * Declares the one logging call used here: an error with a message template and its exception.
 */
namespace DeepL.Utilities.Logging;

using System;

public interface ILogger {
    void Error(string messageTemplate, Exception exception);
}
