/*
 * Minimal async contract that fetches a ConfigDocument by a combined name-and-version string, with
 * an optional error callback.
 */
using System.Threading.Tasks;
using SharedLogicUtils.Config.Models;
using SharedLogicUtils.DataTypes;

namespace SharedLogicUtils.Loading
{ 
    public interface IAsyncConfigDocLoader          
    {
        Task<ConfigDocument> GetDocumentAsync(string documentNameAndVersion, System.Action<ErrorResponse> onError = null);
    }
}
