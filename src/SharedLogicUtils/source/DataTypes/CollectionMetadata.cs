/*
 * Serializable base holding a tag and an integer version; the outfit metadata classes extend it.
 */
using System;

namespace SharedLogicUtils.source.DataTypes
{
  [Serializable]
  public class CollectionMetadata
  {
    public string tag;
    public int version;
  }
}
