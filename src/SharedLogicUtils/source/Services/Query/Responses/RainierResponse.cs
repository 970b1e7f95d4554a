using System;

namespace SharedLogicUtils.source.Services.Query.Responses
{
	/// <summary>
	/// Base for every query response; subclasses add their payloads next to error and message.
	/// </summary>
	[Serializable]
	public class RainierResponse
	{
		/// <summary>
		/// If error is zero, then success!
		/// </summary>
		public int      error;
		public string   message;

        public override string ToString()
        {
            return $"{error}: {message}";
        }
    }

}
