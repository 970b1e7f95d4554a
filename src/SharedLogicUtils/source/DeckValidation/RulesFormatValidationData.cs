namespace SharedLogicUtils.source.DeckValidation
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using static SharedLogicUtils.source.DeckValidation.RulesFormatValidationData.ValidationData;

    /// <summary>
    /// Binary layout, all Int32: rule count + 1; format id count, then the ids; then for each rule
    /// an id count, an ignored value, then the ids.
    /// </summary>
    public static class RulesFormatValidationData
    {
        private readonly static Encoding encoding = Encoding.UTF8;

        public class ValidationData
        {
            /// <summary>
            /// A list of card Ids that are valid in this format.  Defined by category.xls Legal In Selections
            /// </summary>
            public HashSet<int> validForFormat;
            /// <summary>
            /// Index is the line number in the rule text file.  
            /// The HashSet is list of card Ids that are validate for that line (e.g., Ridealongs for each of the 5)
            /// </summary>
            public List<HashSet<int>> validForRules;
        }

        public static ValidationData GetValidationDataFromBytes(byte[] input)
        {
            var data = new ValidationData();
            // The stream is built from input and then written again over the same bytes; the Seek
            // returns reading to the start.
            using (MemoryStream ms = new MemoryStream(input))
            {
                ms.Write(input, 0, input.Length);
                ms.Seek(0, SeekOrigin.Begin);
                using (BinaryReader b = new BinaryReader(ms, encoding))
                {
                    // Negative counts are clamped to 0. A stored value of 0 or less yields data
                    // whose sets are both null.
                    var rulesLength = Math.Max(0, b.ReadInt32());
                    if (rulesLength > 0)
                    {
                        // The stored count includes the format section, so one is removed to get
                        // the number of per-rule sets.
                        rulesLength--;

                        // OnlyValidInFormat
                        int validForFormatLength = Math.Max(0, b.ReadInt32());
                        data.validForFormat = new HashSet<int>();
                        for (int i = 0; i < validForFormatLength; i++)
                        {
                            int id = b.ReadInt32();
                            if (!data.validForFormat.Contains(id))
                            {
                                data.validForFormat.Add(id);
                            }
                        }

                        // OnlyValidForRule
                        data.validForRules = new List<HashSet<int>>() {Capacity = rulesLength};
                        // Each count is followed by an Int32 that is read and ignored.
                        for (int i = 0; i < rulesLength; i++)
                        {
                            // should be called cardsThatAppearOnThisLine
                            int numRulesInRule = Math.Max(0, b.ReadInt32());

                            // ignored, should be called deckRuleMax
                            b.ReadInt32();
                            
                            // Duplicate ids in the data collapse into one entry.
                            HashSet<int> cardIds = new HashSet<int>();
                            for (int j = 0; j < numRulesInRule; j++)
                            {
                                int id = b.ReadInt32();
                                if (!cardIds.Contains(id))
                                {
                                    cardIds.Add(id);
                                }
                            }

                            data.validForRules.Add(cardIds);
                        }
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Write to memory stream.
        /// </summary>
        /// <param name="validationData">Validation data.</param>
        /// <param name="memStream">Memory stream, by ref, and assume it is new (given 0 bytes as start).</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void WriteValidationToMemStream(ValidationData validationData, ref MemoryStream memStream)
        {
            if (validationData == null)
                throw new ArgumentNullException(nameof(validationData));
            if (memStream == null)
                throw new ArgumentNullException(nameof(memStream));

            BinaryWriter writer = new BinaryWriter(memStream, encoding);

            // The count is one higher than the number of rules, to match the decrement when
            // reading. Example: 4 rule lines are written as 5.
            var numRules = validationData.validForRules.Count + 1;
            writer.Write(numRules);

            {
                var formatRules = validationData.validForFormat.Count;
                writer.Write(formatRules);
                foreach (var r in validationData.validForFormat)
                {
                    writer.Write(r);
                }
            }

            foreach (var rule in validationData.validForRules)
            {
                writer.Write(rule.Count);
                // ignored when read, should be called deckRuleMax
                writer.Write(0);
                foreach (var c in rule)
                {
                    writer.Write(c);
                }
            }
        }
    }
}
