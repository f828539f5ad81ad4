/*
 * Account record that is both a MessagePack payload and a PetaPoco row in the AccountData table,
 * with RowId as its auto-increment primary key.
 */
using MessagePack;
using PetaPoco;

namespace Common
{
    [MessagePackObject(false)]
    [TableName("AccountData"), PrimaryKey("RowId", AutoIncrement = true)]
    public class AccountData : MySerializable, IAutoIncrementKeyPoco
    {
        [Key(0), Column("RowId")]
        public ulong RowId { get; set; }

        /// <summary>
        /// Reads and writes RowId; IgnoreMember and Ignore keep it out of both the packed form and
        /// the table columns.
        /// </summary>
        [IgnoreMember, Ignore]
        public ulong UniqueId { get { return RowId; } set { RowId = value; } }

        [Key(1), Column("PlayerId")]
        public long PlayerId { get; set; } = -1;

        [Key(2), Column("AccountType")]
        public string AccountType { get; set; }

        [Key(3), Column("Account")]
        public string Account { get; set; }

        [Key(4), Column("IsBan")]
        public bool IsBan { get; set; }

        [Key(5), Column("UnbanTime")]
        public long UnbanTime { get; set; }

        [Key(6), Column("BanReason")]
        public string BanReason { get; set; } = "";

        public override ushort GetOpCode() => 12718;
    }
}
