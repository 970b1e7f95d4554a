/*
 * Holds the card ids behind a deck error as sets keyed by archetype id, and enumerates as those
 * sets. The constructor computes every derived property once, in this order: IsEmpty, then
 * IsSingleCard, then SingleCardId (which reads IsSingleCard), then a flat CardIdList.
 */
namespace SharedLogicUtils.source.DeckValidation
{
    using CardDatabase.DataAccess;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public class DeckErrorArchetypeIdCollection : IEnumerable<HashSet<string>>
    {
        private readonly Dictionary<int, HashSet<string>> _archetypeIdSets;
        public bool IsEmpty { get; }
        public bool IsSingleCard { get; }
        public string SingleCardId { get; }
        public IReadOnlyList<string> CardIdList { get; }

        public DeckErrorArchetypeIdCollection(Dictionary<int, HashSet<string>> archetypeIdSets)
        {
            // A null dictionary becomes an empty one, so every later step and the enumerator work
            // on a non-null map.
            _archetypeIdSets = archetypeIdSets ?? new Dictionary<int, HashSet<string>>();
            IsEmpty = _archetypeIdSets.Count == 0;
            IsSingleCard = IsOnlyOneCard();
            SingleCardId = GetSingleCardId();
            CardIdList = GetCardIdList();
        }

        /// <summary>
        /// Single-card form: one archetype holding one card id. A null row (an unknown card) gives
        /// an empty collection.
        /// </summary>
        public DeckErrorArchetypeIdCollection(ICardDataRow cardDataRow) : this(cardDataRow == null ? null : new Dictionary<int, HashSet<string>>
        {
            {cardDataRow.ArchetypeID, new HashSet<string>{cardDataRow.CardID}}
        })
        {
        }

        public IEnumerator<HashSet<string>> GetEnumerator()
        {
            return _archetypeIdSets.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private bool IsOnlyOneCard()
        {
            if (_archetypeIdSets == null) return false;
            if (_archetypeIdSets.Count != 1) return false;

            // True only when there is one archetype and its set holds one id. One archetype with
            // two ids is not a single card.
            return _archetypeIdSets.Single().Value.Count == 1;
        }

        /// <summary>
        /// Returns an empty string unless IsSingleCard is true, so IsSingleCard must already be
        /// assigned when this runs.
        /// </summary>
        private string GetSingleCardId()
        {
            if (!IsSingleCard) return "";
            if (_archetypeIdSets.Count != 1) return "";

            return _archetypeIdSets.Single().Value.SingleOrDefault();
        }

        /// <summary>
        /// Concatenates the sets in dictionary enumeration order. An id present in two archetypes'
        /// sets appears twice in the list.
        /// </summary>
        private IReadOnlyList<string> GetCardIdList()
        {
            var cardIdList = new List<string>();

            foreach (var set in _archetypeIdSets.Values)
            {
                cardIdList.AddRange(set);
            }

            return cardIdList;
        }
    }
}
