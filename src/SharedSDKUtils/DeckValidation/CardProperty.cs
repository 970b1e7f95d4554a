namespace SharedSDKUtils.DeckValidation
{
    /// <summary>
    /// A card property a deck rule can filter on; stored rules hold it by name.
    /// </summary>
    public enum CardProperty
    {
        None,
    }
}
