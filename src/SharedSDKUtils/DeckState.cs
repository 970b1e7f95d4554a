/*
 * Declares an empty DeckState type with no members to serialize.
 */
using Newtonsoft.Json;
using RainierCompendium;
using SharedSDKUtils;

namespace SharedSDKUtils
{
    public class DeckState
    {
    }
}
