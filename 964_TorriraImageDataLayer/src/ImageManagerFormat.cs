/*
 * Builds and parses image paths of the form company/category/name.voximg, used in web addresses.
 */
using System;

namespace Torrira.Image.DataLayer
{
    public class ImageManagerFormat
    {
        private const string EXT = "voximg";
        private const char DELIMITER = '/';

        private string companyName = "";
        private string categoryName = "";
        private string imageName = "";

        private ImageManagerFormat() { }
        /// <summary>
        /// Takes the last three '/'-separated segments, so any leading prefix is ignored; fewer
        /// than three throws. The image name is lowercased and every ".voximg" removed, e.g.
        /// "x/c1/logos/A.PNG.voximg" gives c1, logos, a.png; company and category keep their case.
        /// </summary>
        public ImageManagerFormat(string imageQuery)
        {
            string[] parts = imageQuery.Split(ImageManagerFormat.DELIMITER);

            int len = parts.Length;
            if (len >= 3)
            {
                this.companyName = parts[len - 3];
                this.categoryName = parts[len - 2];
                this.imageName = parts[len - 1].ToLower().Replace("." + EXT, "");
            }
            else
            {
                throw new Exception("Invalid image query");
            }
        }
        /// <summary>
        /// Inverse of the constructor, except that no casing is changed.
        /// </summary>
        public static string Format(string _companyName, string _categoryName, string _imageName)
        {
            return _companyName + DELIMITER + _categoryName + DELIMITER + _imageName + "." + EXT;
        }

        public string CompanyName
        {
            get
            {
                return this.companyName;
            }
        }
        public string CategoryName
        {
            get
            {
                return this.categoryName;
            }
        }
        public string ImageName
        {
            get
            {
                return this.imageName;
            }
        }
    }
}
