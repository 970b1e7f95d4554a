/*
 * Serializable consent record holding a contract id, whether it was signed, the sign date as a
 * string, and a version defaulting to "1.0".
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace SharedLogicUtils.DataTypes.Consent
{
	[Serializable]
	public class ConsentData
	{
		[JsonProperty]
		public string contractId;

		[JsonProperty]
		public bool signed;

		[JsonProperty]
		public string signDate;

		[JsonProperty]
		[DefaultValue("1.0")]
		public string version = "1.0";
	}
}
