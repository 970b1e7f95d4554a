using System;
using SharedLogicUtils.DataTypes;

namespace SharedLogicUtils.Loading
{
	/// <summary>
	/// Represents an error which occurs when the underlying data source cannot be accessed or initialized correctly, and
	/// therefore cannot have its data loaded successfully.
	/// </summary>
	public class DataSourceUnavailableException : Exception
	{
		public DataSourceUnavailableException(string message) : base(message)
		{
		}
	}

	/// <summary>
	/// Represents an error which occurs when a loaded value cannot be read into a specified type, with a specified key,
	/// from a specified data source.
	/// </summary>
	public class ValueExtractionFailureException : Exception
	{
		/// <summary>
		/// loadedType must not be null, because its Name is read while the message is built.
		/// </summary>
		public ValueExtractionFailureException(string valueSource, Type loadedType, string valueKey, string auxMessage) : 
			base($"Failed to extract a value of type {loadedType.Name} with key '{valueKey}' from data source '{valueSource}'.\n{auxMessage}")
		{
		}
	}
}
