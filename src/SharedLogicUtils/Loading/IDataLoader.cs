/*
 * Loads data of type T asynchronously by key, defaulting to "data".
 */
using System.Threading.Tasks;

namespace SharedLogicUtils.Loading
{
    public interface IDataLoader<T> where T : class
    {
        public const string DefaultDataKey = "data";
        Task<T> LoadDataAsync(string dataKey = DefaultDataKey);
    }
}
