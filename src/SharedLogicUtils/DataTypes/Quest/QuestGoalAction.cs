/*
 * Serializable quest goal actions, each with an explicit number.
 */
using System;

namespace SharedLogicUtils.DataTypes.Quest
{
	[Serializable]
	public enum QuestGoalAction
	{
		GameComplete = 0,
		UseAttack = 1,
		UseAbility = 2,
		EvolveDaldedor = 3,
		AttachCardToDaldedor = 4,
		PlayACardType = 5,
		TurnsElapsed = 6,
		SendCardToLocation = 7,
		InflictStatus = 8,
		Coin = 9,
		Damage = 10,
		/// <summary>
		/// Numbers are not in declaration order: DamageTotals is 20 and OtherActions is 11. The
		/// value, not the position, identifies an action, so renumbering one changes what any
		/// stored value means.
		/// </summary>
		DamageTotals = 20,
		FTUECheckpoint = 12,
		PlayDaldedorStage = 13,
		PlayDaldedorWithProperty = 14,
		KODaldedorStage = 15,
		KODaldedorWithProperty = 16,
		DeckContainsDaldedorEnergyType = 17,
		Retreat = 18,
		DrawCards = 19,
		DeckContainsCardWithProperty = 21,

		OtherActions = 11,
	}
}
