/*
 * Loads line-navigation meshes: each line of a list file is both the name of a JSON file in the
 * folder and the integer id its mesh is stored under.
 */
using System.Collections.Generic;

namespace Common {
    public class LineNavigationManager
    {
        public static LineNavigationManager Instance = new LineNavigationManager();

        private string ListFile = "Config/LineNav/files.txt";
        private string Path = "Config/LineNav/";

        private Dictionary<int, LNMesh> MeshDict = new Dictionary<int, LNMesh>();

        public void Init()
        {
            // Clearing first lets Init run again without Add throwing on ids already present.
            MeshDict.Clear();
            var txt = ResourceUtils.LoadLines(ListFile);
            foreach (var line in txt)
            {
                var mesh = JsonUtils.FromJson<LNMesh>(ResourceUtils.LoadText(Path + line + ".json"));
                int id = int.Parse(line);
                // A repeated line in the list file makes Add throw.
                MeshDict.Add(id, mesh);
            }
        }
        /// <summary>
        /// Returns null for an unknown id.
        /// </summary>
        public LNMesh GetMesh(int id)
        {
            LNMesh mesh;
            MeshDict.TryGetValue(id, out mesh);
            return mesh;
        }
    }
}
