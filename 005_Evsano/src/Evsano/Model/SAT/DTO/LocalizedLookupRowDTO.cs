/*
 * Holds one lookup row's name, column name, text, visibility, searchability and width;
 * JsonLookupRowConverter fills it through the setters.
 */
namespace Evsano.Model.SAT.DTO
{
    public class LocalizedLookupRowDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string ColumnName { get; set; }
        public string Text { get; set; }
        public bool Visible { get; set; }
        public bool Searchable { get; set; }
        public string Width { get; set; }

        public LocalizedLookupRowDTO() { }

        /// <summary>
        /// Sets every field except Id, which stays 0; Width is kept as text.
        /// </summary>
        public LocalizedLookupRowDTO(string name, string columnName, string text, bool visible, bool searchable, string width)
        {
            Name = name;
            ColumnName = columnName;
            Text = text;
            Visible = visible;
            Searchable = searchable;
            Width = width;
        }
    }
}
