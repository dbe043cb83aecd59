using Evsano.API.DTO;
using Evsano.API.Enums.Client;
using Evsano.API.Library;
using Evsano.API.Multimedia;
using Evsano.API.MultiMode;
using Evsano.API.MultiMode.DTO;
using System.Collections.Generic;

namespace Evsano.Data.Facades.MultiMode
{
    /// <summary>
    /// Multimode media facade
    /// </summary>
    public interface IMultiModeMediaFacade
    {
        /// <summary>
        /// Uploads an image
        /// </summary>
        /// <param name="name"></param>
        /// <param name="categoryId"></param>
        /// <param name="fileContent"></param>
        int AddImage(int userId, string name, int categoryId, byte[] fileContent);

        /// <summary>
        /// Adds an image category
        /// </summary>
        /// <param name="name"></param>
        int AddImageCategory(string name);

        /// <summary>
        /// Deletes an image
        /// </summary>
        /// <param name="id"></param>
        void DeleteImage(int id);

        /// <summary>
        /// Deletes an image category
        /// </summary>
        /// <param name="id"></param>
        void DeleteImageCategory(int id);

        /// <summary>
        /// Deletes scheme
        /// </summary>
        /// <param name="schemeId"></param>
        /// <returns></returns>
        void DeleteScheme(int schemeId);

        /// <summary>
        /// Gets the list of image categories
        /// </summary>
        /// <returns></returns>
        IEnumerable<CategoryDTO> GetImageCategories(bool includeBaseCategory = false);

        /// <summary>
        /// Gets the list of images belonging to a category
        /// </summary>
        /// <param name="categoryId"></param>
        /// <param name="pageNumber"></param>
        /// <param name="pageSize"></param>
        /// <param name="search"></param>
        /// <returns></returns>
        IEnumerable<MultimediaFileDTO> GetImages(int categoryId, int pageNumber, int pageSize = 0, string search = null);

        /// <summary>
        /// Gets specific scheme 
        /// </summary>
        /// <param name="schemeId"></param>
        /// <returns></returns>
        SchemeDTO GetScheme(int schemeId);

        /// <summary>
        /// Gets list schemes 
        /// </summary>
        /// <returns></returns>
        IEnumerable<SchemeDTO> GetSchemes();

        /// <summary>
        /// Updates an image
        /// </summary>
        /// <param name="name"></param>
        /// <param name="categoryId"></param>
        /// <param name="fileContent"></param>
        void UpdateImage(int userId, int id, string name, int categoryId, byte[] fileContent);

        /// <summary>
        /// Updates scheme
        /// </summary>
        /// <param name="scheme"></param>
        /// <returns></returns>
        SchemeDTO UpdateScheme(SchemeDTO scheme);
    }
}
