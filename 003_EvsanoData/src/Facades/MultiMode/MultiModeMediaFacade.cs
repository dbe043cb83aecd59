/*
 * Wraps the command center's image-category, image and scheme endpoints. Each method builds a
 * relative route, passes it with the inherited Token to CommandCenterProxy, and then either
 * deserializes the returned JSON with Json.NET or reads the Id from the typed POST result. Read
 * methods turn a null or empty response into an empty sequence or null rather than deserializing
 * it. No state is kept beyond what the base MultiModeFacade supplies, so the methods can be called
 * in any order.
 */
using System.Collections.Generic;
using System.Linq;
using Evsano.API;
using Evsano.API.Library;
using Evsano.API.MultiMode;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Multimedia;
using Newtonsoft.Json;

namespace Evsano.Data.Facades.MultiMode
{
    public class MultiModeMediaFacade : MultiModeFacade, IMultiModeMediaFacade
    {
        public MultiModeMediaFacade(MultiModeContext context) : base(context)
        {
        }

        /// <summary>
        /// The flag is formatted by string interpolation, so the query carries "True" or "False",
        /// for example images/categories?includeBaseCategory=False.
        /// </summary>
        public IEnumerable<CategoryDTO> GetImageCategories(bool includeBaseCategory = false)
        {
            var queryResult = CommandCenterProxy.ExecuteGetRequest($"images/categories?includeBaseCategory={includeBaseCategory}", Token);
            if (string.IsNullOrEmpty(queryResult))
            {
                return Enumerable.Empty<CategoryDTO>();
            }
            return JsonConvert.DeserializeObject<IEnumerable<CategoryDTO>>(queryResult);
        }

        /// <summary>
        /// Only the name is set on the DTO; the returned value is the Id read from the typed result
        /// of the POST.
        /// </summary>
        public int AddImageCategory(string name)
        {
            var category = new CategoryDTO
            {
                Name = name,
            };
            var queryResult = CommandCenterProxy.ExecutePostRequest("images/categories/", Token, category);
            return queryResult.Id;
        }

        public void DeleteImageCategory(int id)
        {
            CommandCenterProxy.ExecuteDeleteRequest($"images/categories/{id}", Token);
        }

        /// <summary>
        /// Interpolation turns a null search into an empty value, and pageSize is sent as given,
        /// including its default 0; categoryId 3 and pageNumber 2 with the defaults give
        /// images/?categoryId=3&amp;pageNumber=2&amp;pageSize=0&amp;search=.
        /// </summary>
        public IEnumerable<MultimediaFileDTO> GetImages(int categoryId, int pageNumber, int pageSize = 0, string search = null)
        {
            var queryResult = CommandCenterProxy.ExecuteGetRequest($"images/?categoryId={categoryId}&pageNumber={pageNumber}&pageSize={pageSize}&search={search}", Token);
            if (string.IsNullOrEmpty(queryResult))
            {
                return Enumerable.Empty<MultimediaFileDTO>();
            }
            return JsonConvert.DeserializeObject<IEnumerable<MultimediaFileDTO>>(queryResult);
        }

        /// <summary>
        /// The raw file bytes travel in the DTO's Content, and the new image's Id is read from the
        /// POST result.
        /// </summary>
        public int AddImage(int userId, string name, int categoryId, byte[] fileContent)
        {
            var image = new MultimediaFileDTO
            {
                CategoryId = categoryId,
                Name = name,
                Content = fileContent
            };
            var queryResult = CommandCenterProxy.ExecutePostRequest("images/", Token, image);
            return queryResult.Id;
        }

        /// <summary>
        /// The id is placed both in the route and in the body, so both must name the same image.
        /// </summary>
        public void UpdateImage(int userId, int id, string name, int categoryId, byte[] fileContent)
        {
            var image = new MultimediaFileDTO
            {
                Id = id,
                CategoryId = categoryId,
                Name = name,
                Content = fileContent
            };
            CommandCenterProxy.ExecutePutRequest($"images/{id}", Token, image);
        }

        public void DeleteImage(int id)
        {
            CommandCenterProxy.ExecuteDeleteRequest($"images/{id}", Token);
        }

        public IEnumerable<SchemeDTO> GetSchemes()
        {
            var queryResult = CommandCenterProxy.ExecuteGetRequest($"schemes", Token);
            if (string.IsNullOrEmpty(queryResult))
            {
                return Enumerable.Empty<SchemeDTO>();
            }
            return JsonConvert.DeserializeObject<IEnumerable<SchemeDTO>>(queryResult);
        }

        /// <summary>
        /// An empty response yields null, not an empty DTO, so callers must check for null, unlike
        /// with GetSchemes.
        /// </summary>
        public SchemeDTO GetScheme(int schemeId)
        {
            var queryResult = CommandCenterProxy.ExecuteGetRequest($"schemes/{schemeId}", Token);
            if (string.IsNullOrEmpty(queryResult))
            {
                return null;
            }
            return JsonConvert.DeserializeObject<SchemeDTO>(queryResult);
        }

        /// <summary>
        /// The two-type PUT overload returns the scheme sent back in the response; the route is
        /// built from scheme.Id, so scheme must not be null.
        /// </summary>
        public SchemeDTO UpdateScheme(SchemeDTO scheme)
        {
            return CommandCenterProxy.ExecutePutRequest<SchemeDTO, SchemeDTO>($"schemes/{scheme.Id}", Token, scheme);
        }

        public void DeleteScheme(int schemeId)
        {
            CommandCenterProxy.ExecuteDeleteRequest($"schemes/{schemeId}", Token);
        }
    }
}
