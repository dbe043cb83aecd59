/*
 * Property attribute holding a column name and DbType; one per property, inherited through
 * overriding properties.
 */
using System;
using System.Data;

namespace CommandCenter.API.Attributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class ColumnAttribute : Attribute
    {
        public ColumnAttribute() { }

        public DbType DbType { get; set; }
        public string Name { get; set; }
    }
}
