/*
 * Checks a deck, given as card ID to count, against a format's rules and the player's owned
 * counts. Every problem is collected as a DeckErrorEntry rather than stopping at the first. A
 * RulesFormat must be built first: BuildDataForValidationAsync loads validation data through the
 * config loader, and BuildValidationData pairs each deck rule with its set of valid archetypes.
 * ValidateDeck then runs the format check, the ownership check and each built rule in that order.
 * DeckValidPackage wraps the results, and ValidateDeckIgnoreUnowned reuses ValidateDeck but drops
 * the ownership errors.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using CardDatabase.DataAccess;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.source.DeckValidation;

namespace SharedSDKUtils.DeckValidation
{
    public static class DeckValidationService
    {
        /// <summary>
        /// Rules document names and versions for each rules set; RULES_KEY is the key
        /// BuildDataForValidationAsync reads from the validation document.
        /// </summary>
        public const string EXPANDED_RULES_DOC_NAME = "rules-expanded";
        public const string EXPANDED_RULES_VERSION = "0.0";
        public const string STANDARD_RULES_DOC_NAME = "rules-standard";
        public const string STANDARD_RULES_VERSION = "0.0";
        
        public const string DEVELOPMENT_RULES_DOC_NAME = "rules-dev";
        public const string DEVELOPMENT_RULES_VERSION = "0.0";
        
        public const string RULES_KEY = "rules";

        public const string CURRENT_VERSION = "0.1";

        public const string MONOTYPE_RULE = "monotype_rule";

        /// <summary>
        /// Serialized by member name through StringEnumConverter, so renaming a member changes the
        /// JSON written and read, while reordering members does not.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))] public enum DeckValidState
        {
            Valid,
            UnknownError,
            NotEnoughCards,
            TooManyCards,
            MoreThanFourOfSameCard,
            NoBasicDaldedor,
            CardNotRecognized,
            CardNotOwned,
            NotEnoughOwned,
            NotEnoughCardsOwned,
            CardNotAllowedInFormat,
            Banned,
            DuplicatePrismStar,
            MultipleProfessors,
            IncorrectDeckSize,
            OnlyOneAceSpec,
            OnlyOneRadiant,
            MixedVUnionSets,
            MoreThanOneOfSameCard,
            NotExactlyTwoOfSameCard,
            MoreThanOneDaldedorEnergyType,
            IncorrectQuantityOfCardGroup,
            IncorrectQuantityOfDaldedorOfFormat,
            
            Unverified,
        }

        /// <summary>
        /// A null argument throws ArgumentNullException before any work is done. The result is
        /// valid only when no check produces an entry.
        /// </summary>
        public static DeckValidPackage ValidateDeck(RulesFormat format, Dictionary<string, int> ownedCards, DeckInfo deck, IQueryableCardDatabase cardDatabase)
        {
            if (format == null)
            {
                throw new ArgumentNullException(nameof(format));
            }
            if (cardDatabase == null)
            {
                throw new ArgumentNullException(nameof(cardDatabase));
            }

            if (deck == null)
            {
                throw new ArgumentNullException(nameof(deck));
            }

            if (ownedCards == null)
            {
                throw new ArgumentNullException(nameof(ownedCards));
            }

            List<DeckErrorEntry> entries = new List<DeckErrorEntry>();

            // Fetched before the loops, so an unbuilt format throws InvalidOperationException
            // before any entry is made.
            var rulesWithQueryData = format.GetBuiltDeckRules();

            // ensure all cards are valid for deck regulation
            foreach (var card in deck.cards)
            {
                var cardDataRow = cardDatabase.GetCardById(card.Key);
                // An unknown card ID, which gives a null row, is reported as
                // CardNotAllowedInFormat; the null test must come first because
                // IsCardValidForFormat throws on null.
                if (cardDataRow == null || !format.IsCardValidForFormat(cardDataRow))
                {
                    entries.Add(new DeckErrorEntry
                    {
                        archetypeIdCollection = new DeckErrorArchetypeIdCollection(cardDataRow),
                        offendingCount = card.Value,
                        error = DeckValidState.CardNotAllowedInFormat
                    });
                }
            }

            // A second pass over the same cards, so one card can get both a format entry and an
            // ownership entry.
            foreach (var card in deck.cards)
            {
                var cardDataRow = cardDatabase.GetCardById(card.Key);

                // ensure the card is actually owned...

                if (!ownedCards.ContainsKey(card.Key))
                {
                    entries.Add(new DeckErrorEntry
                    {
                        archetypeIdCollection = new DeckErrorArchetypeIdCollection(cardDataRow),
                        offendingCount = card.Value,
                        error = DeckValidState.CardNotOwned
                    });
                }
                else if (ownedCards[card.Key] < card.Value)
                {
                    // Reports only the shortfall, for example 4 in the deck with 1 owned gives an
                    // offendingCount of 3.
                    entries.Add(new DeckErrorEntry
                    {
                        archetypeIdCollection = new DeckErrorArchetypeIdCollection(cardDataRow),
                        offendingCount = card.Value - ownedCards[card.Key],
                        error = DeckValidState.NotEnoughOwned
                    });
                }
            }

            // Rule entries follow the format and ownership entries, in the bag's enumeration
            // order, which ConcurrentBag does not tie to the order of deckRules.
            foreach (var rule in rulesWithQueryData)
            {
                entries.AddRange(rule.ValidateDeck(deck.cards, cardDatabase));
            }

            return new DeckValidPackage
            {
                entries = entries.ToArray()
            };
        }

        public static DeckValidPackage ValidateDeckIgnoreUnowned(RulesFormat format, DeckInfo deck, IQueryableCardDatabase cardDatabase)
        {
            // With an empty owned dictionary, every card becomes CardNotOwned, and the filter
            // below removes those entries; format and rule errors are kept unchanged.
            var entries = new List<DeckErrorEntry>(ValidateDeck(format, new Dictionary<string, int>(), deck, cardDatabase).entries);

            // remove any errors dependent on owned cards (ignoring unowned cards for this function)
            entries.RemoveAll(x => x.error == DeckValidState.CardNotOwned
                                   || x.error == DeckValidState.NotEnoughOwned
                                   || x.error == DeckValidState.NotEnoughCardsOwned);

            return new DeckValidPackage
            {
                entries = entries.ToArray()
            };
        }

        /// <summary>
        /// Result of a validation: one entry per problem found, with an empty array meaning the
        /// deck passed.
        /// </summary>
        public struct DeckValidPackage
        {
            public DeckErrorEntry[] entries;

            public bool isValid
            {
                // A default package with a null array counts as not valid rather than valid.
                get { return entries != null && entries.Length == 0; }
            }

            public bool hasError(DeckValidState error)
            {
                // Linear scan over entries. Unlike isValid and ToString, it throws
                // NullReferenceException on a default package whose entries is null.
                for (int i = 0; i < entries.Length; i++)
                {
                    if (entries[i].error == error)
                    {
                        return true;
                    }
                }

                return false;
            }

            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                // A default package prints as an empty string; otherwise each entry gets one line.
                if (entries == null)
                {
                    return sb.ToString();
                }

                foreach (var entry in entries)
                {
                    sb.AppendLine(entry.ToString());
                }

                return sb.ToString();
            }
        }
    }

    /// <summary>
    /// Holds one format's rules config. The two private caches stay null until BuildValidationData
    /// runs, and IsCardValidForFormat and GetBuiltDeckRules throw InvalidOperationException until
    /// then.
    /// </summary>
    [Serializable]
    public class RulesFormat
    {
        public DeckFormat format;
        
        public List<RegulationMarkType> validRegulationMarks;
        public int minimumSet;
        public List<BSPRestriction> bspRestrictions;
        public string validCardsForFormatQuery;
        public List<DeckRule> deckRules;
        public string displayNameLocId;
        
        /// <summary>
        /// Replaced as a whole by each BuildValidationData call and not appended to afterwards.
        /// </summary>
        private ConcurrentBag<DeckRuleWithBuiltValidation> rulesWithQueryData = null;
        private HashSet<int> validArchetypesForFormat = null;

        /// <summary>
        /// Empty until BuildDataForValidationAsync sets them from the doc ID provider.
        /// </summary>
        public string RuleDocId = "";
        public string ValidationDocId = "";

        /// <summary>
        /// Membership is tested by the card's ArchetypeID, so every card sharing an archetype gets
        /// the same answer.
        /// </summary>
        public bool IsCardValidForFormat(ICardDataRow card)
        {
            if (card == null)
            {
                throw new ArgumentNullException(nameof(card));
            }
            if (validArchetypesForFormat == null)
            {
                throw new InvalidOperationException("Invalid call to IsCardValidForFormat. Validation data is missing. Has is been loaded?");
            }

            return validArchetypesForFormat.Contains(card.ArchetypeID);
        }

        /// <summary>
        /// Binds one deck rule to the archetype IDs valid for it and to the validation strategy the
        /// factory creates for that rule.
        /// </summary>
        public class DeckRuleWithBuiltValidation
        {
            public readonly DeckRule deckRule;
            private readonly HashSet<int> _validArchetypes;
            private readonly IValidationStrategy _validationStrategy;
            public DeckRuleWithBuiltValidation(IQueryableCardDatabase cardDatabase, DeckRule deckRule, HashSet<int> validArchetypes)
            {
                // Only a rule whose failReason is IncorrectQuantityOfCardGroup and whose archetype
                // set is non-empty gets a per-archetype card map; an empty set skips the query.
                if (validArchetypes.Count > 0 && deckRule.failReason == DeckValidationService.DeckValidState.IncorrectQuantityOfCardGroup)
                {
                    // We know that we don't want specific card choices - we only care about archetypes
                    var allSpecificCardsMatchingArchetypes = cardDatabase.QueryCardDataSynchronous($"[archetypeID] in ({string.Join(',', validArchetypes)})", false);
                    // Groups the query rows. For example, (archetype 7, card A), (7, B) and (9, C)
                    // give {7: {A, B}, 9: {C}}, and the sets drop repeated card IDs.
                    var cardsByArchetype = new Dictionary<int, HashSet<string>>();
                    foreach (var specificCard in allSpecificCardsMatchingArchetypes)
                    {
                        if (!cardsByArchetype.ContainsKey(specificCard.ArchetypeID))
                        {
                            cardsByArchetype.Add(specificCard.ArchetypeID, new HashSet<string>());
                        }
                        cardsByArchetype[specificCard.ArchetypeID].Add(specificCard.CardID);
                    }

                    // Set before deckRule is stored and passed to the factory, so both the field
                    // and the strategy see the map.
                    deckRule.validCardsByArchetype = cardsByArchetype;
                }

                this.deckRule = deckRule;
                _validArchetypes = validArchetypes;
                
                // locator-suppress: ObjectCreationWithSensitiveType
                var validationStrategyFactory = new ValidationStrategyFactory(); 
                // ValidateDeck calls this strategy through ?., so if the factory gives none, the
                // rule returns null instead of entries.
                _validationStrategy = validationStrategyFactory.CreateValidationStrategy(deckRule);
            }

            public bool IsCardValidForRule(ICardDataRow card)
            {
                if (card == null)
                {
                    throw new ArgumentNullException(nameof(card));
                }

                // The same archetype test as IsCardValidForFormat, but against this rule's own
                // set.
                return _validArchetypes.Contains(card.ArchetypeID);
            }
            
            private IEnumerable<KeyValuePair<ICardDataRow, int>> GetCardsValidForRule(IReadOnlyDictionary<string, int> deckCards, IQueryableCardDatabase cardDatabase)
            {
                // Deferred LINQ: database lookups run only when the strategy enumerates the
                // result, and again on each enumeration. Unknown IDs and cards outside the rule
                // are dropped, so each rule sees only its own cards.
                var cards = from kv in deckCards let cardData = cardDatabase.GetCardById(kv.Key) where cardData != null && IsCardValidForRule(cardData) select new KeyValuePair<ICardDataRow, int>(cardData, kv.Value);

                return cards;
            }

            public IEnumerable<DeckErrorEntry> ValidateDeck(IReadOnlyDictionary<string, int> deckCards, IQueryableCardDatabase cardDatabase)
            {
                var cards = GetCardsValidForRule(deckCards, cardDatabase);

                return _validationStrategy?.Validate(cards);
            }
        }

        /// <summary>
        /// Exposes the bag as a read-only view without copying; throws until BuildValidationData
        /// has run.
        /// </summary>
        public IReadOnlyCollection<DeckRuleWithBuiltValidation> GetBuiltDeckRules()
        {
            if (rulesWithQueryData == null)
            {
                throw new InvalidOperationException("rulesWithQueryData is null. Deck validation is missing or hasn't been built");
            }
            IReadOnlyCollection<DeckRuleWithBuiltValidation> returnValue = rulesWithQueryData;
            return returnValue;
        }
        
        /// <summary>
        /// Sets both doc IDs from the provider, then reads the validation data stored under
        /// RULES_KEY in ValidationDocId. Config errors are only written to the console, and if the
        /// loader returns null, BuildValidationData throws.
        /// </summary>
        public async Task BuildDataForValidationAsync(IQueryableCardDatabase cardDatabase, SharedLogicUtils.Config.IConfigLoader configLoader, IRulesDocIdProvider rulesDocIdProvider)
        {
            RuleDocId = rulesDocIdProvider.GetRuleDocId(format);
            ValidationDocId = rulesDocIdProvider.GetValidationDocId(format);

            if (configLoader == null)
            {
                throw new ArgumentNullException(nameof(configLoader));
            }

            var validationData = await configLoader.GetValueAsync<RulesFormatValidationData.ValidationData>(
                ValidationDocId,
                DeckValidationService.RULES_KEY,
                (ErrorResponse response) =>
                {
                    Console.WriteLine(
                        $"Error fetching config value for deck validation data:\n{response}");
                });

            BuildValidationData(cardDatabase, validationData);
        }
        
        /// <summary>
        /// validForRules runs parallel to deckRules: entry i holds the valid archetypes for
        /// deckRules[i], so the counts must match and the order must agree.
        /// </summary>
        public void BuildValidationData(IQueryableCardDatabase cardDatabase, RulesFormatValidationData.ValidationData validationData)
        {
            if (validationData == null)
            {
                throw new InvalidOperationException("validationData is null. It was not successfully returned from configLoader.GetValueAsync.");
            }

            // A null validForRules also fails here: the lifted comparison null != 3 is true.
            if (validationData.validForRules?.Count != deckRules.Count)
            {
                throw new InvalidOperationException("Unexpected Error: validationData does not match the deck rules config. The configs may be out of sync.");
            }

            // The data's set is used directly as the format's archetype set; no copy is made.
            validArchetypesForFormat = validationData.validForFormat;
            
            // A new bag replaces any earlier one, so rebuilding does not leave duplicate rules.
            rulesWithQueryData = new ConcurrentBag<DeckRuleWithBuiltValidation> ();
            for (var i = 0; i < validationData.validForRules.Count; i++)
            {
                rulesWithQueryData.Add(new DeckRuleWithBuiltValidation(cardDatabase, deckRules[i], validationData.validForRules[i]));
            }
        }
    }
}
