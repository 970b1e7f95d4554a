/*
 * Fetches the action table document from the config loader and parses its bytes into a
 * CardActionTable, which is kept for later reads. LoadCardActionTableFromConfig must finish before
 * GetCardActionTable returns anything but null.
 */
using CardDatabase.DataAccess;
using System.Threading.Tasks;
using SharedLogicUtils.Config;
using SharedLogicUtils.Config.Models;

namespace SharedLogicUtils.source.CardData
{
    public class ConfigCardActionTableProvider : ICardActionTableProvider
    {
        /// <summary>
        /// The document name and the key inside it use the same string.
        /// </summary>
        const string ACTION_TABLE_CONFIG_NAME = "actionsTable";
        const string ACTION_TABLE_CONFIG_VER = "0.0";
        const string ACTION_TABLE_CONFIG_KEY = "actionsTable";

        readonly IConfigLoader configDocLoader;
        readonly string language;

        readonly IQueryableCardDatabase cardDb;
        CardActionTable cardActionTable;

        //Default constructor shouldn't be hit.
        ConfigCardActionTableProvider() {}

        public ConfigCardActionTableProvider(IConfigLoader configLoader, IQueryableCardDatabase cardDatabase, string languageTag)
        {
            this.configDocLoader = configLoader;
            this.cardDb = cardDatabase;
            this.language = languageTag;
        }

        /// <summary>
        /// Returns false only when the document lacks the key. True still comes back when parsing
        /// gave null, so callers should also check what GetCardActionTable returns.
        /// </summary>
        public async Task<bool> LoadCardActionTableFromConfig()
        {
            ConfigDocument configDoc = await this.configDocLoader.GetDocumentAsync(ACTION_TABLE_CONFIG_NAME, ACTION_TABLE_CONFIG_VER);

            byte[] tableData;
            if (configDoc.TryGetBytes(ACTION_TABLE_CONFIG_KEY, out tableData))
            {
                // The card database and language are passed through to the byte parser.
                BytesCardActionTableProvider cardActionTableProvider = new BytesCardActionTableProvider(tableData, this.cardDb, this.language);
                //The provider returns null if the data can't be parsed for some reason
                this.cardActionTable = cardActionTableProvider.GetCardActionTable();
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the stored table. It is null before a load, after a missing key, or after a
        /// failed parse.
        /// </summary>
        public CardActionTable GetCardActionTable()
        {
            return this.cardActionTable;
        }
    }
}
