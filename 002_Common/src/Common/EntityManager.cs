/*
 * Reads container rows keyed by ClassId, each naming a root entity class and a list of entity
 * classes, and offers two singletons over the config parsers. ContainerManager looks up one
 * container row per call through ConfigManager. EntityManager passes each request for entity
 * instantiation or prefab lookup straight to the entity catalog parser. It fetches that parser on
 * first use and keeps it, so ConfigManager has to be able to supply the parser before the first
 * call.
 */
using System;
using Config;

namespace Common
{
    /// <summary>
    /// Generated from Config/EC/container.csv
    /// </summary>
    [Serializable]
    [Config.ConfigAttribute("Config/EC/container.csv", typeof(Config.Parser.KeyCsvParser<ContainerInfo, int>))]
    public class ContainerInfo: Config.IConfig
    {
        /// <summary>
        /// Lookup key for ContainerManager.GetInfo; every row needs a distinct value.
        /// </summary>
        [Config.Parser.CsvKeyAttribute] public int ClassId;
        /// <summary>
        /// Formula.CalcWorldMapProgress reads this to find the entity whose AreaAgentComponent
        /// holds the map's positions.
        /// </summary>
        [Config.Parser.CsvColumnAttribute] public int RootEntityClassId;
        /// <summary>
        /// Starts as an empty list rather than null, so code reading a row without this column can
        /// still iterate it.
        /// </summary>
        [Config.Parser.CsvColumnAttribute] public System.Collections.Generic.List<int> Entitys = new System.Collections.Generic.List<int>();
    }
    
    public class ContainerManager
    {
        public ContainerInfo GetInfo(int classId)
        {
            // Goes through ConfigManager on every call; nothing is cached here.
            return ConfigManager.Instance.GetParser<ContainerInfoParser>().Get(classId);
        }

        public static ContainerManager Instance = new ContainerManager();
    }
}

namespace Common
{
    /// <summary>
    /// EntityManager
    /// 用于管理entity创建
    /// 需要兼容pb config 禁止引入引擎中的一些类
    /// </summary>
    public class EntityManager
    {
        public const string CLASS_ID = "class_id";
        public const string COMPONENTS = "components";

        private EcEntityWrapperCatalogParser _Parser;
        private EcEntityWrapperCatalogParser Parser
        {
            get {
                // Lazy cache: if GetParser returns null, the field stays null and the next access
                // asks again.
                if (_Parser == null)
                {
                    _Parser = ConfigManager.Instance.GetParser<EcEntityWrapperCatalogParser>();
                }
                return _Parser;
            }
        }

        /// <summary>
        /// 容器实例化
        /// </summary>
        /// <param name="containerId"></param>
        /// <returns>实例化出的entity, 字典类型，存储key=entity配置中的ClassId, value 实例化出的EcEntity</returns>
        public System.Collections.Generic.Dictionary<int, EcEntity> InstantiateContainerEntities(int containerId)
        {
            return Parser.InstantiateContainerEntities(containerId);
        }

        /// <summary>
        /// 实体实例化
        /// </summary>
        /// <param name="classId"></param>
        /// <returns>实例化出的EcEntity</returns>
        public EcEntity InstantiateEntity(int classId)
        {
            return Parser.InstantiateEntity(classId);
        }

        /// <summary>
        /// 获取预制
        /// </summary>
        /// <param name="classId"></param>
        /// <returns></returns>
        public EcEntity GetPrefab(int classId)
        {
            // Returns the shared prefab, not a new instance; use InstantiateEntity when a separate
            // entity is needed.
            return Parser.GetPrefab(classId);
        }

        /// <summary>
        /// 获取预制体组件
        /// </summary>
        /// <param name="type"> 组件类型</param>
        public EcComponent GetPrefab(int classId, Type type)
        {
            // Component lookup by runtime Type, for callers that only have a Type object; the
            // generic overload below does the same with a compile-time type.
            return Parser.GetPrefab(classId, type);
        }

        /// <summary>
        /// 获取预制体组件
        /// </summary>
        /// <typeparam name="T">组件类型</typeparam>
        public T GetPrefab<T>(int classId) where T : EcComponent
        {
            return Parser.GetPrefab<T>(classId);
        }

        /// <summary>
        /// Process-wide singleton, created during static initialization, before any config is
        /// loaded.
        /// </summary>
        public static EntityManager Instance = new EntityManager();
    }

}
