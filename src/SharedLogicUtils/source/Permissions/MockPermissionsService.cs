using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.source.Logging.Implementations;

namespace SharedLogicUtils.source.Permissions
{
    public class MockPermissionsService : PermissionsService
    {
        private IReadOnlyDictionary<string, bool> _defaultFeatureMap = new Dictionary<string, bool>
        {
            {
                "PurchasePromoItems",
                false
            },
            {
                "NewsPages",
                false
            },
            {
                "CustomerSupport",
                false
            },
            {
                "VisitForum",
                false
            },
            {
                "AcceptTOS",
                false
            },
            {
                "DaldedorWebsite",
                false
            },
            {
                "RankedMatchmaking",
                false
            },
            {
                "FileBugReport",
                false
            }
        };

        /// <summary>
        /// A null argument uses the built-in map in which every feature is off; the map is stored
        /// as the default map, which HasPermission reads.
        /// </summary>
        public MockPermissionsService(Dictionary<string, bool> overrideDefaultMap = null)
            : base(new ConsoleLogger())
        {
            Dictionary<string, IReadOnlyDictionary<string, bool>> permissionsMap = base.PermissionsMap;
            string key = "DefaultPermissionsMap";
            IReadOnlyDictionary<string, bool> overrideMap = overrideDefaultMap;
            permissionsMap.Add(key, overrideMap ?? _defaultFeatureMap);
        }

        public override Task DownloadPermissionsAsync(Action<ErrorResponse> onError = null)
        {
            return Task.CompletedTask;
        }

        public override void LoadPermissionsImmediately(Action<ErrorResponse> onError = null)
        {
        }
    }
}
