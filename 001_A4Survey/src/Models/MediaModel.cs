/*
 * View models for the media library screens: a selector model that picks a default category and a
 * page title from the media type, an upload/edit model that sorts a file's URL into external or
 * local and sets matching display toggles, and a small category model. MediaUploadModel can be
 * filled from an existing file record, created blank, or pre-seeded with category, media type and
 * location. Name, CategoryName and MediaTypeName are validated as required, with localized
 * messages.
 */
using Evsano.API.Library;
using Evsano.API.Multimedia;
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using Resources;

namespace A4Survey.Models
{
    /// <summary>
    /// Holds the settings a media picker view needs; the constructor fills every value, though each
    /// property also has a public setter.
    /// </summary>
    public class MediaSelectorModel
    {
        /// <summary>
        /// MediaSelectorModel constructor
        /// </summary>
        /// <param name="categories">CategoryDTO object</param>
        /// <param name="mediaType">MediaType - Images/Videos</param>
        /// <param name="externalSource">Indicates if source is external</param>
        /// <param name="path">File upload path</param>
        /// <param name="selectedItemId">Selected item Id.</param>
        /// <param name="maxRequestLength">Maximum request length.</param>
        public MediaSelectorModel(IEnumerable<CategoryDTO> categories, MediaType mediaType, bool externalSource, string path, int selectedItemId, int maxRequestLength = 0)
        {
            Categories = categories;
            MediaType = mediaType;
            IsExternalSource = externalSource;
            Path = path;
            SelectedItemId = selectedItemId;
            // The default category is the first one whose Name equals "Default" exactly
            // (case-sensitive); if none matches, the next line falls back to the first non-base
            // category, and DefaultCategory stays null when neither exists or the list is empty.
            DefaultCategory = categories.Cast<CategoryDTO>().AsQueryable<CategoryDTO>().Where(x => x.Name == "Default").FirstOrDefault();
            DefaultCategory = DefaultCategory ?? categories.Cast<CategoryDTO>().AsQueryable<CategoryDTO>().FirstOrDefault(x => x.IsBaseCategory == false);
            // Always set to Image, whatever mediaType was passed in.
            DefaultMediaType = MediaType.Image;
            // Stays 0 when the caller omits the optional argument.
            MaxRequestLength = maxRequestLength;
        }
        /// <summary>
        /// Gets or sets the categories collection.
        /// </summary> 
        public IEnumerable Categories { get; set; }

        /// <summary>
        /// Gets or sets the type of the media.
        /// </summary> 
        public MediaType MediaType { get; set; }

        /// <summary>
        /// Gets or sets the is external source.
        /// </summary> 
        public bool IsExternalSource { get; set; }

        /// <summary>
        /// Gets or sets the path.
        /// </summary> 
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets the selected item id.
        /// </summary> 
        public int SelectedItemId { get; set; }

        /// <summary>
        /// Gets or sets the  default category
        /// </summary> 
        public CategoryDTO DefaultCategory { get; set; }

        /// <summary>
        /// Gets or sets the  type of the default media.
        /// </summary>         
        public MediaType DefaultMediaType { get; set; }

        public int MaxRequestLength { get; set; }

        public string Title
        {
            get
            {
                // The title comes from the Titles resources: Image and Video get their own
                // selector titles, and any other MediaType value falls through to the gallery
                // title.
                if (this.MediaType == MediaType.Image)
                {
                    return Titles.ImageSelector;
                }
                else if (this.MediaType == MediaType.Video)
                {
                    return Titles.VideoSelector;
                }
                else
                {
                    return Titles.MultimediaGallery;
                }
            }
        }
    }

    /// <summary>
    /// Backs the form for uploading or editing one media file; the Display properties hold CSS
    /// display values ("block" or "none") so that only one of the external-URL and local-location
    /// inputs is visible.
    /// </summary>
    public class MediaUploadModel
    {
        public MediaUploadModel(MultimediaFileDTO file, string path)
        {
            FileId = file.Id;
            Name = file.Name;
            Description = file.Description;
            CategoryId = file.CategoryId;
            CategoryName = file.Category;
            MediaTypeId = file.MediaTypeId;
            MediaTypeName = file.MediaType;
            OverwriteExistingFile = false;
            AddNew = false;

            if (file.Url != null && (file.Url.ToLower().StartsWith("http://") || file.Url.ToLower().StartsWith("https://")))
            {
                ExternalUrl = file.Url;
                Url = string.Empty;
                ExternalUrlDisplay = "block";
                LocationDisplay = "none";
                Location = "External";
                fileFullLocation = "";
            }
            else
            {
                ExternalUrl = string.Empty;
                Url = file.Url;
                ExternalUrlDisplay = "none";
                LocationDisplay = "block";
                Location = "Local";
                // Plain string concatenation with no separator added: path "/media/" and Url
                // "a.png" give "/media/a.png"; a null Url leaves just the path.
                fileFullLocation = path + file.Url;
            }
        }

        /// <summary>
        /// Blank model for a new upload; Url is not assigned and stays null, and the empty Name and
        /// name fields fail the Required checks until they are filled.
        /// </summary>
        public MediaUploadModel()
        {
            Name = string.Empty;
            Description = string.Empty;
            CategoryId = 0;
            CategoryName = string.Empty;
            MediaTypeId = 0;
            MediaTypeName = string.Empty;
            Location = "Local";
            ExternalUrl = string.Empty;
            FileId = 0;
            ExternalUrlDisplay = "none";
            LocationDisplay = "block";
            fileFullLocation = "";
            OverwriteExistingFile = false;
            AddNew = false;
        }

        /// <summary>
        /// Seeds a new upload with a chosen category, media type and location; the display toggles
        /// are set to the local state regardless of the location or externalSource values passed.
        /// </summary>
        public MediaUploadModel(int categoryId, string categoryName, int mediaTypeId, string mediaTypeName, string location, string externalUrl, bool externalSource, int fileId = 0)
        {
            Name = string.Empty;
            Description = string.Empty;
            CategoryId = categoryId;
            CategoryName = categoryName;
            MediaTypeId = mediaTypeId;
            MediaTypeName = mediaTypeName;
            Location = location;
            ExternalUrl = externalUrl;
            IsExternalSource = externalSource;
            FileId = fileId;
            ExternalUrlDisplay = "none";
            LocationDisplay = "block";
            fileFullLocation = "";
            OverwriteExistingFile = false;
            AddNew = false;
        }

        public int FileId { get; set; }

        /// <summary>
        /// Required rejects null and, by default, empty strings; the message comes from the
        /// ErrorMessages resource key RequiredField.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public string Name { get; set; }

        public string Description { get; set; }

        public int CategoryId { get; set; }

        [Required(ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public string CategoryName { get; set; }

        public int MediaTypeId { get; set; }

        [Required(ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public string MediaTypeName { get; set; }

        public string Location { get; set; }

        public string ExternalUrl { get; set; }

        public string Url { get; set; }

        public string ExternalUrlDisplay { get; set; }

        public string LocationDisplay { get; set; }

        /// <summary>
        /// Full local location shown by the view; empty for external files and for new models.
        /// </summary>
        public string fileFullLocation { get; set; }

        /// <summary>
        /// Uploaded file content bound from the posted form; null when no file was sent.
        /// </summary>
        public HttpPostedFileBase MediaFile { get; set; }

        public bool OverwriteExistingFile { get; set; }

        public bool AddNew { get; set; }

        public bool IsExternalSource { get; set; }
    }

    /// <summary>
    /// Minimal model for creating or renaming a media category; only Name is validated.
    /// </summary>
    public class MediaCategoryModel
    {
        public MediaCategoryModel() { }

        public int Id { get; set; }

        [Required(ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public string Name { get; set; }
    }
}
