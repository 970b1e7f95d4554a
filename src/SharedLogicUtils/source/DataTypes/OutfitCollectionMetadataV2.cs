/*
 * Extends CollectionMetadata with an avatar look and byte-based ColorData for hair, frame and
 * lens.
 */
using SharedSDKUtils;

namespace SharedLogicUtils.source.DataTypes
{
  public class OutfitCollectionMetadataV2 : CollectionMetadata
  {
    public AvatarLookType look;
    public ColorData hair;
    public ColorData frame;
    public ColorData lens;
  }
}
