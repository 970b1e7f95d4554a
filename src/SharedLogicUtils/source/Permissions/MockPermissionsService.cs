/*
 * A permissions service that needs no config: it holds one default map, either given by the caller
 * or built in with every listed permission off, and its load methods do nothing. Permission checks
 * answer from that map alone. A name absent from it is logged as unknown and answers false, and
 * any other map name is missing and also answers false.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.source.Logging.Implementations;

namespace SharedLogicUtils.source.Permissions
{
    public class MockPermissionsService : PermissionsService
    {
        /// <summary>
        /// Each built-in entry is false, so HasPermission answers false for these names unless the
        /// caller supplies its own map.
        /// </summary>
        private IReadOnlyDictionary<string, bool> _defaultFeatureMap = new Dictionary<string, bool>
        {
            {
                PermissionsFlags.PurchasePromoItems,
                false
            },
            {
                PermissionsFlags.NewsPages,
                false
            },
            {
                PermissionsFlags.CustomerSupport,
                false
            },
            {
                PermissionsFlags.VisitForum,
                false
            },
            {
                PermissionsFlags.AcceptTOS,
                false
            },
            {
                PermissionsFlags.DaldedorWebsite,
                false
            },
            {
                PermissionsFlags.RankedMatchmaking,
                false
            },
            {
                PermissionsFlags.FileBugReport,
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
            PermissionsMap.Add(PermissionsFlags.DefaultPermissionsMapName, overrideDefaultMap ?? _defaultFeatureMap);
        }

        /// <summary>
        /// There is nothing to download; the returned task is already complete, so awaiting it
        /// returns at once.
        /// </summary>
        public override Task DownloadPermissionsAsync(Action<ErrorResponse> onError = null)
        {
            return Task.CompletedTask;
        }

        public override void LoadPermissionsImmediately(Action<ErrorResponse> onError = null)
        {
        }
    }
}
