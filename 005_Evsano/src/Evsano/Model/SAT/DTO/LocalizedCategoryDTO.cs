/*
 * Holds a category's name, color and visibility, with Visible as text; the copy constructor copies
 * all three from a non-null instance.
 */
namespace Evsano.Model.SAT.DTO
{
    public class LocalizedCategoryDTO
    {
        public string Name { get; set; }
        public string Color { get; set; }
        public string Visible { get; set; }

        public LocalizedCategoryDTO() { }

        public LocalizedCategoryDTO(LocalizedCategoryDTO settings)
        {
            Name = settings.Name;
            Color = settings.Color;
            Visible = settings.Visible;
        }
    }
}
