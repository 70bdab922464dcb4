/*
 * Plain attribute for fields and properties, storing a key from the constructor and an optional
 * FallbackValue set by name.
 */
using System;
namespace BrivoVia.Localization
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class LocalizedAttribute : Attribute
	{
		public string Key { get; set; } 
		public string FallbackValue { get; set; } 

		public LocalizedAttribute(string key)
		{
			Key = key;
		}
	}
}
