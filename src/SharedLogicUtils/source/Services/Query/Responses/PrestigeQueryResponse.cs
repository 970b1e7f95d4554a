/*
 * Response to a prestige query carrying the same tier, level and experience fields as the claim
 * response. It adds the previous match experience and the currencies granted.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SharedLogicUtils.source.DataTypes;
using SharedLogicUtils.source.DataTypes.Prestige;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    [System.Serializable]
    public class PrestigeQueryResponse : RainierResponse
    {
        /// <summary>
        /// Newtonsoft.Json uses this empty constructor and then sets the public fields.
        /// </summary>
        [JsonConstructor]
        public PrestigeQueryResponse() { }

        public uint CurrentPrestigeTier;
        public uint PendingPrestigeTier;
        public uint CurrentLevel;
        public uint PendingLevel;
        public uint CurrentPrestigeExperience;
        public uint PendingPrestigeExperience;
        public uint CurrentLevelExperience;
        public uint PendingLevelExperience;
        public ulong TotalExperience;
        public uint CurrentMatchExperience;
        public uint PendingMatchExperience;
        /// <summary>
        /// Not present in PrestigeClaimResponse; it is printed as the last line of ToString.
        /// </summary>
        public uint PreviousMatchExperience;

        /// <summary>
        /// Both maps are null until assigned, so readers must check for null.
        /// </summary>
        public SortedDictionary<int, List<LevelRewards>> NewRewards;

        public Dictionary<CurrencyType, long> currencyGranted;

        /// <summary>
        /// One "Name:value" line for each scalar field in declaration order. NewRewards and
        /// currencyGranted are not printed, so two responses that differ only in rewards print the
        /// same.
        /// </summary>
        public override string ToString()
        {
            return $"{nameof(CurrentPrestigeTier)}:{CurrentPrestigeTier}\n"
                + $"{nameof(PendingPrestigeTier)}:{PendingPrestigeTier}\n"
                + $"{nameof(CurrentLevel)}:{CurrentLevel}\n"
                + $"{nameof(PendingLevel)}:{PendingLevel}\n"
                + $"{nameof(CurrentPrestigeExperience)}:{CurrentPrestigeExperience}\n"
                + $"{nameof(PendingPrestigeExperience)}:{PendingPrestigeExperience}\n"
                + $"{nameof(CurrentLevelExperience)}:{CurrentLevelExperience}\n"
                + $"{nameof(PendingLevelExperience)}:{PendingLevelExperience}\n"
                + $"{nameof(TotalExperience)}:{TotalExperience}\n"
                + $"{nameof(CurrentMatchExperience)}:{CurrentMatchExperience}\n"
                + $"{nameof(PendingMatchExperience)}:{PendingMatchExperience}\n"
                + $"{nameof(PreviousMatchExperience)}:{PreviousMatchExperience}\n";
        }
    }
}
