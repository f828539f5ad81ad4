namespace Config {
    [System.Flags]
    public enum ParsePhase {
        /// <summary>
        /// None is bit 1, not zero, so it is a real flag that can be combined and tested like the
        /// others.
        /// </summary>
        None = 1 << 0,
        Launch = 1 << 1,
        Game = 1 << 2,
    }
}
