/*
 * Loads entity templates from the JSON files listed in a catalog and keeps each one in two forms:
 * a live entity used as a read-only prefab, and serialized bytes used to make fresh instances.
 * Each file is parsed into an EcEntityWrapper, which maps component names to JSON info text, and
 * To builds an EcEntity from those entries by reflection. The file name decides where an entity is
 * stored: a plain number marks a standalone entity, while a name of the form container_class files
 * it under a container. The Instantiate methods deserialize the stored bytes into a new object, so
 * callers get an object separate from the stored prefab.
 */
using System;
using System.Collections.Generic;
using Common;
using Config.Parser;
using Config;

#pragma warning disable 0219

namespace Common
{
    [CatalogConfig("Config/EC/json_files.txt", ParsePhase.PlayerInitialize)]
    public class EcEntityWrapperCatalogParser : CatalogParser<EcEntityWrapper, CatalogCache<EcEntityWrapper>> {
        /// <summary>
        /// Standalone prefabs, keyed by the number in the file name.
        /// </summary>
        private Dictionary<int, EcEntity> EntityDict = new Dictionary<int, EcEntity>();
        /// <summary>
        /// Serialized standalone entities. These are keyed by the entity's own ClassId, not by the
        /// file name.
        /// </summary>
        private Dictionary<int, byte[]> SerializedEntityDict = new Dictionary<int, byte[]>();

        private Dictionary<int, Dictionary<int, EcEntity>> ContainerEntityDict = new Dictionary<int, Dictionary<int, EcEntity>>();
        private Dictionary<int, Dictionary<int, byte[]>> SerializedContainerEntityDict = new Dictionary<int, Dictionary<int, byte[]>>();

        /// <summary>
        /// Clears the standalone maps before a new parse, because PostParse fills them with Add,
        /// which throws on a key that is already present.
        /// </summary>
        public override void Initialize(ConfigManager manager) {
            base.Initialize(manager);
            SerializedEntityDict.Clear();
            EntityDict.Clear();
        }

        /// <summary>
        /// Hands each listed file to EcEntityWrapperParser as a sub-job, waits for it by yielding
        /// the job, and then takes the job's first intermediate result as this file's wrapper.
        /// </summary>
        protected override System.Collections.IEnumerator ParseChildFile(CatalogCache<EcEntityWrapper> cache, string file,
            CatalogChildParseJob<EcEntityWrapper> job)
        {
            var parser = ConfigManager.Instance.GetParser<EcEntityWrapperParser>();

            job.Add(parser, file);
            yield return job;
            
            var result = (EcEntityWrapper)job.IntermediateResults[0];
            job.SetResult(result);
        }

        protected override object PostParse(CatalogCache<EcEntityWrapper> cache) {
            var files = cache.Files;
            var configs = cache.Configs;
            // Files and Configs are parallel arrays: index i names the file that produced config
            // i.
            for (var i = 0; i < configs.Length; ++i) {
                var fileName = files[i];
                // Strips the extension, so "1203_7.json" becomes "1203_7".
                var realFileName = fileName.Substring(0, fileName.LastIndexOf("."));

                var ent = configs[i].To();
                // The entity is serialized once at load time, so each later instance only needs a
                // deserialize.
                var serializedEnt = SerializeUtils.SerializeSafe(ent);

                // Examples: "1203" goes to the standalone maps under 1203, while "1203_7" becomes
                // container 1203, class 7.
                if (realFileName.IndexOf("_") < 0) {
                    EntityDict.Add(int.Parse(realFileName), ent);
                    SerializedEntityDict.Add(ent.ClassId, serializedEnt);
                } else {
                    var containerId = int.Parse(realFileName.Substring(0, realFileName.IndexOf("_")));
                    var classId = int.Parse(realFileName.Substring(realFileName.IndexOf("_") + 1));

                    Dictionary<int, byte[]> serializedEntSet;
                    if (!SerializedContainerEntityDict.TryGetValue(containerId, out serializedEntSet)) {
                        serializedEntSet = new Dictionary<int, byte[]>();
                        SerializedContainerEntityDict.Add(containerId, serializedEntSet);
                    }
                    // Each container and class pair must be unique, because Add throws on a
                    // repeated key.
                    serializedEntSet.Add(classId, serializedEnt);

                    Dictionary<int, EcEntity> entSet;
                    if (!ContainerEntityDict.TryGetValue(containerId, out entSet)) {
                        entSet = new Dictionary<int, EcEntity>();
                        ContainerEntityDict.Add(containerId, entSet);
                    }
                    entSet.Add(classId, ent);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns an empty dictionary for an unknown container. Otherwise, each entry is a freshly
        /// deserialized copy bound to the stored entity with the same key as its static info.
        /// </summary>
        public Dictionary<int, EcEntity> InstantiateContainerEntities(int containerId) {
            var ret = new Dictionary<int, EcEntity>();

            Dictionary<int, byte[]> serializedEntSet;
            if (!SerializedContainerEntityDict.TryGetValue(containerId, out serializedEntSet)) {
                return ret;
            }
                
            Dictionary<int, EcEntity> entSet;
            ContainerEntityDict.TryGetValue(containerId, out entSet);

            foreach (var kv in serializedEntSet) {
                // Relies on PostParse having filled both container maps with the same keys.
                var staticInfoEnt = entSet[kv.Key];
                var ent = SerializeUtils.DeserializeSafe(kv.Value) as EcEntity;
                ent.BindInfos(staticInfoEnt);
                ret.Add(kv.Key, ent);
            }
            return ret;
        }

        /// <summary>
        /// Returns null for an unknown class id. The copy is bound with no argument, unlike
        /// container entities.
        /// </summary>
        public EcEntity InstantiateEntity(int classId) {
            byte[] data;
            if (!SerializedEntityDict.TryGetValue(classId, out data)) {
                return null;
            }
            var ent = SerializeUtils.DeserializeSafe(data) as EcEntity;
            ent.BindInfos();
            return ent;
        }

        /// <summary>
        /// Returns the shared stored entity, not a copy, or null when the id is missing.
        /// </summary>
        public EcEntity GetPrefab(int classId) {
            EcEntity prefab;
            EntityDict.TryGetValue(classId, out prefab);
            return prefab;
        }

        public EcComponent GetPrefab(int classId, System.Type type) {
            var ent = GetPrefab(classId);
            if (ent == null) {
                return null;
            }
            return ent.GetComponent(type);
        }

        /// <summary>
        /// Returns null both when the entity is missing and when it has no such component.
        /// </summary>
        public T GetPrefab<T>(int classId) where T : EcComponent {
            var ent = GetPrefab(classId);
            if (ent == null) {
                return null;
            }
            return ent.GetComponent<T>();
        }
    }

    /// <summary>
    /// The JSON-facing form of an entity: each component's info is kept as JSON text under the
    /// component's name.
    /// </summary>
    [ConfigAttribute("Config/EC", typeof(JsonParser<>), ParsePhase.PlayerPreInitialize)]
    public class EcEntityWrapper : IConfig {
        public int ClassId;
        public Dictionary<string, string> InfoDict = new Dictionary<string, string>();

        /// <summary>
        /// The reverse of To: it turns each component info into JSON text. Add throws if a name is
        /// already present.
        /// </summary>
        public void From(int classId, Dictionary<string, EcComponentInfo> infoDict) {
            ClassId = classId;
            foreach (var kvp in infoDict) {
                InfoDict.Add(kvp.Key, JsonUtils.ToJson(kvp.Value));
            }
        }

        /// <summary>
        /// For a key such as "Move", this creates Common.MoveComponent through its parameterless
        /// constructor and reads the text as Common.MoveComponentInfo. It calls Init on the info
        /// and then attaches it as _Info.
        /// </summary>
        public EcEntity To() {
            var entity = new EcEntity();
            entity.ClassId = ClassId;
            foreach (var kv in InfoDict) {
                var component = System.Reflection.Assembly.GetExecutingAssembly()
                    .GetType($"Common.{kv.Key}Component", false)
                    .GetConstructor(Type.EmptyTypes)
                    .Invoke(null) as EcComponent;
                // An empty value leaves the component with no info object.
                if (!string.IsNullOrEmpty(kv.Value)) {
                    var infoType = System.Reflection.Assembly.GetExecutingAssembly()
                        .GetType($"Common.{kv.Key}ComponentInfo", false);
                    var info = JsonUtils.FromJson(kv.Value, infoType) as EcComponentInfo;
                    if (info != null) {
                        info.Init();
                    }
                    component._Info = info;
                }
                entity.AddComponent(component);
            }
            return entity;
        }
    }
}
