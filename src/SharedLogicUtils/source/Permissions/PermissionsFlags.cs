namespace SharedLogicUtils.source.Permissions
{
    /// <summary>
    /// Stores provider-agnostic naming for PermissionsService.
    /// This allows us to keep more context when referencing permssions usage.
    /// Eg. When searching or replacing string usages.
    /// These strings are of type const and guaranteed to be true constants. (Unlike 'readonly')
    /// See https://stackoverflow.com/a/568471 for details.
    /// </summary>
    public static class PermissionsFlags
    {
        // Service Id
        public const string PermissionsId = "permissions_0.0";

        // Static values
        public const string DefaultPermissionsMapName = "DefaultPermissionsMap"; // This is the value we'll want to store in gameconstants dynamoDB
        /// <summary>
        /// These two maps plus the default map make up PermissionsMapCount; adding a map means
        /// raising that count.
        /// </summary>
        public const string AModePermissionsMapName = "AModePermissionsMap";
        public const string BModePermissionsMapName = "BModePermissionsMap";
        public const int PermissionsMapCount = 3;
        
        // Interactions
        public const string PurchasePromoItems = nameof(PurchasePromoItems);
        public const string NewsPages = nameof(NewsPages);
        public const string CustomerSupport = nameof(CustomerSupport);
        public const string VisitForum = nameof(VisitForum);
        public const string AcceptTOS = nameof(AcceptTOS);
        public const string DaldedorWebsite = nameof(DaldedorWebsite);
        public const string RankedMatchmaking = nameof(RankedMatchmaking);
        public const string FileBugReport = nameof(FileBugReport);
        public const string CanConsent = nameof(CanConsent);

        // Markers - Used to enable/disable UI functionality. (Don't need default value for these.)
        public const string SeeRatingPrompt = nameof(SeeRatingPrompt); // See post game app ratings // Keeping this as is, as it is not a permission now, and it is used on clients.

        /// <summary>
        /// Markers that tie UI to one of the two modes, matching the A and B maps above.
        /// </summary>
        public const string AModeOnly = nameof(AModeOnly);
        public const string BModeOnly = nameof(BModeOnly);
    }
}
