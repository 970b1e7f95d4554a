/// <summary>
/// Class  contains custom data types used across the project
/// </summary>
[System.Serializable]
public class RankData
{
    /// <summary>
    /// The name of this rank.
    /// </summary>
    public string rankName;
    /// <summary>
    /// The filename of the image associated with this rank, found in Assets/Prefex/UI/Ranking/Leagues/Ranks
    /// </summary>
    public string rankImage;
    /// <summary>
    /// This rank's exp limit. A player is at least this rank when their exp is at or greater than this value,
    /// but less than the next highest rank's exp limit.
    /// </summary>
    public uint expLimit;
    /// <summary>
    /// The amount by which a player's exp is decreased after the season ends while being in this rank.
    /// </summary>
    public uint seasonEndRankLoss;
    /// <summary>
    /// The amount by which a player's exp is increased after the season ends while being in this rank.
    /// </summary>
    public uint seasonEndRankExpBonus;
}
