/*
 * Response to a prestige claim with current and pending values for tier, level, prestige and level
 * experience, total experience, match experience, and any new rewards.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SharedLogicUtils.source.DataTypes.Prestige;

namespace SharedLogicUtils.source.Services.Query.Responses
{
	[System.Serializable]
	public class PrestigeClaimResponse : RainierResponse
	{
		/// <summary>
		/// Tells Newtonsoft.Json to build instances through this empty constructor before it fills
		/// in the fields.
		/// </summary>
		[JsonConstructor]
		public PrestigeClaimResponse() { }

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
		/// Rewards sorted by int key; null until assigned, and left out of ToString.
		/// </summary>
		public SortedDictionary<int, List<LevelRewards>> NewRewards;

		/// <summary>
		/// Prints one "Name:value" line for every scalar field, each ending in a newline, for
		/// example "CurrentLevel:4"; NewRewards is not included.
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
				+ $"{nameof(PendingMatchExperience)}:{PendingMatchExperience}\n";
		}

    }

}
