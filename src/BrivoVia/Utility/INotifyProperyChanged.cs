/*
 * Declares an event that passes an object and a string to its handlers.
 */
using System;

namespace BrivoVia.Utility
{
	interface INotifyProperyChanged
	{
		event Action<object, string> OnPropertyChanged;
	}
}
