// Stand-in for PetaPoco's table-mapping attributes (a server-side ORM). Attributes only: the client
// never touches a database; the shared classes just carry them.
using System;

namespace PetaPoco
{
	[AttributeUsage(AttributeTargets.Class)]
	public class TableNameAttribute : Attribute
	{
		public TableNameAttribute(string tableName) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class PrimaryKeyAttribute : Attribute
	{
		public PrimaryKeyAttribute(string primaryKey) { }

		public bool AutoIncrement { get; set; }
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class ColumnAttribute : Attribute
	{
		public ColumnAttribute() { }

		public ColumnAttribute(string name) { }
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class IgnoreAttribute : Attribute
	{
	}
}
