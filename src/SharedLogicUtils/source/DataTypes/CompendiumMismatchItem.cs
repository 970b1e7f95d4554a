/*
 * Pairs a compendium GUID with a content ID and defines a document name and a key as constants.
 */
namespace SharedLogicUtils.source.DataTypes
{
  public class CompendiumMismatchItem
  {
    public const string CompendiumMismatchDoc = "compendium-mismatches_0.0";
    public const string CompendiumMismatchKey = "valuesKey";
    public string compendiumGuid;
    public string contentId;
  }
}
