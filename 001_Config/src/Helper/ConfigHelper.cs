/*
 * Routes file loading and existence checks through one IFileLoader taken from Binder. The static
 * constructor runs Reset before first use, so a loader is always set by the time LoadFile or
 * FileExists runs.
 */
namespace Config.Helper {
    public static class ConfigHelper {
        private static IFileLoader fileLoader;

        static ConfigHelper() {
            Reset();
        }

        public static void Reset() {
            // An existing binding is kept, so a loader bound earlier replaces DefaultFileLoader.
            if (!Binder.HasBind<IFileLoader>()) {
                Binder.BindAsSingleton<IFileLoader, DefaultFileLoader>();
            }
            
            fileLoader = Binder.GetInstance<IFileLoader>();
        }
        
        public static void LoadFile(string file, bool isBinary, bool async, ConfigRequestBase request) {
            fileLoader.LoadFile(file, isBinary, async, request);
        }
        
        public static bool FileExists(string file) {
            return fileLoader.Exists(file);
        }
    }
}
