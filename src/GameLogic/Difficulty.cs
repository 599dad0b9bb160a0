namespace ValmeRa.GameLogic
{
    /// <summary>
    /// The values of Game1.Difficulty, as the play menu sets them.
    /// </summary>
    public static class Difficulty
    {
        /// <summary>
        /// Matches the value the play menu stores in Game1.Difficulty for the hard setting.
        /// </summary>
        public const byte Hard = 2;
    }
}
