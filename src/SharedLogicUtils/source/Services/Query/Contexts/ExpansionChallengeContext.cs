/*
 * Query context of the EXPANSION_CHALLENGE type for profile reads, XP awards, tier redemption,
 * welcome flags and profile resets, each picked by one of the query-name constants. Besides card
 * sets, tier track and XP source, it offers generic int, string and bool slots whose meaning
 * depends on the query. It can also hold an archive string and a profile response. Each field's
 * DefaultValue attribute matches its initializer, so a freshly built instance already shows the
 * declared defaults.
 */
using System.Collections.Generic;
using SharedLogicUtils.source.Attributes;
using SharedLogicUtils.source.DataTypes.ExpansionChallenge;
using SharedLogicUtils.source.DataTypes.ServerAnalytics;
using SharedLogicUtils.source.Services.Query.Responses;
using MatchLogic;
using System.ComponentModel;
using System;

namespace SharedLogicUtils.source.Services.Query.Contexts
{    
	/// <summary>
	/// Class to hold extra optional data for this query
	/// </summary>
	public class ExpansionChallengeContext : RainierContext
	{
		#region PUBLIC MEMBERS
		
		/// <summary>
		/// pass in a set of Strings
		/// </summary>
		[DefaultValueArray(typeof(string))]
		public string[] cardSets = Array.Empty<string>();
		
		/// <summary>
		/// Both enums default to None, which marks that no track or source was chosen.
		/// </summary>
		[DefaultValue(TierRewardType.None)]
		public TierRewardType tierTrack = TierRewardType.None;
		[DefaultValue(ProgressionSource.None)]
		public ProgressionSource xpSource = ProgressionSource.None;
		/// <summary>
		/// The generic value slots below start at 0, null and false, so an unset slot cannot be
		/// told from a deliberate zero, null or false.
		/// </summary>
		[DefaultValue(0)]
		public int intValue = 0;
		
		[DefaultValue(null)]
		public string stringValue = null;
		
		[DefaultValue(false)]
		public bool boolValue = false;
		
		/// <summary>
		/// Null by default, so a query that needs an archive must have it filled in.
		/// </summary>
		[DefaultValue(null)]
		public string archive = null;
		
		/// <summary>
		/// Starts as an empty list rather than null, so it can be appended to at once.
		/// </summary>
		[DefaultValueObject(typeof(List<string>))]
		public List<string> deckDefinitionConfigs = new List<string>();
		
		[DefaultValue(false)]
		public bool verbose = false;
		
		/// <summary>
		/// Null until a profile response is placed here.
		/// </summary>
		[DefaultValue(null)]
		public ExpansionChallengeProfileResponse response = null;

		#region CONSTS
		
		/// <summary>
		/// The three PROP_ constants use underscores, while the query names below use hyphens.
		/// </summary>
		public const string PROP_XP = "prop_xp";
		public const string PROP_PRO_EXPANSION = "prop_pro_expansion";
		public const string PROP_TIER = "prop_tier";
		public const string GET_EXPANSION_CHALLENGE_PROFILE = "get-expansion-challenge-profile";
		public const string GET_UPDATED_EXPANSION_CHALLENGE_ARCHIVE_AND_PROFILE = "get-updated-expansion-challenge-archive-and-profile";
		public const string SET_EXPANSION_CHALLENGE_WELCOME_SEEN = "set-expansion-challenge-welcome-seen";
		/// <summary>
		/// The STEP1 suffix appears on the redeem, add-XP and reset queries.
		/// </summary>
		public const string REDEEM_EXPANSION_TIER_ITEM_STEP1 = "redeem-expansion-tier-item-step1";
		/// <summary>
		/// The string value does not spell out the constant's name, so match on the constant rather
		/// than on a guessed string.
		/// </summary>
		public const string ADD_XP_TO_CURRENT_EXPANSION_CHALLENGE_STEP1 = "setup-update-challenge-pass-xp";
		public const string AWARD_XP_FROM_MATCH = "award-xp-from-match";
		public const string CLAIM_SEASONAL_STARTER_GIFT = "claim-seasonal-starter-gift";
		public const string GRANT_PREVIOUS_PENDING_REWARDS = "grant-previous-pending-rewards";
		public const string RESET_PROFILE_DATA_STEP1 = "reset-profile-data-step1";
		public const string SET_PROFILE_DATA = "set-profile-data";
		
		#endregion
		#endregion
		
		#region AUTHORING
		/// <summary>
		/// Empty constructor needed for object serialization.
		/// </summary>
		public ExpansionChallengeContext() : base() {}

		/// <summary>
		/// just the typical simple constructor.
		/// </summary>
		/// <param name="query"></param>
		public ExpansionChallengeContext(String query) : base(query, RainierContext.RainierContextType.EXPANSION_CHALLENGE) {}
		#endregion
	}

}
