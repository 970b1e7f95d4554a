namespace SharedLogicUtils.Services.Query
{
    /// <summary>
    /// Simply information containing type, context and data for queries to be handled.
    /// </summary>
    public class QueryEvent
    {
        public QueryType queryType;
        public string data;
        public byte[] context;

        public QueryEvent( QueryType queryType, byte[] context, string data )
        {
            this.queryType = queryType;
            this.context = context;
            this.data = data;
        }

        /// <summary>
        /// There is no value 4. Keep the existing numbers fixed, since they are the values stored
        /// or sent.
        /// </summary>
        public enum QueryType {
            INVALID = 0,
            INFO = 1,
            PROFILE = 2,
            CLAIM = 3,
            SETUP = 5,
            MATCHMAKING = 6
        }
    }
}
