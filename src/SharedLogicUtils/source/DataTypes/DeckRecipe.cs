/*
 * Serializable deck recipe with a release date string, ids for a deck box, sleeve, coin and
 * featured card, and a map from card key to count.
 */
using System;
using System.Collections.Generic;

namespace SharedLogicUtils.source.DataTypes
{
    [Serializable]
    public struct DeckRecipe
    {
        public const string KEY = "decks";

        public string id;
        public string releaseDate; //MM/dd/yyyy
        public string deckBoxId;
        public string sleeveId;
        public string coinId;
        public string featuredCardId;
        public Dictionary<string, int> cards;
    }
}
