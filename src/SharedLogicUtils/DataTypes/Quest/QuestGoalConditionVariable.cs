/*
 * Serializable quest goal conditions, grouped into numbered blocks. Each block opens with a marker
 * member set to a round number (1, 40, 80 and so on up to 1000), and its members count up from
 * that marker implicitly. For example, AnyCardType is 2 and Stadium is 8.
 */
using System;

namespace SharedLogicUtils.DataTypes.Quest
{
	[Serializable]
    public enum QuestGoalConditionVariable
	{
		// 0
		NoCondition = 0, 
		/// <summary>
		/// Each later member takes the previous value plus one, so inserting a member mid-block
		/// shifts every member that follows it.
		/// </summary>
		_0_CardTypes_ = 1,
		AnyCardType, Daldedor, Energy, Tool, Supporter, Item, Stadium,
		
		
		
		//40
		_1_EnergyTypes_ = 40,
		AnyEnergy, Colorless, 
		Fire, Grass, Lightning, Water, Fighting, Psychic, Steel,
		Dark, Fairy, Dragon,
		
		
		
		// 80
		_3_Ailments_ = 80,
		AnyAilment, Poison, Burned, Sleep, Confused, Paralyzed,



		// 120
		_4_Attacks_ = 120,
		AnyAttack, NormalAttack, GXAttack, VStarAttack,
		
		
		
		// 160
		_5_Locations_ = 160,
		Hand, Bench, Active, Deck, DiscardPile, LostZone,



		// 200
		_6_CoinToss_ = 200,
		Heads, Tails,



		// 250
		_7_CardStages = 250,
		BasicStage, Stage1, Stage2, MegaStage, BreakStage, 
		VMaxStage, VUnionStage, VStarStage,
		
		
		
		// 300
		_8_CardProperties = 300,
		GxProperty, TagTeamProperty, 
		ExUpperProperty, ExLowerProperty,
		TeraProperty,  
		PaldeanProperty,
               AlolanProperty,
               PrismStarProperty,
               BreakProperty,
               MegaProperty,
		UltraBeastProperty,
		VProperty, VMaxProperty, 
		GalarianProperty,
               SingleStrikeProperty,
		RapidStrikeProperty,
		VUnionProperty, 
		FusionStrikeProperty,
		VStarProperty,
		HisuianProperty,
		RadiantProperty,
		AncientProperty,
		FutureProperty,
		AceSpecProperty,
		/// <summary>
		/// This member is 325, the 25th after the marker at 300, so the block can take 24 more
		/// members before it reaches 350. Beyond that, C# would silently give two names the same
		/// value.
		/// </summary>
		MegaEvolutionEXProperty,


		// 350
		_9_DamageTracking = 350,
		DamageApplied, 
		DamageCounters,
		DamageTotalGiven, DamageHealed,
		
		
		
		// 400
		_10_Abilities = 400,
		AnyAbility, NormalAbility, VStarAbility,
		
		// 450
		_11_SpecialtyActions = 450,
		UseVStarPower,


		_12_GameType = 500,
		AnyGameMode, StandardMode, ExpandedMode, TrainerTrialsMode,



		// 1000
		_99_BattleEvents_ = 1000,
		/// <summary>
		/// Battle events are numbered explicitly, so unlike the blocks above, their values do not
		/// shift when members are inserted.
		/// </summary>
		DaldedorRetreat = 1001,
		Damage = 1100,
		HitWeakness = 1110,
		Evolution = 1300,
		TakePrizeCard = 1400,
		WinGame = 1450,
		LoseGame = 1451,
		KOOpponent = 1500,
		GetKOed = 1600
	}
}
