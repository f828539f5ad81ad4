namespace Config {
    [System.Flags]
    public enum ParsePhase {
        /// <summary>
        /// None is bit 1, not zero, so it is a real flag that can be combined and tested like the
        /// others.
        /// </summary>
        None = 1 << 0,
        Launch = 1 << 1,
        // Game also takes the tables that name no phase.
        Game = 1 << 2 | None,
        Config = Game,
        PostParse = Game,
        PlayerInitialize = Game,
        LANGUAGE = Game,
        /// <summary>
        /// Reached only through a catalog parser's ParseSingle, never by Parse(Launch) or
        /// Parse(Game).
        /// </summary>
        FILE = 1 << 3,
        PlayerPreInitialize = 1 << 4,
    }
}
