/*
 * Declares delegates for collection created and updated events, plus an interface for objects that
 * convert to and from CollectionData. Such objects carry an id, a metadata tag, an int version and
 * a long collection version. FromData reports errors through a callback and takes an optional
 * logger.
 */
using System;
using SharedLogicUtils.source.Utils;
using ILogger = SharedLogicUtils.source.Logging.ILogger;

namespace SharedLogicUtils.DataTypes
{
    public delegate void CollectionCreatedDelegate(CollectionData collection);
    public delegate void CollectionUpdatedDelegate(CollectionData cachedCollection, CollectionData updatedCollection);

    public interface ICollectionObject
    {
        string collectionID { get; set; }
        
        string metadataTag { get; }
        
        int version { get; }
        
        long collectionVersion { get; set; }

        CollectionData ToData();

        ICollectionObject FromData(CollectionData data, Action<ErrorResponse> onError, ILogger optLogger = null);
    }
}
