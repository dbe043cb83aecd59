/*
 * Checks that a CollectionBaseCustom of BaseCollectionItem subclasses converts to a DataTable and
 * back, and that a row naming a type that cannot be loaded makes the read fail.
 */
using System;
using System.Data;
using System.Reflection;
using Torrira.Common.Collections;
using Xunit;

namespace Library.Tests
{
    public class CollectionBaseCustomTests
    {
        public class Mapping : BaseCollectionItem
        {
            public string Field;
            public int Position;
            /// <summary>
            /// The item reports its public instance fields, Field and Position, as the data to
            /// copy.
            /// </summary>
            protected override FieldInfo[] GetFields() { return GetType().GetFields(BindingFlags.Instance | BindingFlags.Public); }
        }

        public class Mappings : CollectionBaseCustom
        {
            public void Add(Mapping m) { List.Add(m); }
            public Mapping this[int i] { get { return (Mapping)List[i]; } }
        }

        [Fact]
        public void CollectionSurvivesATripThroughADataTable()
        {
            var source = new Mappings();
            source.Add(new Mapping { Field = "PHONE", Position = 3 });
            source.Add(new Mapping { Field = "NAME", Position = 1 });

            DataTable table = source.ToDataTable("Table");
            var copy = new Mappings();
            // The copy is filled from the table alone, starting empty.
            copy.FromDataTable(table);

            Assert.Equal(2, copy.Count);
            Assert.Equal("NAME", copy[1].Field);
            // Order is kept: the first item added comes back first with its Position 3.
            Assert.Equal(3, copy[0].Position);
        }

        [Fact]
        public void RowNamingAnUnknownTypeFails()
        {
            var table = new Mappings().ToDataTable("Table");
            // The row's two values are this assembly's full name and a type name it does not
            // contain, so loading that type throws TypeLoadException.
            table.Rows.Add(typeof(Mapping).Assembly.FullName, "Library.Tests.Nowhere");
            Assert.Throws<TypeLoadException>(() => new Mappings().FromDataTable(table));
        }
    }
}
