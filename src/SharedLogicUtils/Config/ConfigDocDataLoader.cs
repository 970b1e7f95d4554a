/*
 * Loads a typed value for IDataLoader from one config document fetched through an
 * IAsyncConfigDocLoader. The constructor validates its arguments and folds name and version into a
 * single document ID. LoadDataAsync fetches the document, then extracts the value by key, and
 * turns each stage's failure into its own exception carrying whatever ErrorResponse the callback
 * captured.
 */
using System.Threading.Tasks;
using SharedLogicUtils.Config.Models;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.Loading;

namespace SharedLogicUtils.Config
{
	/// <summary>
	/// Data loader that loads data from a specified config document, using a provided config loader.
	/// </summary>
	public class ConfigDocDataLoader<T> : IDataLoader<T> where T : class
	{
		private readonly IAsyncConfigDocLoader _configLoader;
		private readonly string _docNameAndVersion;
		
		public ConfigDocDataLoader(IAsyncConfigDocLoader configLoader, string docName, string docVersion)
		{
			_configLoader = configLoader ?? throw new System.ArgumentNullException(nameof(configLoader));
			if (string.IsNullOrEmpty(docName))
			{
				throw new System.ArgumentException($"{nameof(ConfigDocDataLoader<T>)} constructed with null or empty {nameof(docName)}");
			}

			// Unlike docName, an empty version is accepted; only null is rejected.
			if (docVersion == null)
			{
				throw new System.ArgumentNullException(nameof(docVersion));
			}
			
			this._docNameAndVersion = ConfigUtils.GetDocumentID(docName, docVersion);
		}

		public async Task<T> LoadDataAsync(string dataKey = IDataLoader<T>.DefaultDataKey)
		{
			// load document
			ErrorResponse? docLoadError = null;
			ConfigDocument configDoc =  await _configLoader.GetDocumentAsync(this._docNameAndVersion, OnDocLoadError);
			// The error is read right after the await, so it is seen only if the loader invoked
			// the callback before its task completed; a reported error throws even when a document
			// was also returned.
			if (docLoadError != null)
			{
				throw new DataSourceUnavailableException($"Failed to load config document '{this._docNameAndVersion}' from config loader of type {this._configLoader.GetType()}. {nameof(IAsyncConfigDocLoader.GetDocumentAsync)} produced error response: \n[{docLoadError}]");
			}
			
			// extract data from document
			ErrorResponse? dataLoadError = null;
			if (!configDoc.TryGetValue<T>(dataKey, out T loadedData, OnDataLoadError))
			{
				throw new ValueExtractionFailureException(this._docNameAndVersion, typeof(T), dataKey,
					dataLoadError?.ToString() ?? "[no dataLoadError]");
			}

			return loadedData;

			void OnDocLoadError(ErrorResponse response)
			{
				docLoadError = response;
			}
			
			void OnDataLoadError(ErrorResponse response)
			{
				dataLoadError = response;
			}
		}
	}
}
