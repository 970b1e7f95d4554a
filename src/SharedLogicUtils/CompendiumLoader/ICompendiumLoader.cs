/*
 * Declares how compendium data is loaded asynchronously and then used to translate between keys
 * and guid strings, either across all compendiums or within one named compendium. Lookups return a
 * bool and put the answer in an out parameter. Load failures go to an onError callback.
 */
using RainierCompendium;
using SharedLogicUtils.DataTypes;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SharedLogicUtils.CompendiumLoader
{
	public interface ICompendiumLoader
    {
        public bool isLoaded { get; }

        public Task<bool> LoadCompendiums(bool forceUpdate, Action<ErrorResponse> onError);

        public bool TryGetGuid(string key, out string guid);
        public bool TryGetGuid(string compendiumName, string key, out string guid);

        public bool TryGetKey(string guid, out string key);
        public bool TryGetKey(string compendiumName, string guid, out string key);

        public bool TryGetCompendium(string compendiumName, out Compendium compendium);

        public Dictionary<string, string> ToClientServiceDictionary(string compendiumName);

        public Compendium ToSingleCompendium();
    }
}
