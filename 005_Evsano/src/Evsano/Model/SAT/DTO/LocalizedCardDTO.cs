/*
 * Holds a card's name, color and image URL; the copy constructor copies all three from another
 * instance, which must not be null.
 */
namespace Evsano.Model.SAT.DTO
{
    public class LocalizedCardDTO
    {
        public string Name { get; set; }
        public string Color { get; set; }
        public string ImageUrl { get; set; }

        public LocalizedCardDTO() { }

        public LocalizedCardDTO(LocalizedCardDTO settings)
        {
            Name = settings.Name;
            Color = settings.Color;
            ImageUrl = settings.ImageUrl;
        }
    }
}
