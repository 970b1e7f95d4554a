/*
 * Extends CollectionMetadata with an avatar look, hair and frame colour data, and intro and
 * victory animation and catchphrase names.
 */
using SharedSDKUtils;

namespace SharedLogicUtils.source.DataTypes
{
  public class OutfitCollectionMetadata : CollectionMetadata
  {
    public const int CURRENT_VERSION = 4;
    
    public AvatarLookType look;
    public HairData hair;
    public FrameData frame;
    public string animIntro;
    public string animVictory;
    public string catchphraseIntro;
    public string catchphraseVictory;
  }
}
