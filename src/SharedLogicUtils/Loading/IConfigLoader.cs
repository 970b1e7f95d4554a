using System.Threading.Tasks;
using SharedLogicUtils.Config.Models;
using SharedLogicUtils.DataTypes;

namespace SharedLogicUtils.Loading
{ 
    /// <summary>
    /// Fetches one config document by a combined name-and-version id.
    /// </summary>
    public interface IAsyncConfigDocLoader          
    {
        Task<ConfigDocument> GetDocumentAsync(string documentNameAndVersion, System.Action<ErrorResponse> onError = null);
    }
    
    public interface IDataLoader<T> where T : class
    {
        /// <summary>
        /// Default key passed to LoadDataAsync when none is given.
        /// </summary>
        public const string DefaultDataKey = "data";
        Task<T> LoadDataAsync(string dataKey = DefaultDataKey);
    }
}
