// Stand-in for SQLite4Unity3d's PrimaryKey attribute: marks the property that keys a table's rows.
using System;

namespace SQLite4Unity3d
{
	[AttributeUsage(AttributeTargets.Property)]
	public class PrimaryKeyAttribute : Attribute
	{
	}
}
