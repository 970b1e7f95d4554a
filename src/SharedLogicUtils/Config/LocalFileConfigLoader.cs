using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SharedLogicUtils;
using SharedLogicUtils.Config;
using SharedLogicUtils.Config.Models;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.Loading;
using SharedLogicUtils.Utils;
using TimeProvider.source;

namespace SharedLogicUtils.Config
{
    /// <summary>
    /// Loads config files directly from the local file system.
    /// </summary>
    public class LocalFileConfigLoader : IConfigLoader, IAsyncConfigDocLoader
    {
        /// <summary>
        /// Default JSON deserialization settings that prevents Newtonsoft.JSON from converting
        /// date strings to DateTime objects. This preserves original date string formats.
        /// </summary>
        private static readonly JsonSerializerSettings DefaultParseSettings = new()
        {
            DateParseHandling = DateParseHandling.None
        };

        private readonly IFileSystem _fileSystem;
        private readonly string _configFilesRoot;
        private readonly ITimeProvider _timeProvider;
        private readonly IJsonSettingsProvider _jsonSerializationSettingsProvider;
        /// <summary>
        /// Keyed by the exact id string passed to GetDocumentAsync. Each entry holds the
        /// time-filtered result from the first successful load, until ClearCache.
        /// </summary>
        private readonly ConcurrentDictionary<string, ConfigDocument> _cachedDocuments = new();

        /// <summary>
        /// Initializes a new instance of the LocalFileConfigLoader class.
        /// </summary>
        /// <param name="fileSystem">The file system implementation to use.</param>
        /// <param name="configFilesRoot">The root directory containing config JSON files.</param>
        /// <param name="timeProvider">The time provider for filtering entries by date.</param>
        /// <param name="jsonSettingsProvider">Optional provider for custom JSON settings per document.</param>
        /// <exception cref="ArgumentNullException">Thrown when fileSystem, configFilesRoot, or timeProvider is null.</exception>
        public LocalFileConfigLoader(
            IFileSystem fileSystem,
            string configFilesRoot,
            ITimeProvider timeProvider,
            IJsonSettingsProvider? jsonSettingsProvider = null)
        {
            _fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            _configFilesRoot = configFilesRoot ?? throw new ArgumentNullException(nameof(configFilesRoot));
            _timeProvider = timeProvider ?? throw new ArgumentNullException(nameof(timeProvider));
            _jsonSerializationSettingsProvider = jsonSettingsProvider ?? new DefaultJsonSettingsProvider();
        }

        /// <summary>
        /// Creates a LocalFileConfigLoader that always returns current (latest) config entries.
        /// </summary>
        /// <param name="fileSystem">The file system implementation to use.</param>
        /// <param name="configFilesRoot">The root directory containing config JSON files.</param>
        /// <param name="jsonSettingsProvider">Optional provider for custom JSON settings per document.</param>
        /// <returns>A new LocalFileConfigLoader instance configured to return the latest config entries.</returns>
        /// <exception cref="ArgumentNullException">Thrown when fileSystem or configFilesRoot is null.</exception>
        public static LocalFileConfigLoader CreateWithoutTimeTraveling(
            IFileSystem fileSystem,
            string configFilesRoot,
            IJsonSettingsProvider? jsonSettingsProvider = null)
        {
            // With DateTime.MaxValue as the current time, every entry passes the date filter. Each
            // key then takes the entry with the latest parseable from date. Entries whose from
            // cannot be parsed also map to MaxValue, so they pass and sort first.
            return new LocalFileConfigLoader(fileSystem, configFilesRoot, new MaxDateTimeTimeProvider(), jsonSettingsProvider);
        }

        /// <summary>
        /// Creates a LocalFileConfigLoader with time traveling support.
        /// </summary>
        /// <param name="fileSystem">The file system implementation to use.</param>
        /// <param name="configFilesRoot">The root directory containing config JSON files.</param>
        /// <param name="timeProvider">The time provider for filtering entries by date.</param>
        /// <param name="jsonSettingsProvider">Optional provider for custom JSON settings per document.</param>
        /// <returns>A new LocalFileConfigLoader instance configured with the specified time provider.</returns>
        /// <exception cref="ArgumentNullException">Thrown when fileSystem, configFilesRoot, or timeProvider is null.</exception>
        public static LocalFileConfigLoader CreateWithTimeTraveling(
            IFileSystem fileSystem,
            string configFilesRoot,
            ITimeProvider timeProvider,
            IJsonSettingsProvider? jsonSettingsProvider = null)
        {
            return new LocalFileConfigLoader(fileSystem, configFilesRoot, timeProvider, jsonSettingsProvider);
        }

        #region Async Methods

        /// <summary>
        /// Gets a configuration document from the local file system by parsing the JSON file.
        /// </summary>
        /// <param name="documentName">The name of the document (e.g., "localization_en").</param>
        /// <param name="version">The version of the document.</param>
        /// <param name="onError">Optional callback invoked when file loading or parsing fails.</param>
        /// <returns>A Task containing the loaded and processed configuration document.</returns>
        public async Task<ConfigDocument> GetDocumentAsync(string documentName, string version, 
            Action<ErrorResponse>? onError = null)
        {
            string documentId = ConfigUtils.GetDocumentID(documentName, version);
            return await GetDocumentAsync(documentId, onError);
        }

        /// <summary>
        /// Gets a configuration document from the local file system by its full identifier.
        /// </summary>
        /// <param name="documentNameAndVersion">The document identifier (e.g., "localization_en_v987204579").</param>
        /// <param name="onError">Optional callback invoked when file loading or parsing fails.</param>
        /// <returns>A Task containing the loaded and processed configuration document.</returns>
        public Task<ConfigDocument> GetDocumentAsync(string documentNameAndVersion, Action<ErrorResponse>? onError = null)
        {

            // Check cache first
            if (_cachedDocuments.TryGetValue(documentNameAndVersion, out var cachedDoc))
            {
                // A cache hit skips the file and the date filter. A document loaded under one
                // time-traveled date stays in use after the provider's time moves, until
                // ClearCache.
                return Task.FromResult(cachedDoc);
            }

            // Find the config file
            string? configFilePath = FindConfigFile(documentNameAndVersion);

            // Failures are never cached, so every later call for a missing id searches the disk
            // again.
            if (string.IsNullOrEmpty(configFilePath))
            {
                onError?.Invoke(ErrorResponseUtils.GetErrorResponse(ErrorResponseUtils.ERROR_CONFIG_DOCUMENT_NOT_FOUND,
                    $"Could not find config file for '{documentNameAndVersion}'"));
                // The caller gets default rather than an exception. The only failure signal is
                // onError, and only when one was passed.
                return Task.FromResult<ConfigDocument>(default);
            }

            try
            {
                string fileText = _fileSystem.File.ReadAllText(configFilePath);
                var uploadDoc = ParseUploadDocument(fileText);

                var document = ConvertToConfigDocument(documentNameAndVersion, uploadDoc);
                // Two concurrent loads of the same id can both parse the file. The first TryAdd
                // wins the cache slot, but each caller still receives the instance it built
                // itself.
                _cachedDocuments.TryAdd(documentNameAndVersion, document);

                return Task.FromResult(document);
            }
            catch (Exception ex)
            {
                // Catches any read or parse failure, including a non-object JSON root or a missing
                // values member in the typed branches. It reports 42034, distinct from 44001 for a
                // missing file, and caches nothing.
                onError?.Invoke(ErrorResponseUtils.GetErrorResponse(ErrorResponseUtils.ERROR_INVALID_CONFIG_JSON,
                    $"Failed to load config file '{configFilePath}': {ex.Message}"));
                return Task.FromResult<ConfigDocument>(default);
            }
        }

        /// <summary>
        /// Not supported when reading local files.
        /// </summary>
        /// <param name="documentName">The name of the document (e.g., "localization_en").</param>
        /// <param name="version">The version of the document.</param>
        /// <param name="timeSpan">Time span parameter.</param>
        /// <param name="onError">Optional callback.</param>
        /// <returns>Never returns.</returns>
        public Task<ConfigDocument> GetDocumentAsync(string documentName, string version, string timeSpan, 
            Action<ErrorResponse>? onError = null)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported when reading local files.
        /// </summary>
        /// <param name="documentNameAndVersion">The document identifier (e.g., "localization_en_v987204579").</param>
        /// <param name="span">Time span parameter.</param>
        /// <param name="onError">Optional callback.</param>
        /// <returns>Never returns.</returns>
        public Task<ConfigDocument> GetDocumentAsync(string documentNameAndVersion, TimeSpan span, 
            Action<ErrorResponse>? onError = null)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets multiple configuration documents from the local file system efficiently.
        /// </summary>
        /// <param name="docIDs">List of document identifiers to retrieve.</param>
        /// <param name="docs">List to populate with the loaded documents.</param>
        /// <param name="onError">Optional callback invoked when file loading or parsing fails.</param>
        /// <returns>A Task that completes when all documents are loaded.</returns>
        public async Task GetDocumentsNonAllocAsync(List<string> docIDs, List<ConfigDocument> docs, 
            Action<ErrorResponse>? onError = null)
        {
            // Loads run one after another. Each id appends exactly one item, default when loading
            // fails, so docs grows by docIDs.Count in docIDs order after anything it already held.
            foreach (string id in docIDs)
            {
                var doc = await GetDocumentAsync(id, onError);
                docs.Add(doc);
            }
        }

        #endregion

        #region Synchronous Methods

        /// <summary>
        /// Retrieves a cached configuration document by name and version.
        /// </summary>
        /// <param name="documentName">The name of the document to retrieve.</param>
        /// <param name="version">The version of the document to retrieve.</param>
        /// <param name="onError">Optional callback invoked when the document is not found in cache.</param>
        /// <returns>The cached configuration document, or null if not found.</returns>
        public ConfigDocument GetCachedDocument(string documentName, string version, 
            Action<ErrorResponse>? onError = null)
        {
            string documentId = ConfigUtils.GetDocumentID(documentName, version);
            return GetCachedDocument(documentId, onError);
        }

        /// <summary>
        /// Retrieves a cached configuration document by its identifier.
        /// </summary>
        /// <param name="id">The document identifier to retrieve.</param>
        /// <param name="onError">Optional callback invoked when the document is not found.</param>
        /// <returns>The cached configuration document, or null if not found.</returns>
        public ConfigDocument GetCachedDocument(string id, Action<ErrorResponse>? onError = null)
        {
            if (!_cachedDocuments.TryGetValue(id, out var document))
            {
                if (onError != null)
                {
                    onError(ErrorResponseUtils.GetErrorResponse(ErrorResponseUtils.ERROR_CONFIG_DOCUMENT_NOT_FOUND, 
                        $"Could not find cached config doc by id '{id}'"));
                }
            }
            return document;
        }

        /// <summary>
        /// Gets a typed value from a configuration document by document name, version, and key name.
        /// This is an async method that may trigger document loading.
        /// </summary>
        /// <typeparam name="T">The type to deserialize the value to.</typeparam>
        /// <param name="documentName">The document name.</param>
        /// <param name="version">The document version.</param>
        /// <param name="keyName">The key name to retrieve.</param>
        /// <param name="onError">Optional error callback.</param>
        /// <returns>A Task containing the value, or null if not found.</returns>
        public async Task<T?> GetValueAsync<T>(string documentName, string version, string keyName, 
            Action<ErrorResponse>? onError = null) where T : class
        {
            string documentId = ConfigUtils.GetDocumentID(documentName, version);
            return await GetValueAsync<T>(documentId, keyName, onError);
        }

        /// <summary>
        /// Gets a typed value from a configuration document by document identifier and key name.
        /// This is an async method that may trigger document loading.
        /// </summary>
        /// <typeparam name="T">The type to deserialize the value to.</typeparam>
        /// <param name="documentNameAndVersion">The document identifier.</param>
        /// <param name="keyName">The key name to retrieve.</param>
        /// <param name="onError">Optional error callback.</param>
        /// <returns>A Task containing the value, or null if not found.</returns>
        public async Task<T?> GetValueAsync<T>(string documentNameAndVersion, string keyName, 
            Action<ErrorResponse>? onError = null) where T : class
        {
            var document = await GetDocumentAsync(documentNameAndVersion, onError);

            if (!document.TryGetValue(keyName, out T? value))
            {
                onError?.Invoke(ErrorResponseUtils.GetErrorResponse(ErrorResponseUtils.ERROR_CONFIG_KEY_NOT_FOUND, 
                    $"Could not find key '{keyName}' in document '{documentNameAndVersion}'"));
            }

            return value;
        }

        /// <summary>
        /// Gets multiple typed values from a configuration document using the same key name.
        /// </summary>
        /// <typeparam name="T">The type to deserialize the values to.</typeparam>
        /// <param name="configIDs">List of configuration document identifiers.</param>
        /// <param name="sameKey">The key name to retrieve from each document.</param>
        /// <param name="onError">Optional error callback.</param>
        /// <returns>A Task containing a dictionary of document ID to value mappings.</returns>
        public async Task<Dictionary<string, T?>> GetValuesAsync<T>(List<string> configIDs, string sameKey, 
            Action<ErrorResponse>? onError) where T : class
        {
            // ToDictionary throws ArgumentException if configIDs contains the same id twice.
            var configIDKeyMap = configIDs.ToDictionary(input => input, _ => sameKey);
            return await GetValuesAsync<T>(configIDKeyMap, onError);
        }

        /// <summary>
        /// Gets multiple typed values from different configuration documents using corresponding key names.
        /// </summary>
        /// <typeparam name="T">The type to deserialize the values to.</typeparam>
        /// <param name="configIDKeyMap">Dictionary mapping document IDs to key names.</param>
        /// <param name="onError">Optional error callback.</param>
        /// <returns>A Task containing a dictionary of document ID to value mappings.</returns>
        public async Task<Dictionary<string, T?>> GetValuesAsync<T>(Dictionary<string, string> configIDKeyMap, 
            Action<ErrorResponse>? onError) where T : class
        {
            Dictionary<string, T?> results = new();

            // Each document is loaded or taken from cache in turn. A missing key still adds an
            // entry for that id, holding whatever value TryGetValue produced.
            foreach (var kvp in configIDKeyMap)
            {
                var value = await GetValueAsync<T>(kvp.Key, kvp.Value, onError);
                results.Add(kvp.Key, value);
            }

            return results;
        }

        /// <summary>
        /// Gets a cached typed value from a document without triggering document loading.
        /// </summary>
        /// <typeparam name="T">The type to deserialize the value to.</typeparam>
        /// <param name="id">The document identifier.</param>
        /// <param name="keyName">The key name to retrieve.</param>
        /// <param name="onError">Optional error callback.</param>
        /// <returns>The cached value, or null if not found or if deserialization fails.</returns>
        public T? GetCachedValue<T>(string id, string keyName, 
            Action<ErrorResponse>? onError = null) where T : class
        {
            var document = GetCachedDocument(id, onError);

            if (!document.TryGetValue(keyName, out T? value))
            {
                onError?.Invoke(ErrorResponseUtils.GetErrorResponse(ErrorResponseUtils.ERROR_CONFIG_KEY_NOT_FOUND, 
                    $"Could not find key '{keyName}' in document '{id}'"));
            }

            return value;
        }

        /// <summary>
        /// Gets multiple cached typed values from a document using multiple key names.
        /// </summary>
        /// <typeparam name="T">The type to deserialize the values to.</typeparam>
        /// <param name="id">The document identifier.</param>
        /// <param name="keys">The collection of key names to retrieve.</param>
        /// <param name="onError">Optional error callback.</param>
        /// <returns>Dictionary of key name to value mappings, or empty dictionary if document not found.</returns>
        public Dictionary<string, T?> GetCachedValues<T>(string id, IReadOnlyCollection<string> keys, 
            Action<ErrorResponse>? onError = null) where T : class
        {
            var document = GetCachedDocument(id, onError);

            // A document with no key map gives an empty dictionary, even when keys were requested.
            if (document.keys == null)
            {
                return new Dictionary<string, T?>();
            }

            Dictionary<string, T?> results = new();

            foreach (string key in keys)
            {
                // Null or empty keys are left out of the result. A key missing from the document
                // is still present and maps to default. A repeated key overwrites its own slot.
                if (!string.IsNullOrEmpty(key))
                {
                    if (document.keys.TryGetValue(key, out var value))
                    {
                        // Uses the same per-document settings that produced contentString at load
                        // time, so card-sources- documents round-trip with their own settings.
                        var settings = _jsonSerializationSettingsProvider.GetSettings(id);
                        results[key] = JsonConvert.DeserializeObject<T>(value.contentString, settings);
                    }
                    else
                    {
                        results[key] = default;
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Gets a list of all document identifiers currently cached by this loader.
        /// </summary>
        /// <returns>A list of cached document identifiers.</returns>
        public List<string> GetCachedConfigList()
        {
            // Returns a snapshot copy; later loads or clears do not change the returned list.
            return _cachedDocuments.Keys.ToList();
        }

        /// <summary>
        /// Clears all cached documents from memory, forcing them to be reloaded on next access.
        /// </summary>
        public void ClearCache()
        {
            // After clearing, the next access rereads the file, reapplies the date filter at the
            // provider's current time, and issues a new revision.
            _cachedDocuments.Clear();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Finds the config file for the given document name and version.
        /// Searches recursively through the config root directory and all subdirectories.
        /// </summary>
        /// <param name="documentNameAndVersion">The document identifier.</param>
        /// <returns>The full path to the config file, or null if not found.</returns>
        private string? FindConfigFile(string documentNameAndVersion)
        {
            // First try direct root directory lookup for performance
            string fileName = documentNameAndVersion + ".json";
            // The id becomes the file name directly. For example, "localization_en_v2" is looked
            // up as "localization_en_v2.json" under the root.
            string directPath = Path.Combine(_configFilesRoot, fileName);
            
            if (_fileSystem.File.Exists(directPath))
            {
                return directPath;
            }

            // If not found in root, search recursively through all subdirectories
            try
            {
                // The id is also the search pattern. If several subfolders hold the same file
                // name, whichever one GetFiles lists first is used.
                var allFiles = _fileSystem.Directory.GetFiles(_configFilesRoot, fileName, SearchOption.AllDirectories);
                return allFiles.FirstOrDefault();
            }
            catch
            {
                // If recursive search fails, return null
                return null;
            }
        }

        /// <summary>
        /// Parses raw JSON file content into an UploadDocument structure.
        /// </summary>
        /// <param name="fileText">The raw JSON content from a config file.</param>
        /// <returns>The parsed UploadDocument.</returns>
        private UploadDocument ParseUploadDocument(string fileText)
        {
            // JObject.Parse uses its own default settings, not DefaultParseSettings. An
            // ISO-looking content string can arrive as JTokenType.Date, which is why Date is
            // tested beside String.
            var json = JObject.Parse(fileText);

            // Detect document type based on content structure
            bool isValueDocument = false;
            bool isArrayDocument = false;
            bool isBinaryDocument = false;

            // Only the first entry decides the shape of the whole file. String or date content
            // gives a value document, and array content gives an array document. Missing content
            // with isBinary true gives a binary document. Objects, numbers and anything else fall
            // through to the standard UploadDocument format.
            if (json.ContainsKey("values") && json["values"].Count() > 0)
            {
                // An entry with no content token reads as null here. That sends detection to the
                // isBinary check instead of the type checks.
                var firstValue = json["values"][0]["content"];
                if (firstValue != null)
                {
                    // Check if content is a value (string or date)
                    if (firstValue.Type == JTokenType.String || 
                        firstValue.Type == JTokenType.Date)
                    {
                        isValueDocument = true;
                    }
                    // Check if content is an array
                    else if (firstValue.Type == JTokenType.Array)
                    {
                        isArrayDocument = true;
                    }
                }
                else
                {
                    // Check for binary file references
                    var isBinary = json["values"][0]["isBinary"];
                    if (isBinary != null && isBinary.Value<bool>())
                    {
                        isBinaryDocument = true;
                    }
                }
            }

            UploadDocument uploadDoc = default;

            if (isBinaryDocument)
            {
                // Load binary content
                var arrayDoc = JsonConvert.DeserializeObject<UploadArrayDocument>(fileText, DefaultParseSettings);
                
                uploadDoc.id = arrayDoc.id;
                uploadDoc.type = arrayDoc.type;
                uploadDoc.values = new UploadDocumentEntry[arrayDoc.values.Length];

                for (int i = 0; i < arrayDoc.values.Length; i++)
                {
                    // Construct full file path relative to config root
                    string binaryFilePath = Path.Combine(_configFilesRoot, arrayDoc.values[i].file);
                    
                    uploadDoc.values[i] = new UploadDocumentEntry()
                    {
                        keyName = arrayDoc.values[i].keyName,
                        dates = arrayDoc.values[i].dates,
                        contentBinary = _fileSystem.File.Exists(binaryFilePath) ? _fileSystem.File.ReadAllBytes(binaryFilePath) : null,
                        isBinary = true,
                        contentType = arrayDoc.values[i].contentType
                    };
                }
            }
            else if (isArrayDocument)
            {
                // Load as array content
                var arrayDoc = JsonConvert.DeserializeObject<UploadArrayDocument>(fileText, DefaultParseSettings);
                
                uploadDoc.id = arrayDoc.id;
                uploadDoc.type = arrayDoc.type;
                uploadDoc.values = new UploadDocumentEntry[arrayDoc.values.Length];

                for (int i = 0; i < arrayDoc.values.Length; i++)
                {
                    uploadDoc.values[i] = new UploadDocumentEntry()
                    {
                        keyName = arrayDoc.values[i].keyName,
                        dates = arrayDoc.values[i].dates,
                        content = new Dictionary<string, object>() { { arrayDoc.values[i].keyName, arrayDoc.values[i].content } },
                        contentType = arrayDoc.values[i].contentType
                    };
                }
            }
            else if (isValueDocument)
            {
                // Load as value content
                var valueDoc = JsonConvert.DeserializeObject<UploadValueDocument>(fileText, DefaultParseSettings);
                
                uploadDoc.id = valueDoc.id;
                uploadDoc.type = valueDoc.type;
                uploadDoc.values = new UploadDocumentEntry[valueDoc.values.Length];

                for (int i = 0; i < valueDoc.values.Length; i++)
                {
                    uploadDoc.values[i] = new UploadDocumentEntry()
                    {
                        keyName = valueDoc.values[i].keyName,
                        dates = valueDoc.values[i].dates,
                        content = new Dictionary<string, object>() { { valueDoc.values[i].keyName, valueDoc.values[i].content } },
                        contentType = valueDoc.values[i].contentType
                    };
                }
            }
            else
            {
                // Standard UploadDocument format
                uploadDoc = JsonConvert.DeserializeObject<UploadDocument>(fileText, DefaultParseSettings);
            }

            return uploadDoc;
        }

        /// <summary>
        /// Converts an UploadDocument to a ConfigDocument by filtering and processing entries.
        /// </summary>
        /// <param name="id">The document identifier.</param>
        /// <param name="uploadDoc">The upload document to convert.</param>
        /// <returns>A ConfigDocument with processed and filtered entries.</returns>
        private ConfigDocument ConvertToConfigDocument(string id, UploadDocument uploadDoc)
        {
            var document = new ConfigDocument()
            {
                id = id,
                revision = Guid.NewGuid().ToString(), // Generate a new revision for caching purposes
                keys = new Dictionary<string, ConfigData>()
            };

            // A file with no values array yields a document with an empty key map rather than a
            // failure.
            if (uploadDoc.values == null)
            {
                return document;
            }

            // The time is read once per load, so every entry in one document is judged against the
            // same instant.
            var filteredEntries = GetOrderedFilteredDocumentEntries(
                uploadDoc.values, _timeProvider.UtcNowTimeTraveled);

            var settings = _jsonSerializationSettingsProvider.GetSettings(id);
            foreach (var entry in filteredEntries)
            {
                // Entries arrive newest-first, so the first one seen per key is the latest active
                // entry. Older or equal-dated duplicates are dropped.
                if (!document.keys.ContainsKey(entry.keyName))
                {
                    document.keys.Add(entry.keyName, new ConfigData()
                    {
                        contentType = entry.contentType,
                        contentString = JsonConvert.SerializeObject(entry.content, settings),
                        contentBinary = entry.contentBinary,
                        isBinary = entry.isBinary
                    });
                }
            }

            return document;
        }

        /// <summary>
        /// Filters document entries based on their date ranges and time traveling settings.
        /// </summary>
        /// <param name="entries">The entries to filter.</param>
        /// <param name="timeTraveledDate">The current time traveled date to use for filtering.</param>
        /// <returns>Ordered collection of entries that are active at the specified time.</returns>
        private IEnumerable<UploadDocumentEntry> GetOrderedFilteredDocumentEntries(
            IEnumerable<UploadDocumentEntry> entries, DateTime timeTraveledDate)
        {
            // Keeps entries whose from date is at or before the given time, newest first. With
            // entries from day 10 and day 20 and a time of day 15, only day 10 survives.
            // OrderByDescending is stable, so entries with equal from dates keep their file order.
            return entries
                .Select(entry => new { Entry = entry, FromDate = ParseStartDateTimeWithFallback(entry.dates.from) })
                .Where(datedEntry => datedEntry.FromDate <= timeTraveledDate)
                .OrderByDescending(datedEntry => datedEntry.FromDate)
                .Select(datedEntry => datedEntry.Entry);
        }

        /// <summary>
        /// Parses a date string using ISO 8601 standard format. 
        /// If parsing fails, returns DateTime.MaxValue to indicate invalid/unknown dates.
        /// </summary>
        /// <param name="dateTimeString">The date string to parse.</param>
        /// <returns>The parsed DateTime, DateTime.MinValue for empty input, or DateTime.MaxValue for unparseable input.</returns>
        private DateTime ParseStartDateTimeWithFallback(string dateTimeString)
        {
            // A missing or empty from date counts as active from the beginning of time. Such an
            // entry always passes the filter and sorts last.
            if (string.IsNullOrEmpty(dateTimeString))
            {
                return DateTime.MinValue;
            }

            // AssumeUniversal treats strings without an offset as UTC. Strings with an offset are
            // converted, so "12:00+02:00" compares as 10:00 UTC.
            if (DateTimeOffset.TryParse(dateTimeString, 
                System.Globalization.CultureInfo.InvariantCulture, 
                System.Globalization.DateTimeStyles.AssumeUniversal, 
                out var dateOffset))
            {
                return dateOffset.UtcDateTime;
            }

            // Unparseable dates sort after every real date. They pass the filter only when the
            // given time is DateTime.MaxValue.
            return DateTime.MaxValue;
        }

        #endregion

        #region Helper Classes

        /// <summary>
        /// Provides a maximum DateTime value for filtering entries that are always current.
        /// </summary>
        private class MaxDateTimeTimeProvider : ITimeProvider
        {
            /// <summary>
            /// Gets the maximum DateTime value to indicate always-current time.
            /// </summary>
            public DateTime UtcNowServerTime => DateTime.MaxValue;
            
            /// <summary>
            /// Gets the maximum DateTime value to indicate always-current configuration time.
            /// </summary>
            public DateTime UtcNowTimeTraveled => DateTime.MaxValue;
            
            /// <summary>
            /// Gets a value indicating that this provider is always synced.
            /// </summary>
            public bool HasSyncedWithServer => true;
        }

        /// <summary>
        /// Default implementation of IJsonSettingsProvider that uses standard settings for most documents
        /// and specialized settings for card source documents.
        /// </summary>
        private class DefaultJsonSettingsProvider : IJsonSettingsProvider
        {
            /// <summary>
            /// Like DefaultParseSettings, this keeps date-like strings as strings when values are
            /// deserialized.
            /// </summary>
            private static readonly JsonSerializerSettings DefaultSettings = new()
            {
                DateParseHandling = DateParseHandling.None
            };

            /// <summary>
            /// Gets the appropriate JSON settings for the specified document.
            /// </summary>
            /// <param name="documentId">The document identifier to get settings for.</param>
            /// <returns>MatchLogic settings for card-sources documents, default settings for all others.</returns>
            public JsonSerializerSettings GetSettings(string documentId)
            {
                // Ids with this prefix use MatchLogic.DeserializeResolver.settings for both
                // serializing content at load and deserializing values later.
                if (documentId.StartsWith("card-sources-"))
                {
                    return MatchLogic.DeserializeResolver.settings;
                }
                return DefaultSettings;
            }
        }

        #endregion
    }
}
