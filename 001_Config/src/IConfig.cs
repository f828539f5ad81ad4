namespace Config {
    /// <summary>
    /// Marker of a config table's row or file type, the type argument of every parser.
    /// </summary>
    public interface IConfig {
    }
}
