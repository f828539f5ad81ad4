/*
 * Row shapes for storing containers through PetaPoco and MessagePack. A container row holds its id
 * and class. Each component row ties serialized Content to its container, entity id and entity
 * class, and SerializeType records how Content was encoded. ComponentList gathers a container's
 * rows in memory and is not packed by MessagePack.
 */
using MessagePack;
using PetaPoco;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 只需要存了component就行，entity也一起了
    /// 这样反序列化的时候，可以简化对象池的创建
    /// </summary>

    [MessagePackObject]
    [TableName("Component")]
    public class ComponentDbWrapper : MySerializable, IPoco
    {
        [Key(0)]
        [Column("ContainerId")]
        public long ContainerId { get; set; }

        [Key(1)]
        [Column("EntityId")]
        public int EntityId { get; set; }

        [Key(2)]
        [Column("EntityClassId")]
        public int EntityClassId { get; set; }
        [Key(3)]
        [Column("SerializeType")]
        public SerializeType SerializeType { get; set; }
        [Key(4)]
        [Column("Content")]
        public string Content { get; set; }

        public override ushort GetOpCode()
        {
            return 3569;
        }

    }

    [MessagePackObject]
    [TableName("Container")]
    [PrimaryKey("Id", AutoIncrement = false)]

    public class ContainerDbWraper : MySerializable, IPoco
    {
        [Key(0)]
        [Column("Id")]
        public long Id { get; set; }
        [Key(1)]
        [Column("ClassId")]
        public int ClassId { get; set; }

        [IgnoreMember]
        public List<ComponentDbWrapper> ComponentList = new List<ComponentDbWrapper>();

        public override ushort GetOpCode()
        {
            return 29738;
        }
    }
}
