/*
 * Response carrying localization credentials, with three static codes: success is 0, no
 * credentials available is 1, and invalid credentials is 2. The credentials property is marked for
 * JSON serialization through Newtonsoft.Json.
 */
using Newtonsoft.Json;
using SharedLogicUtils.source.DataTypes.LocalizationPreview;

namespace SharedLogicUtils.source.Services.Query.Responses
{
	[System.Serializable]
	public class LocalizationDebugCredentialsResponse : RainierResponse
	{
		#region CONST MEMBERS
		
		public static int CODE_SUCCESS = 0;
		
		public static int CODE_ERROR_NO_CREDENTIALS_AVAILABLE = 1;
		
		public static int CODE_ERROR_INVALID_CREDENTIALS = 2;
		
		#endregion

		#region PUBLIC MEMBERS
		
		[JsonProperty]
		public LocalizationCredentials localizationCredentials { get; set; }
		
		#endregion
	}
	
}
