/*
 * Serializable bundle of client and device identifiers for analytics, with every field marked for
 * Json.NET and value-based equality over all ten fields.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace SharedLogicUtils.DataTypes.ClientAnalytics
{
	[Serializable]
	public class ClientAnalyticsData
	{
		[JsonProperty]
		public int ppID;

		/// <summary>
		/// The string fields start as empty strings, so a new instance holds no nulls until a
		/// deserializer or caller assigns one.
		/// </summary>
		[JsonProperty]
		[DefaultValue("")]
		public string skuID = "";

		[JsonProperty]
		[DefaultValue("")]
		public string locale = "";

		[JsonProperty]
		[DefaultValue("")]
		public string clientSessionID = "";

		[JsonProperty]
		[DefaultValue("")]
		public string platformSessionID = "";

		[JsonProperty]
		[DefaultValue("")]
		public string idfv = "";

		[JsonProperty]
		[DefaultValue("")]
		public string deviceID = "";

		[JsonProperty]
		[DefaultValue("")]
		public string deviceType = "";

		[JsonProperty]
		[DefaultValue("")]
		public string deviceOS = "";

		[JsonProperty]
		[DefaultValue("")]
		public string ptcsGuid = "";

		/// <summary>
		/// Each field is compared by value, and a null field equals only null. GetHashCode is not
		/// overridden to match.
		/// </summary>
		public override bool Equals(object obj)
		{
			ClientAnalyticsData other = obj as ClientAnalyticsData;
			if (other == null)
			{
				return false;
			}
			// ppID compares as an int; each string goes through static object.Equals, which
			// matches two nulls or two strings with the same characters.
			return other.ppID.Equals(ppID) && Equals(other.skuID, skuID) && Equals(other.locale, locale) && Equals(other.clientSessionID, clientSessionID) && Equals(other.platformSessionID, platformSessionID) && Equals(other.idfv, idfv) && Equals(other.deviceID, deviceID) && Equals(other.deviceType, deviceType) && Equals(other.deviceOS, deviceOS) && Equals(other.ptcsGuid, ptcsGuid);
		}
	}
}
