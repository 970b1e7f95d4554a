/*
 * Base for permission services: subclasses fill PermissionsMap, a set of named maps from
 * permission name to allowed flag, and HasPermission reads it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.source.Logging;

namespace SharedLogicUtils.source.Permissions
{
    public abstract class PermissionsService : IService
    {
        protected readonly ILogger _logger;

        public Dictionary<string, IReadOnlyDictionary<string, bool>> PermissionsMap { get; protected set; }

        protected PermissionsService(ILogger logger)
        {
            PermissionsMap = new Dictionary<string, IReadOnlyDictionary<string, bool>>();
            _logger = logger;
        }

        public abstract Task DownloadPermissionsAsync(Action<ErrorResponse> onError = null);

        public abstract void LoadPermissionsImmediately(Action<ErrorResponse> onError = null);

        /// <summary>
        /// Looks the permission up in the named map and, if it is absent there, in the default map.
        /// For example, a name missing from an A-mode map but true in the default map answers true.
        /// A null map set, a missing map name, or a name found nowhere answers false and logs an
        /// error.
        /// </summary>
        public bool HasPermission(string permission, string mapName = PermissionsFlags.DefaultPermissionsMapName)
        {
            if (PermissionsMap == null)
            {
                _logger?.Log("PermissionsMap has not been initialized", LogFlag.Error);
                return false;
            }
            if (!PermissionsMap.TryGetValue(mapName, out var permissions))
            {
                _logger?.Log("PermissionsMap does not contain a map name of " + mapName, LogFlag.Error);
                return false;
            }
            if (permissions.TryGetValue(permission, out var hasPermission))
            {
                return hasPermission;
            }
            // The recursion stops after one step because the second call uses the default name.
            if (mapName != PermissionsFlags.DefaultPermissionsMapName)
            {
                return HasPermission(permission, PermissionsFlags.DefaultPermissionsMapName);
            }
            _logger?.Log("Unknown permission " + permission + " requested. Returning false.", LogFlag.Error);
            return false;
        }
    }
}
