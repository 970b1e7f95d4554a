/*
 * Fills the inherited PermissionsMap from a config permissions document, with one entry per
 * configured map name. DownloadPermissionsAsync fetches the document through the loader, while
 * LoadPermissionsImmediately reads values the loader already caches; both hand each map to
 * SetPermissionsFromConfigValue. A missing map, or any exception, leaves that name mapped to an
 * empty dictionary and reports an error through the callback and the logger. HasPermission then
 * falls back to the default map or answers false, rather than finding no map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SharedLogicUtils.Config;
using SharedLogicUtils.Config.Models;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.Loading;
using SharedLogicUtils.source.Logging;
using SharedLogicUtils.Utils;

namespace SharedLogicUtils.source.Permissions
{
    public class ConfigPermissionsService : PermissionsService
    {
        private readonly IConfigLoader _configLoader;

        private readonly List<string> _permissionsMaps;

        /// <summary>
        /// A list holding the default, A-mode and B-mode map names, which can be passed as the
        /// constructor's list.
        /// </summary>
        public static List<string> DefaultPermissionMaps = new List<string> { PermissionsFlags.DefaultPermissionsMapName, PermissionsFlags.AModePermissionsMapName, PermissionsFlags.BModePermissionsMapName };

        public ConfigPermissionsService(IConfigLoader configLoader, ILogger logger, List<string> permissionsMaps)
            : base(logger)
        {
            _configLoader = configLoader;
            _permissionsMaps = permissionsMaps;
        }

        public override async Task DownloadPermissionsAsync(Action<ErrorResponse> onError = null)
        {
            try
            {
                // The loader is cast to the async document interface. If it does not implement
                // that interface the cast throws, and the catch below marks every map as failed.
                ConfigDocument document = await ((IAsyncConfigDocLoader)_configLoader).GetDocumentAsync(PermissionsFlags.PermissionsId, onError);
                foreach (string permissionsMap in _permissionsMaps)
                {
                    if (!document.TryGetValue<Dictionary<string, bool>>(permissionsMap, out var configValues, onError))
                    {
                        SetPermissionsFromConfigValue(permissionsMap, null, onError);
                    }
                    else
                    {
                        SetPermissionsFromConfigValue(permissionsMap, configValues, onError);
                    }
                }
            }
            catch (Exception exception)
            {
                // One failure marks all maps empty, including any already filled earlier in this
                // call.
                foreach (string permissionsMap in _permissionsMaps)
                {
                    string message = $"Failed to deserialize PermissionsMap from config doc async:\n{exception}";
                    SetPermissionsOnError(permissionsMap, onError, message);
                }
            }
        }

        public override void LoadPermissionsImmediately(Action<ErrorResponse> onError = null)
        {
            try
            {
                // Only the keys the loader returns are set here; a map name it leaves out keeps
                // whatever entry it had.
                foreach (KeyValuePair<string, Dictionary<string, bool>> cachedValue in _configLoader.GetCachedValues<Dictionary<string, bool>>(PermissionsFlags.PermissionsId, _permissionsMaps, onError))
                {
                    SetPermissionsFromConfigValue(cachedValue.Key, cachedValue.Value, onError);
                }
            }
            catch (Exception exception)
            {
                foreach (string permissionsMap in _permissionsMaps)
                {
                    string message = $"Failed to deserialize PermissionsMap from cache:\n{exception}";
                    SetPermissionsOnError(permissionsMap, onError, message);
                }
            }
        }

        private void SetPermissionsFromConfigValue(string configKey, Dictionary<string, bool> configValues, Action<ErrorResponse> onError)
        {
            if (configValues != null)
            {
                // Assigning by key replaces any earlier map of the same name, so loading twice
                // keeps the latest values.
                PermissionsMap[configKey] = configValues;
                // The log lists every map held so far, not only the one just set.
                _logger?.Log("Loaded Permissions:\n" + string.Join("\n", PermissionsMap.Select(pair => pair.Key + ": {\n" + string.Join("\n", pair.Value.Select(p => $"{p.Key}: {p.Value}")) + "\n}")), LogFlag.Log);
                return;
            }
            string message = "Unable to get PermissionsMap data from config doc";
            SetPermissionsOnError(configKey, onError, message);
        }

        private void SetPermissionsOnError(string configKey, Action<ErrorResponse> onError, string message)
        {
            // The name still gets an entry, so HasPermission finds the map and, for a non-default
            // map, falls back to the default map.
            PermissionsMap[configKey] = new Dictionary<string, bool>();
            onError?.Invoke(new ErrorResponse(ErrorResponseUtils.ERROR_CONFIG_NO_DATA, message));
            _logger?.Log(message, LogFlag.Error);
        }
    }
}
