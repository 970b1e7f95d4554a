namespace SharedLogicUtils.source.DataTypes.Inbox
{
    /// <summary>
    /// Response status of the request
    /// </summary>
    public enum Status
    {
        /// <summary>
        /// Request was successful
        /// </summary>
        SUCCESS = 0,

        /// <summary>
        /// Invalid request or request parameters
        /// </summary>
        BAD_REQUEST = 400,

        /// <summary>
        /// A server error occurred while processing the request, please retry later
        /// </summary>
        SERVER_ERROR = 500,
        
        /// <summary>
        /// Default/undefined state
        /// </summary>
        UNINITIALIZED = System.Int32.MaxValue,
    }
    
    /// <summary>
    /// Identifies the type of an inbox response
    /// </summary>
    public enum ResponseType
    {
        /// <summary>
        /// GetMessage response
        /// </summary>
        GET_MESSAGE,
        
        /// <summary>
        /// GetLatestMessages response
        /// </summary>
        GET_LATEST_MESSAGES,
        
        /// <summary>
        /// MarkReceived response
        /// </summary>
        MARK_RECEIVED,
        
        /// <summary>
        /// MarkSeen response
        /// </summary>
        MARK_SEEN,
        
        /// <summary>
        /// Default/undefined response type
        /// </summary>
        UNDEFINED = System.Int32.MaxValue
    }
}
