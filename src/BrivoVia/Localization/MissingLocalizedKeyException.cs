/*
 * Exception for a missing localized key; its constructors only forward the message and inner
 * exception to Exception.
 */
using System;


namespace BrivoVia.Localization {
    public class MissingLocalizedKeyException : Exception {
        public MissingLocalizedKeyException() { }
        public MissingLocalizedKeyException(string message) : base(message) { }
        public MissingLocalizedKeyException(string message, Exception innerException) : base(message, innerException) { }
    }
}
