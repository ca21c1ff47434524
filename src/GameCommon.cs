/// <summary>
/// Shared constants of the match flow in CoreGameManager.realTimeOut.
/// </summary>
public static class GameCommon
{
    public static class GLOBAL
    {
        /// <summary>
        /// What a club spends energy on.
        /// </summary>
        public enum energytype
        {
            MATCH,
        }

        /// <summary>
        /// Kinds of match a reward can come out of.
        /// </summary>
        public enum match_type
        {
            match,
        }

        /// <summary>
        /// Rounds of a PVP match; the reward panel shows after the last one.
        /// </summary>
        public const int PVP_TURN_COUNT = 3;
    }
}
