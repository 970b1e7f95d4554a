/*
 * Extends IAsyncConfigDocLoader into a fuller contract for fetching ConfigDocument objects and
 * typed values from them. Documents are addressed by name plus version, by a combined
 * name-and-version string, or by id, and are read either asynchronously or from a cache. Most
 * members take an optional onError callback. IJsonSettingsProvider supplies Newtonsoft.Json
 * serializer settings for each document id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SharedLogicUtils.Config.Models;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.Loading;

namespace SharedLogicUtils.Config
{
    public interface IConfigLoader : IAsyncConfigDocLoader
    {
        Task<ConfigDocument> GetDocumentAsync(string documentName, string version, Action<ErrorResponse> onError = null);
        /// <summary>
        /// Returns a plain Task, so results reach the caller through the docs list it passes in.
        /// </summary>
        Task GetDocumentsNonAllocAsync(List<string> docIDs, List<ConfigDocument> docs, Action<ErrorResponse> onError = null);
        
        ConfigDocument GetCachedDocument(string documentName, string version, Action<ErrorResponse> onError = null);
        ConfigDocument GetCachedDocument(string id, Action<ErrorResponse> onError = null);

        Task<ConfigDocument> GetDocumentAsync(string documentName, string version, string timeSpan, Action<ErrorResponse> onError = null);
        Task<ConfigDocument> GetDocumentAsync(string documentNameAndVersion, TimeSpan span, Action<ErrorResponse> onError = null);

        /// <summary>
        /// T is constrained to reference types, so an implementation can return null for a value it
        /// cannot produce.
        /// </summary>
        Task<T> GetValueAsync<T>(string documentName, string version, string keyName, Action<ErrorResponse> onError = null) where T : class;
        Task<T> GetValueAsync<T>(string documentNameAndVersion, string keyName, Action<ErrorResponse> onError = null) where T : class;
        
        Task<Dictionary<string, T>> GetValuesAsync<T>(List<string> configIDs, string sameKey, Action<ErrorResponse> onError) where T : class;
        /// <summary>
        /// Takes a map from config id to key name, so each document can supply a different key.
        /// </summary>
        Task<Dictionary<string, T>> GetValuesAsync<T>(Dictionary<string, string> configIDKeyMap, Action<ErrorResponse> onError) where T : class;
        
        T GetCachedValue<T>(string id, string keyName, Action<ErrorResponse> onError = null) where T : class;
        Dictionary<string, T> GetCachedValues<T>(string id, IReadOnlyCollection<string> keys, Action<ErrorResponse> onError = null) where T : class;

        List<string> GetCachedConfigList();
        void ClearCache();
    }
    
    public interface IJsonSettingsProvider
    {
        JsonSerializerSettings GetSettings(string documentId);
    }
    

}
