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
		/// Each string field is compared with Equals, so a null field on other throws; ppID uses
		/// value equality. GetHashCode is not overridden to match.
		/// </summary>
		public override bool Equals(object obj)
		{
			ClientAnalyticsData other = obj as ClientAnalyticsData;
			if (other == null)
			{
				return false;
			}
			return other.ppID.Equals(ppID) && other.skuID.Equals(skuID) && other.locale.Equals(locale) && other.clientSessionID.Equals(clientSessionID) && other.platformSessionID.Equals(platformSessionID) && other.idfv.Equals(idfv) && other.deviceID.Equals(deviceID) && other.deviceType.Equals(deviceType) && other.deviceOS.Equals(deviceOS) && other.ptcsGuid.Equals(ptcsGuid);
		}
	}
}
