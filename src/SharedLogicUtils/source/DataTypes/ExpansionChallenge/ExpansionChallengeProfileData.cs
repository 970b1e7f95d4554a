using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;

namespace SharedLogicUtils.source.DataTypes.ExpansionChallenge
{
    /// <summary>
    /// A player's challenge state, with separate reward progress kept for each challenge id so that
    /// switching challenges keeps earlier progress.
    /// </summary>
    [Serializable]
    public class ExpansionChallengeProfileData
    {
        [JsonProperty]
        public string currentExpansionChallengeId;

        [JsonProperty]
        public bool welcomeSeen;

        [JsonProperty]
        [DefaultValue(0)]
        public int expansionChallengeTotalXP;

        [JsonProperty]
        public int expansionChallengePendingMatchXP;

        /// <summary>
        /// The number of XP awarded by the most recently completed match.
        /// Reset to 0 at the beginning of each match.
        /// </summary>
        [JsonProperty]
        public int expansionChallengePreviousMatchXP;

        /// <summary>
        /// This was added to be a cache of what the level is AFTER any free tiers are awarded, for purposes of
        /// performance on UI. CurrentLevel can be saved to server but not used.
        /// </summary>
        [JsonProperty]
        [DefaultValue(0)]
        public int currentLevel;

        #region Deprecated
        // Unused
        [JsonProperty]
        [DefaultValue(1000)]
        [Obsolete("Deprecated in favor of per-tier expansion challenge experience requirements")]
        public int xpPerLevel = 1000;
        #endregion

        /// <summary>
        /// Reading or writing this property creates a progress entry for the current id if none
        /// exists, so even a read can change the dictionary.
        /// </summary>
        [JsonIgnore]
        public bool hasChallengePass
        {
            get => GetCurrentRewardsProgress().hasProExpansion;
            set => GetCurrentRewardsProgress().hasProExpansion = value;
        }

        /// <summary>
        /// True at zero XP; only a negative total counts as not started.
        /// </summary>
        [JsonIgnore]
        public bool playerHasStartedChallenge => expansionChallengeTotalXP >= 0;

        [JsonProperty]
        public Dictionary<string, ExpansionChallengeTierRewardsProgress> tierProgressByExpansionId = new Dictionary<string, ExpansionChallengeTierRewardsProgress>();

        /// <summary>
        /// Call this when creating ExpansionChallengeProfileData with default values.
        /// This function should only be called once per instance of ExpansionChallengeProfileData!
        /// </summary>
        /// <param name="expansionChallengeId"></param>
        public void Initialize(string expansionChallengeId)
        {
            // Clears every stored challenge's progress, not just this one, before starting.
            tierProgressByExpansionId.Clear();
            StartExpansionChallenge(expansionChallengeId, false);
        }

        /// <summary>
        /// Starts an expansion challenge with the given expansion challenge id, optionally
        /// clearing any existing progress.
        /// </summary>
        /// <param name="expansionChallengeId"></param>
        /// <param name="clearExistingProgress">
        /// If true, this will clear out the existing progress, as in starting
        /// over from level 0. If false, this will keep the previous expansion challenge progress.
        /// </param>
        public void StartExpansionChallenge(string expansionChallengeId, bool clearExistingProgress = false)
        {
            // Each start shows the welcome screen again, even when the challenge id stays the
            // same.
            welcomeSeen = false;
            currentExpansionChallengeId = expansionChallengeId;

            if (clearExistingProgress)
            {
                // Removing the entry, then calling GetCurrentRewardsProgress, recreates it with
                // claimed tiers at -1.
                tierProgressByExpansionId.Remove(expansionChallengeId);
            }

            // Called for its side effect: it makes sure an entry exists for the new current id.
            GetCurrentRewardsProgress();
        }


        /// <summary>
        /// Gets ExpansionChallengeRewardsProgress that corresponds to the CURRENT expansion challenge.
        /// If the current expansion challenge does not have any rewards progress, this will create a default rewards progress.
        /// </summary>
        /// <returns></returns>
        public ExpansionChallengeTierRewardsProgress GetCurrentRewardsProgress()
        {
            // currentExpansionChallengeId must be set; a null key makes the dictionary lookup
            // throw.
            var progress = GetRewardsProgressById(currentExpansionChallengeId);

            if (progress == null)
            {
                progress = new ExpansionChallengeTierRewardsProgress();
                // The key is known to be absent here, so Add cannot hit a duplicate.
                tierProgressByExpansionId.Add(currentExpansionChallengeId, progress);;
            }

            return progress;
        }

        /// <summary>
        /// Retrieves the ExpansionChallengeRewardsProgress with the given expansionChallengeId.
        /// </summary>
        /// <param name="expansionChallengeId"></param>
        /// <returns></returns>
        public ExpansionChallengeTierRewardsProgress GetRewardsProgressById(string expansionChallengeId)
        {
            // Gives null when the id is absent; nothing is created here.
            tierProgressByExpansionId.TryGetValue(expansionChallengeId, out var rewardsProgress);
            return rewardsProgress;
        }

        public override string ToString()
        {
            // Serializes the whole object, including every challenge's progress, so the output
            // grows with the number of challenges.
            return "[ExpansionChallengeProfileData " + JsonConvert.SerializeObject(this) + "]";
        }

        /// <summary>
        /// Compares the progress maps by content, then the scalar fields.
        /// expansionChallengePreviousMatchXP and xpPerLevel are left out, and GetHashCode is not
        /// overridden.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is ExpansionChallengeProfileData other))
            {
                return false;
            }

            // A null map here with a non-null map on other does not return false at this step;
            // only this direction is checked.
            if (tierProgressByExpansionId != null && other.tierProgressByExpansionId == null)
            {
                return false;
            }

            if (tierProgressByExpansionId != null)
            {
                if (tierProgressByExpansionId.Count != other.tierProgressByExpansionId.Count)
                {
                    return false;
                }

                foreach (var kvp in tierProgressByExpansionId)
                {
                    if (!other.tierProgressByExpansionId.TryGetValue(kvp.Key, out var otherProgress))
                    {
                        return false;
                    }
                    // Calls the progress type's own Equals, which compares by value.
                    if (!kvp.Value.Equals(otherProgress))
                    {
                        return false;
                    }
                }
            }

            return (
                currentExpansionChallengeId == other.currentExpansionChallengeId
                && welcomeSeen == other.welcomeSeen
                && expansionChallengeTotalXP == other.expansionChallengeTotalXP
                && expansionChallengePendingMatchXP == other.expansionChallengePendingMatchXP
                && currentLevel == other.currentLevel);
        }
    }

    /// <summary>
    /// Claimed tiers start at -1, meaning nothing has been claimed yet; tier 0 is a real tier.
    /// </summary>
    [Serializable]
    public class ExpansionChallengeTierRewardsProgress
    {
        [JsonProperty]
        public int currentUnlockedTier;

        [JsonProperty]
        [DefaultValue(-1)]
        public int claimedFreeTier = -1;

        [JsonProperty]
        [DefaultValue(-1)]
        public int claimedPaidTier = -1;

        [JsonProperty]
        public bool hasProExpansion;

        [JsonProperty]
        public string claimedStarterGiftId;

        /// <summary>
        /// Compares every field by value; the starter gift ids are compared as strings.
        /// </summary>
        public override bool Equals(object obj)
        {
            ExpansionChallengeTierRewardsProgress other = obj as ExpansionChallengeTierRewardsProgress;

            if (other == null)
            {
                return false;
            }

            return (
                currentUnlockedTier == other.currentUnlockedTier
                && claimedFreeTier == other.claimedFreeTier
                && hasProExpansion == other.hasProExpansion
                && claimedPaidTier == other.claimedPaidTier
                && claimedStarterGiftId == other.claimedStarterGiftId
            );
        }
    }

    [Serializable]
    public class ExpansionTier
    {
        // ORDER MATTERS!
        // This list contains one or two ids. Given the following list:
        // "1_EXPANSION_STATIC_01", "Item_Bundle_01_EA"
        // The first element is always to be given to a free user, and the second element is given
        // to a pro user:
        // Free user gets -> "1_EXPANSION_STATIC_01"
        // Pro user gets -> "Item_Bundle_01_EA", "1_EXPANSION_STATIC_01"
        [JsonProperty]
        public List<string> freeTierRewardIds = new List<string>();

        // ORDER MATTERS!
        // This list contains zero, one, or two ids. Given the following list:
        // null, "1_EXPANSION_STATIC_01", "Item_Bundle_01_EA"
        // The first element is always to be given to a free user, the second element is given to
        // a pro user, and the third element is given to a pro plus user:
        // Free user gets -> Nothing, but the profile's "currentUnlockedTier" variable makes the free 
        //     reward obtainable in the Itembox through the ExpansionTierRewardsController object.
        // Pro user gets -> "1_EXPANSION_STATIC_01", "Item_Bundle_01_EA"
        // Pro Plus user gets -> "1_EXPANSION_STATIC_01", "Item_Bundle_01_EA"
        [JsonProperty]
        public List<string> paidTierRewardIds = new List<string>();

        /// <summary>
        /// Populate means a tier missing xpToNextTier in JSON gets 1000, not 0.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(1000)]
        public int xpToNextTier = 1000;


        /// <summary>
        /// Null or empty ids print as "null". A tier with free [a] and paid [] shows as
        /// freeTierRewardId:[a], paidTierRewardId:[].
        /// </summary>
        public override string ToString()
        {
            string freeRewardsString = "[";
            foreach (var freeReward in freeTierRewardIds)
            {
                if (freeRewardsString != "[")
                {
                    freeRewardsString += ", ";
                }
                freeRewardsString += !string.IsNullOrEmpty(freeReward) ? freeReward : "null";
            }
            freeRewardsString += "]";

            string paidRewardsString = "[";
            foreach (var paidReward in paidTierRewardIds)
            {
                if (paidRewardsString != "[")
                {
                    paidRewardsString += ", ";
                }
                paidRewardsString += !string.IsNullOrEmpty(paidReward) ? paidReward : "null";
            }
            paidRewardsString += "]";

            return $"[ExpansionTier xpToNextTier:{xpToNextTier}, freeTierRewardId:{freeRewardsString}, paidTierRewardId:{paidRewardsString}]";
        }
    }
}
