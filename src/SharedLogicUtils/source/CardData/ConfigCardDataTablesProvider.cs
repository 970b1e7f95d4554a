using CardDatabase.DataAccess;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SharedLogicUtils.Config;
using System.Collections.Concurrent;
using SharedLogicUtils.Config.Models;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.source.Logging;

namespace SharedLogicUtils.source.CardData
{
    /// <summary>
    /// Loads every card table listed in a config manifest. Each name in the manifest is filled with
    /// the language before the table is fetched.
    /// </summary>
    public class ConfigCardDataTablesProvider : ICardDataTablesProvider
    {
        readonly IConfigLoader configDocLoader;
        readonly ConfigSettings settings;

        readonly string language;

        readonly ILogger logger;

        /// <summary>
        /// A concurrent bag, because the batch path adds tables from several threads at once. The
        /// order of tables is not kept.
        /// </summary>
        private ConcurrentBag<CardDataTable> dataTables = new ConcurrentBag<CardDataTable>();

        //The card data manifest from the config service.
        List<string> cardDataManifest;

        //Default constructor shouldn't be hit.
        ConfigCardDataTablesProvider() {}

        public ConfigCardDataTablesProvider(ConfigCardDataTablesProvider.ConfigSettings settings, IConfigLoader configLoader, string languageTag, ILogger logger)
        {
            this.settings = settings;

            this.configDocLoader = configLoader;
            // Lower-cased once here so every config name built later uses the same case.
            this.language = languageTag.ToLower();

            this.logger = logger;
        }

        /// <summary>
        /// Returns false only when the manifest is missing. The result of each table load is
        /// ignored, so tables that fail still leave this returning true.
        /// </summary>
        public async Task<bool> LoadCardDataTablesFromConfig()
        {
            this.cardDataManifest = await this.configDocLoader.GetValueAsync<List<string>>(this.settings.manifestConfigName, this.settings.manifestConfigVer, this.settings.manifestConfigKey,
                (errorResponse) =>
                {
                    this.logger.Log(errorResponse.ToString());
                });

            if (this.cardDataManifest == null)
            {
                return false;
            }

            if(this.settings.batchDownloadConfigs)
            {
                await BatchLoadCardDataTables();
            }
            else
            {
                await SequentiallyLoadCardDataTables();
            }

            return true;
        }

        /// <summary>
        /// Loads tables one at a time; a null table is logged and skipped, and the rest still load.
        /// </summary>
        async Task<bool> SequentiallyLoadCardDataTables()
        {
            bool result = true;
            foreach (string manifestEntry in this.GetManifestConfigs())
            {
                var cardDataTable = await this.LoadCardDataTableFromManifestEntry(manifestEntry);
                if(cardDataTable == null)
                {
                    logger.Log($"skipping table for manifest entry '{manifestEntry}' because it's null");

                    result &= false;                    
                }
                else
                {
                    dataTables.Add(cardDataTable);
                }
            }

            return result;
        }

        /// <summary>
        /// Fetches every document in one call, then parses them in parallel on the thread pool.
        /// </summary>
        async Task<bool> BatchLoadCardDataTables()
        {
            // The rarity manifest is fetched before the tables, since each table parser needs it.
            RarityManifest rarityManifest = await GetRarityManifest();
            if (rarityManifest == null)
            {
                return false;
            }

            List<string> manifestConfigs = new List<string>();
            foreach (string manifestEntry in GetManifestConfigs())
            {
                // The suffix adds the version to each id, as the batch call expects.
                manifestConfigs.Add(manifestEntry + "_" + this.settings.cardDataTableConfigVer);
            }

            bool result = true;
            List<ConfigDocument> docs = new List<ConfigDocument>(manifestConfigs.Count);

            Action<ErrorResponse> errorAction = (errorResponse) =>
            {
                if (errorResponse != null)
                {
                    foreach (var error in errorResponse.errors)
                    {
                        logger.Log(error.message, LogFlag.Error);
                    }
                }
                logger.Log("Error getting config docs for card data tables from manifest using GetDocumentsNonAllocAsync");

                // This lambda runs on failure, so a single error makes the whole batch return
                // false.
                result = false;
            };

            await this.configDocLoader.GetDocumentsNonAllocAsync(manifestConfigs, docs, errorAction);

            List<Task<bool>> loadTasks = new List<Task<bool>>(docs.Count);

            foreach(var doc in docs)
            {
                // Each task only adds to the concurrent bag, so the tasks need no other locking.
                loadTasks.Add(Task.Run(() =>
                {
                    ConfigData configData;
                    if(doc.keys.TryGetValue(this.settings.cardDataTableConfigKey, out configData))
                    {
                        var provider = new BytesCardDataTableProvider(configData.contentBinary, rarityManifest);

                        CardDataTable table = provider.GetCardDataTable();
                        if(table == null)
                        {
                            logger.Log($"Skipping table for manifest entry '{doc.id}' because it's null");                        
                        }
                        else
                        {
                            dataTables.Add(table);
                            return true;
                        }
                    }
                    else
                    {
                        logger.Log($"Skipping table for manifest entry '{doc.id}' because it doesn't have a '{this.settings.cardDataTableConfigKey}' key.");                        
                    }

                    return false;
                }));
            }

            var whenAllTask = Task.WhenAll(loadTasks);

            // WhenAny waits for WhenAll without rethrowing its fault, so IsFaulted is checked below.
            await Task.WhenAny(whenAllTask);

            if (whenAllTask.IsFaulted)
            {
                logger.Log($"Task(s) faulted while loading card data tables. Exception:\n{whenAllTask.Exception}");
                result = false;
            }
            else
            {
                // Any table that returns false makes the overall result false.
                for (int i = 0; i < whenAllTask.Result.Length; i++)
                {
                    if (whenAllTask.Result[i] == false)
                    {
                        result = false;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// This runs lazily. Before the manifest is loaded, enumerating it fails once the first
        /// name has been returned.
        /// </summary>
        public IEnumerable<string> GetAllRequiredConfigs()
        {
            yield return settings.manifestConfigName;
            foreach(var manifestEntry in GetManifestConfigs())
            {
                yield return manifestEntry;
            }
        }

        public async Task<RarityManifest> GetRarityManifest()
        {
            ConfigDocument manifestDoc = await this.configDocLoader.GetDocumentAsync(this.settings.rarityManifestConfigName, this.settings.rarityManifestConfigVer, (errorResponse) =>
            {
                this.logger.Log(errorResponse.ToString());
            });

            // A missing document or key is logged and gives a null manifest.
            if (!manifestDoc.TryGetValue<RarityManifestConfig>(this.settings.rarityManifestConfigKey, out RarityManifestConfig rarityManifestConfig,
                    (errorResponse) => { this.logger.Log(errorResponse.ToString()); }))
            {
                return null;
            }

            RarityManifest manifest = new RarityManifest(new ConfigRarityDefinitionsProvider(rarityManifestConfig.RarityDefinitions));

            return manifest;
        }

        async Task<CardDataTable> LoadCardDataTableFromManifestEntry(string manifestEntry)
        {
            string configVer = this.settings.cardDataTableConfigVer;
            string configKey = this.settings.cardDataTableConfigKey;

            return await configDocLoader.GetValueAsync<CardDataTable>(manifestEntry, configVer, configKey);
        }

        IEnumerable<string> GetManifestConfigs()
        {
            foreach (string manifestEntry in this.cardDataManifest)
            {
                // Each manifest entry is a format string; {0} is replaced by the language. With
                // entry "base_{0}" and language "en", the name becomes card-database-base_en.
                string langHole = string.Format(manifestEntry, this.language);

                string manifestConfig = "card-database-" + langHole;

                yield return manifestConfig;
            }
        }
        /// <summary>
        /// Sequential loading is the default; see batchDownloadConfigs.
        /// </summary>
        public static ConfigCardDataTablesProvider.ConfigSettings DefaultConfigSettings = new ConfigCardDataTablesProvider.ConfigSettings
        {
            manifestConfigName = "card-databases-manifest",
            manifestConfigVer = "0.0",
            manifestConfigKey = "card-databases-manifest",
            cardDataTableConfigVer  = "0.0",
            cardDataTableConfigKey = "table",
            rarityManifestConfigName = "rarity-manifest",
            rarityManifestConfigVer = "0.0",
            rarityManifestConfigKey = "rarities",
            batchDownloadConfigs = false
        };

        /// <summary>
        /// Returns the live bag, not a copy; tables still loading may appear in it later.
        /// </summary>
        public IEnumerable<CardDataTable> GetCardDataTables()
        {
            return dataTables;
        }

        /// <summary>
        /// This struct defines config IDs and keys that can be loaded through ConfigCardDataTablesProvider
        /// </summary>
        public struct ConfigSettings
        {
            /// <summary>
            /// The ID of the configuration for retrieving the Card Database manifest.
            /// ex. 'card-database-manifest'
            /// </summary>
            public string manifestConfigName;

            /// <summary>
            /// The version of the configuration for retrieving the Card Database manifest.
            /// ex. '0.0'
            /// </summary>
            public string manifestConfigVer;

            /// <summary>
            /// The key of the configuration for retrieving the Card Database manifest.
            /// ex. 'card-databases-manifest'
            /// </summary>
            public string manifestConfigKey;

            /// <summary>
            /// The version of the configuration for retrieving the Card Database tables.
            /// ex. '0.0'
            /// </summary>
            public string cardDataTableConfigVer;

            /// <summary>
            /// The key of the configuration for retrieving the Card Database tables.
            /// ex. 'table'
            /// </summary>
            public string cardDataTableConfigKey;

            /// <summary>
            /// The ID of the configuration for retrieving the Card Database rarity manifest.
            /// ex. 'rarity-manifest'
            /// </summary>
            public string rarityManifestConfigName;

            /// <summary>
            /// The version of the configuration for retrieving the Card Database rarity manifest.
            /// ex. '0.0'
            /// </summary>
            public string rarityManifestConfigVer;

            /// <summary>
            /// The key of the configuration for retrieving the Card Database rarity manifest.
            /// ex. 'rarities'
            /// </summary>
            public string rarityManifestConfigKey;

            /// <summary>
            /// Determines whether to download all of the card databases in a single call, or sequentially in individual calls. A single batch call isn't recommended in clients as it may be too long
            /// to start to display a message to the user. 
            /// </summary>
            public bool batchDownloadConfigs;
        }
    }
}
