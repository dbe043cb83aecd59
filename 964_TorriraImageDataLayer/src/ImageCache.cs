/*
 * Keeps full-size images in an in-process MemoryCache for five minutes and fetches thumbnails from
 * ImageDataLayer on every request. GetImageFromCache and GetThumbnailFromCache both route into
 * Load, which fills the caller's VxImage through LoadFromDataBase. For full images, Load then
 * stores that same object under a company\category\name key. ImageDataLayer.UpdateImage evicts
 * that key after a write, and NotifyIntWebServer asks a separate web server to drop its own copy.
 * A static dictionary maps lowercased company names to ids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Drawing;
using System.Runtime.Caching;

namespace Torrira.Image.DataLayer
{
    public class ImageCache
    {
        public const string PARAM_CACHE_CLEAR = "ClearCache";
        /// <summary> Maximum age of an image in the cache in minutes </summary>
        const int IMAGE_DELAY_MINUTES = 5;

        /// <summary>
        /// Entries are the VxImage objects passed into Load, keyed by GetImageFullName;
        /// ClearImageCategoryCache replaces this field wholesale.
        /// </summary>
        private MemoryCache vxImageCache = new MemoryCache("MostUsedItemDictionary");

        private static readonly Object LockObject = new Object();
        /// <summary>
        /// Keys are company names lowercased with the invariant culture; values come from the k_id
        /// column. Only FillCompagnyCache adds entries.
        /// </summary>
        private static Dictionary<string, int> compagnyIDCache = new Dictionary<string, int>();
        
        private static ImageCache _instance = null;
        private ImageCache()
        {
        }

        public static Dictionary<string, int> CompagnyIDCache
        {
            get
            {
                lock (LockObject)
                {
                    return ImageCache.compagnyIDCache;
                }
            }
        }
        
        public static ImageCache Instance
        {
            get
            {
                lock (LockObject)
                {
                    if (ImageCache._instance == null)
                    {
                        ImageCache._instance = new ImageCache();
                    }

                    return ImageCache._instance;
                }
            }
        }

        public void ClearImageCache(VxImage _imageInfo)
        {
            this.vxImageCache.Remove(this.GetImageFullName(_imageInfo));
        }
        /// <summary>
        /// Disposes the whole cache and swaps in a new empty one, so every cached full image is
        /// dropped; neither parameter is read.
        /// </summary>
        public void ClearImageCategoryCache(int _companyId, string _categoryName)
        {
            this.vxImageCache.Dispose();
            this.vxImageCache = new MemoryCache("MostUsedItemDictionary");
        }

        /// <summary>
        /// For company 12, category "logos" and image "a.png" the key is 12\logos\a.png; Category
        /// must be set.
        /// </summary>
        private string GetImageFullName(VxImage _imageInfo)
        {
            return _imageInfo.Category.CompanyId + "\\" + _imageInfo.Category.Name + "\\" + _imageInfo.Name;
        }

        public System.Drawing.Image GetImageFromCache(VxImage _imageInfo)
        {
            return this.Load(_imageInfo, false);
        }
        public System.Drawing.Image GetThumbnailFromCache(VxImage _imageInfo)
        {
            return this.Load(_imageInfo, true);
        }
        private System.Drawing.Image Load(VxImage _imageInfo, bool _thumbnail)
        {
            if (_thumbnail)
            {
                // grab the thumbnail each time as they are small and we dont utilize a cache for it
                this.LoadFromDataBase(_imageInfo, _thumbnail);
                return _imageInfo.Thumbnail;
            }
            else
            {
                // check if the image exists in cache first, else get it and time it out
                string fullImageName = GetImageFullName(_imageInfo);
                // A hit returns the Image of the VxImage stored on the earlier miss, not the
                // object passed in this time.
                if (this.vxImageCache.Contains(fullImageName))
                {
                    return (this.vxImageCache.Get(fullImageName) as VxImage).Image;
                }
                else
                {
                    this.LoadFromDataBase(_imageInfo, _thumbnail);
                    // Absolute expiry five minutes after insertion; reads do not extend it.
                    this.vxImageCache.Add(fullImageName, _imageInfo, new DateTimeOffset(DateTime.Now.AddMinutes(IMAGE_DELAY_MINUTES)));
                    return _imageInfo.Image;
                }
            }
        }
        /// <summary>
        /// Only the requested picture is copied onto the caller's object. An image missing from the
        /// database surfaces as the exception thrown by ImageDataLayer.
        /// </summary>
        private void LoadFromDataBase(VxImage _imageInfo, bool _thumbnail)
        {
            VxImage requestedImage = null;
            if (_thumbnail)
            {
                requestedImage = ImageDataLayer.Instance.GetImageWithThumbnailByName(_imageInfo.Category, _imageInfo.Name);
                _imageInfo.Thumbnail = requestedImage.Thumbnail;
            }
            else
            {
                requestedImage = ImageDataLayer.Instance.GetImageByName(_imageInfo.Category, _imageInfo.Name);
                _imageInfo.Image = requestedImage.Image;
            }
        }

        /// <summary>
        /// Adds to the existing map and never clears it; when two rows share a name after
        /// lowercasing, the first id read is kept.
        /// </summary>
        public static void FillCompagnyCache()
        {
            DataTable comps = ImageDataLayer.Instance.GetCompagnies();
            foreach (DataRow row in comps.Rows)
            {
                string compagnyName = (string)row["Name"];
                compagnyName = compagnyName.ToLowerInvariant();
                if (compagnyIDCache.ContainsKey(compagnyName) == false)
                {
                    compagnyIDCache.Add(compagnyName, (int)row["k_id"]);
                }
            }

            comps.Dispose();
        }
        /// <summary>
        /// Requests base/company/category/name.voximg?ClearCache=id, e.g.
        /// base/c1/logos/a.png.voximg?ClearCache=7, and returns true once a response arrives. Any
        /// exception, including one for a non-success HTTP status, yields false.
        /// </summary>
        public bool NotifyIntWebServer(string _companyName, VxImage _imageInfo, string _intWebURL)
        {
            string imageFullName = ImageManagerFormat.Format(_companyName, _imageInfo.Category.Name, _imageInfo.Name);
            try
            {
                // notify the web server to clear its cache for this image
                HttpWebRequest wrGETURL;
                wrGETURL = (HttpWebRequest)WebRequest.Create(string.Format("{0}/{1}?{2}={3}", _intWebURL, imageFullName, PARAM_CACHE_CLEAR, _imageInfo.Id));
                wrGETURL.GetResponse();

                return true;
            }
            catch { }
            return false;
        }
    }
}
