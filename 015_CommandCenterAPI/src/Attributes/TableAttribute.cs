/*
 * Class attribute holding a schema and table name; one per class, and derived classes inherit it.
 */
using System;

namespace CommandCenter.API.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class TableAttribute : Attribute
    {
        public TableAttribute() { }
        public string Schema { get; set; }
        public string Name { get; set; }
    }
}
