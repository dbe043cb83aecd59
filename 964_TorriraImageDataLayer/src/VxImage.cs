/*
 * Carries one stored image: its id, category and name, plus a thumbnail and full picture that stay
 * null unless the loading method filled them. It also maps a file name's extension to the encoding
 * format used when saving.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Torrira.Image.DataLayer
{
	public class VxImage
	{		
		// vars
		private int id;
		/// <summary>
		/// May be null, as for images returned by ImageDataLayer.CreateImage; ImageCache builds its
		/// keys from this.
		/// </summary>
		private VxImageCategory category;
		private string name;
        private System.Drawing.Image thumbnail;
        private System.Drawing.Image image;


		// constructor
		public VxImage(int _id, VxImageCategory _category, string _name, System.Drawing.Image _thumbnail, System.Drawing.Image _image)
		{
			this.id = _id;
			this.category = _category;
			this.name = _name;
            this.thumbnail = _thumbnail;
            this.image = _image;
		}
		

        // properties
        public int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public VxImageCategory Category
        {
            get
            {
                return this.category;
            }
            set
            {
                this.category = value;
            }
        }
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public System.Drawing.Image Thumbnail
        {
            get
            {
                return this.thumbnail;
            }
            set
            {
                this.thumbnail = value;
            }
        }
        public System.Drawing.Image Image
        {
            get
            {
                return this.image;
            }
            set
            {
                this.image = value;
            }
        }

		/// <summary>
		/// Same as GetImageFormatFromFileName on this image's Name, which must not be null.
		/// </summary>
		public ImageFormat GetFormat()
		{
            return VxImage.GetImageFormatFromFileName(this.name);
		}

        /// <summary>
        /// Uses the text after the last '.', compared case-insensitively; a name with no dot is
        /// matched as a whole. Anything unrecognised, e.g. "readme" or "a.ico", falls back to Png,
        /// while "photo.JPEG" and "photo.jpg" both give Jpeg.
        /// </summary>
        public static ImageFormat GetImageFormatFromFileName(string _fileName)
        {
            int extLoc = _fileName.LastIndexOf('.') + 1;
            string ext = _fileName.Substring(extLoc, _fileName.Length - extLoc);

            switch (ext.ToUpper())
            {
                case "PNG":
                    return ImageFormat.Png;
                case "BMP":
                    return ImageFormat.Bmp;
                case "EMF":
                    return ImageFormat.Emf;
                case "EXIF":
                    return ImageFormat.Exif;
                case "GIF":
                    return ImageFormat.Gif;
                // Only the literal extension "icon" selects Icon.
                case "ICON":
                    return ImageFormat.Icon;
                case "JPG":
                case "JPEG":
                    return ImageFormat.Jpeg;
                case "TIFF":
                    return ImageFormat.Tiff;
                case "WMF":
                    return ImageFormat.Wmf;
                default:
                    return ImageFormat.Png;
            }
        }
    }
}
