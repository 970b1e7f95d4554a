// Stand-in for the product's CardDatabase assembly: card rows and tables, the rarity manifest,
// the card action table, their decoders and a working in-memory queryable card database. The
// binary forms read here are this stand-in's own: UTF-8 JSON of the table.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace CardDatabase.DataAccess
{
    public interface ICardDataRow
    {
        int ArchetypeID { get; }
        string CardID { get; }
        string EnglishCardName { get; }
        string CardTyping { get; }
        string GroupID { get; }
        bool IsDaldedorCard();
    }

    public class CardDataRow : ICardDataRow
    {
        public int ArchetypeID { get; set; }
        public string CardID { get; set; }
        public string EnglishCardName { get; set; }
        public string CardTyping { get; set; }
        public string GroupID { get; set; }
        public bool IsDaldedor { get; set; }
        public string RarityCode { get; set; }

        [JsonIgnore]
        public RarityDefinition Rarity { get; set; }

        public bool IsDaldedorCard() => IsDaldedor;
    }

    public class CardDataTable
    {
        public List<CardDataRow> rows = new List<CardDataRow>();
    }

    public interface IQueryableCardDatabase
    {
        /// <summary>Null for an unknown id.</summary>
        ICardDataRow GetCardById(string cardId);

        IEnumerable<ICardDataRow> QueryCardDataSynchronous(string query, bool distinct);
    }

    /// <summary>
    /// The rows of one or more card tables, queryable by id and by "[archetypeID] in (ids)".
    /// </summary>
    public class InMemoryCardDatabase : IQueryableCardDatabase
    {
        private static readonly Regex ArchetypeQuery = new Regex(@"^\s*\[archetypeID\]\s+in\s+\(([^)]*)\)\s*$", RegexOptions.IgnoreCase);

        private readonly Dictionary<string, ICardDataRow> rowsById = new Dictionary<string, ICardDataRow>();

        public InMemoryCardDatabase(IEnumerable<CardDataTable> tables)
        {
            foreach (var row in tables.SelectMany(table => table.rows))
            {
                rowsById[row.CardID] = row;
            }
        }

        public ICardDataRow GetCardById(string cardId)
        {
            return cardId != null && rowsById.TryGetValue(cardId, out var row) ? row : null;
        }

        /// <summary>
        /// Every row whose archetype is listed; the flag is not used by this stand-in.
        /// </summary>
        public IEnumerable<ICardDataRow> QueryCardDataSynchronous(string query, bool distinct)
        {
            var match = ArchetypeQuery.Match(query ?? "");
            if (!match.Success)
            {
                throw new ArgumentException($"Unsupported card query '{query}'", nameof(query));
            }

            var archetypes = new HashSet<int>(match.Groups[1].Value.Split(',').Select(id => int.Parse(id.Trim())));
            return rowsById.Values.Where(row => archetypes.Contains(row.ArchetypeID)).ToList();
        }
    }

    public interface ICardDataTablesProvider
    {
        IEnumerable<CardDataTable> GetCardDataTables();
    }

    public interface ICardActionTableProvider
    {
        CardActionTable GetCardActionTable();
    }

    public enum DisplayRarityType { HIDDEN }

    public class RarityDefinition
    {
        public readonly string RarityCode;
        public readonly string InternalRarityName;
        public readonly int RaritySortValue;
        public readonly DisplayRarityType DisplayRarity;
        public readonly int DisplaySortValue;

        public RarityDefinition(string rarityCode, string internalRarityName, int raritySortValue, DisplayRarityType displayRarity, int displaySortValue)
        {
            RarityCode = rarityCode;
            InternalRarityName = internalRarityName;
            RaritySortValue = raritySortValue;
            DisplayRarity = displayRarity;
            DisplaySortValue = displaySortValue;
        }
    }

    public interface IRarityDefinitionsProvider
    {
        IEnumerable<RarityDefinition> GetRarityDefinitions();
    }

    public class RarityManifest
    {
        private readonly Dictionary<string, RarityDefinition> byCode;

        public RarityManifest(IRarityDefinitionsProvider provider)
        {
            byCode = provider.GetRarityDefinitions().ToDictionary(definition => definition.RarityCode);
        }

        public bool TryGetRarity(string rarityCode, out RarityDefinition definition)
        {
            definition = null;
            return rarityCode != null && byCode.TryGetValue(rarityCode, out definition);
        }
    }

    /// <summary>
    /// Decodes a card table; every row's rarity code must be in the manifest.
    /// </summary>
    public class BytesCardDataTableProvider
    {
        private readonly byte[] bytes;
        private readonly RarityManifest rarityManifest;

        public BytesCardDataTableProvider(byte[] bytes, RarityManifest rarityManifest)
        {
            this.bytes = bytes;
            this.rarityManifest = rarityManifest;
        }

        /// <summary>Null when the bytes cannot be decoded.</summary>
        public CardDataTable GetCardDataTable()
        {
            var table = BytesFormat.TryRead<CardDataTable>(bytes);
            if (table?.rows == null)
            {
                return null;
            }

            foreach (var row in table.rows)
            {
                if (!rarityManifest.TryGetRarity(row.RarityCode, out var rarity))
                {
                    return null;
                }
                row.Rarity = rarity;
            }

            return table;
        }
    }

    /// <summary>
    /// The actions each card can take in a match, keyed by card id.
    /// </summary>
    public class CardActionTable
    {
        public string language;
        public Dictionary<string, List<string>> actionsByCardId = new Dictionary<string, List<string>>();
    }

    /// <summary>
    /// Decodes an action table; every card id in it must be in the card database.
    /// </summary>
    public class BytesCardActionTableProvider
    {
        private readonly byte[] bytes;
        private readonly IQueryableCardDatabase cardDatabase;
        private readonly string language;

        public BytesCardActionTableProvider(byte[] bytes, IQueryableCardDatabase cardDatabase, string language)
        {
            this.bytes = bytes;
            this.cardDatabase = cardDatabase;
            this.language = language;
        }

        /// <summary>Null when the bytes cannot be decoded.</summary>
        public CardActionTable GetCardActionTable()
        {
            var actions = BytesFormat.TryRead<Dictionary<string, List<string>>>(bytes);
            if (actions == null || actions.Keys.Any(cardId => cardDatabase.GetCardById(cardId) == null))
            {
                return null;
            }

            return new CardActionTable { language = language, actionsByCardId = actions };
        }
    }

    internal static class BytesFormat
    {
        public static T TryRead<T>(byte[] bytes) where T : class
        {
            if (bytes == null)
            {
                return null;
            }

            try
            {
                return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(bytes));
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}

namespace CardDatabase.DataAccess.Models
{
    public class CardCollectionEntry { }
}
