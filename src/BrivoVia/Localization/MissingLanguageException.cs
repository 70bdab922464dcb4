/*
 * Exception for a missing language, with the usual empty and message constructors.
 */
using System;
namespace BrivoVia.Localization
{
	public class MissingLanguageException : Exception
	{
		public MissingLanguageException()
			: base()
		{
		}

		public MissingLanguageException(string message)
			: base(message)
		{
		}
	}
}
