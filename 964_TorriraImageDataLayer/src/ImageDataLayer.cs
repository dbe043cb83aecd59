/*
 * Wraps the image database behind one lazily created instance. Database methods open a fresh
 * client on the system database, run a stored procedure or SQL text, and read results by column
 * name or position. Categories are created, renamed, listed and deleted. Images are stored with an
 * 80-pixel thumbnail, encoded in the format implied by their file name, and read back as
 * System.Drawing images. UpdateImage evicts ImageCache's copy after a write, and the paged list
 * builds ImageManagerFormat paths for display.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using Torrira.Common.DataAccessLayer;
using Torrira.Data;


namespace Torrira.Image.DataLayer
{
	public class ImageDataLayer : BaseBusinessClass
	{
        private static ImageDataLayer m_imageDataLayer;
        /// <summary>
        /// Created on first access, without a lock.
        /// </summary>
        public static ImageDataLayer Instance 
        {
            get 
			{
                if (m_imageDataLayer == null)
                    m_imageDataLayer = new ImageDataLayer();
                return m_imageDataLayer;
            }
        }

       private ImageDataLayer()
        {}

		/// <summary>
		/// Every database call in this class goes through this factory, so changing the target
		/// database needs only this method.
		/// </summary>
		private VxDbClient CreateImageDbClient()
		{
            return BaseBusinessClass.CreateSystemDbClient();
		}

		#region Image Categories

        public VxImageCategory CreateCategory(int _companyId, string _name)
        {
            return this.CreateCategory(_companyId, _name, false);
        }
        public VxImageCategory CreateSystemCategory(int _companyId, string _name)
        {
            return this.CreateCategory(_companyId, _name, true);
        }

        /// <summary>
        /// The procedure's first cell is the new id; the returned category is built from the
        /// arguments rather than read back.
        /// </summary>
        private VxImageCategory CreateCategory(int companyId, string _name, bool _isSystem)
		{
			VxDbClient client = this.CreateImageDbClient();
			VxDbParameter[] myParams = new VxDbParameter[3];

			myParams[0] = new VxDbParameter(VxDbType.Sql, "@companyId", companyId);
            myParams[1] = new VxDbParameter(VxDbType.Sql, "@name", _name);
            myParams[2] = new VxDbParameter(VxDbType.Sql, "@system", _isSystem);

			DataSet ds = client.ExecuteStoredProc("sp_VxImg_CreateCategory", myParams);

			int newID = Convert.ToInt32(ds.Tables[0].Rows[0][0]);

			ds.Dispose();
			client.Dispose();

            return new VxImageCategory(newID, companyId, _name, _isSystem);
		}

        /// <summary>
        /// Only id and name reach the database; companyId and isSystem are copied into the returned
        /// object unchanged and are not checked against stored values.
        /// </summary>
        public VxImageCategory UpdateCategory(int id, int companyId, string name, bool isSystem)
		{
			VxDbClient client = this.CreateImageDbClient();
			VxDbParameter[] myParams = new VxDbParameter[2];

			myParams[0] = new VxDbParameter(VxDbType.Sql, "@id", id);
			myParams[1] = new VxDbParameter(VxDbType.Sql, "@name", name);

			client.ExecuteStoredProc("sp_VxImg_UpdateCategory", myParams);

            return new VxImageCategory(id, companyId, name, isSystem);
		}

        /// <summary>
        /// Each row needs Id, CompanyId, Name and System columns; the direct casts expect int and
        /// bool values, not DBNull.
        /// </summary>
        public List<VxImageCategory> GetCategories(int _companyId)
		{
            List<VxImageCategory> retVal = new List<VxImageCategory>();

			VxDbClient client = this.CreateImageDbClient();
			VxDbParameter[] myParams = new VxDbParameter[1];

			myParams[0] = new VxDbParameter(VxDbType.Sql, "@companyId", _companyId);

			DataSet ds = client.ExecuteStoredProc("sp_VxImg_GetCategoriesByCompany", myParams);

			foreach (DataRow dr in ds.Tables[0].Rows)
			{
				retVal.Add(new VxImageCategory((int)dr["Id"], (int)dr["CompanyId"], dr["Name"].ToString(), (bool)dr["System"]));
			}
			ds.Dispose();
			client.Dispose();

			return retVal;
		}

        /// <summary>
        /// Returns an empty string when the id matches no row, e.g. for category 0.
        /// </summary>
        public string GetCategoryName(int _categoryId)
        {
            VxDbClient client = this.CreateImageDbClient();
            string retVal = string.Empty;

            VxDbParameter[] myParams = new VxDbParameter[1];

            myParams[0] = new VxDbParameter(VxDbType.Sql, "@categoryId", _categoryId);

            DataSet ds = client.ExecuteStoredProc("sp_VxImg_GetCategoryName", myParams);

            if (ds.Tables[0].Rows.Count > 0)
            {
                retVal = ds.Tables[0].Rows[0][0].ToString();
            }
            ds.Dispose();
            client.Dispose();

            return retVal;
        }

        public int GetImagesCount()
        {
            VxDbClient client = this.CreateImageDbClient();
            
            VxDbParameter[] myParams = new VxDbParameter[0];

            DataSet ds = client.ExecuteStoredProc("sp_VxImg_GetImagesCount", myParams);
            int retVal = (int)ds.Tables[0].Rows[0][0];
            ds.Dispose();
            client.Dispose();

            return (int)ds.Tables[0].Rows[0][0];
        }
		#endregion
		
		#region Image

		/// <summary>
		/// True when the lookup returns any row for this name in this category; the row's contents
		/// are not read.
		/// </summary>
		public bool CheckIfImageNameExist(int _categoryId, string _name)
		{
			VxDbClient client = this.CreateImageDbClient();
			VxDbParameter[] myParams = new VxDbParameter[2];
			
			myParams[0] = new VxDbParameter(VxDbType.Sql, "@imageName", _name);
			myParams[1] = new VxDbParameter(VxDbType.Sql, "@categoryId", _categoryId);

			DataSet ds = client.ExecuteStoredProc("sp_VxImg_GetImageIdByName", myParams);

			client.Dispose();
			
			return ds.Tables[0].Rows.Count != 0;
		}

        /// <summary>
        /// Both thumbnail and full image are encoded with the format chosen from the name's
        /// extension, so a name ending in .gif stores two GIF blobs and an unknown extension stores
        /// PNG. The returned VxImage has a null Category; only the id comes from the database.
        /// </summary>
        public VxImage CreateImage(int _categoryId, string _name, System.Drawing.Image _image)
		{
			VxDbClient client = this.CreateImageDbClient();

			System.Drawing.Image thumb = this.CreateThumbnail(_image, 80);

			VxDbParameter[] myParams = new VxDbParameter[4];
			myParams[0] = new VxDbParameter(VxDbType.Sql, "@categoryId", _categoryId);
			myParams[1] = new VxDbParameter(VxDbType.Sql, "@name", _name);
            myParams[2] = new VxDbParameter(VxDbType.Sql, "@thumbnail", ConvertImageToByteArray(thumb, VxImage.GetImageFormatFromFileName(_name)));
            myParams[3] = new VxDbParameter(VxDbType.Sql, "@image", ConvertImageToByteArray(_image, VxImage.GetImageFormatFromFileName(_name)));

		    DataSet ds = client.ExecuteStoredProc("sp_VxImg_CreateImage", myParams);
            
            int newID = Convert.ToInt32(ds.Tables[0].Rows[0][0]);
            
            ds.Dispose();
		    client.Dispose();

            return new VxImage(newID, null, _name, thumb, _image);
		}
		
		/// <summary>
		/// The procedure returns id, category name and company id in the first row's first three
		/// columns. Those values form the key ImageCache uses, so the entry is evicted only after
		/// they are read. System is set to false in the returned category whatever the stored flag
		/// is.
		/// </summary>
		public VxImage UpdateImage(int _categoryId, string _name, System.Drawing.Image _image)
		{
			VxDbClient client = this.CreateImageDbClient();
					
			System.Drawing.Image thumb = this.CreateThumbnail(_image, 80);
			
			VxDbParameter[] myParams = new VxDbParameter[4];
			myParams[0] = new VxDbParameter(VxDbType.Sql, "@categoryId", _categoryId);
			myParams[1] = new VxDbParameter(VxDbType.Sql, "@name", _name);
            myParams[2] = new VxDbParameter(VxDbType.Sql, "@thumbnail", ConvertImageToByteArray(thumb, VxImage.GetImageFormatFromFileName(_name)));
            myParams[3] = new VxDbParameter(VxDbType.Sql, "@image", ConvertImageToByteArray(_image, VxImage.GetImageFormatFromFileName(_name)));

			DataSet ds = client.ExecuteStoredProc("sp_VxImg_UpdateImage", myParams);

            int id = Convert.ToInt32(ds.Tables[0].Rows[0][0]);
            string categoryName = ds.Tables[0].Rows[0][1].ToString();
            int companyId = Convert.ToInt32(ds.Tables[0].Rows[0][2]);

            VxImage retVal = new VxImage(id, new VxImageCategory(_categoryId, companyId, categoryName, false), _name, thumb, _image);
            
            ImageCache.Instance.ClearImageCache(retVal);

	        ds.Dispose();
			client.Dispose();

            return retVal;
		}
		/// <summary>
		/// Scales so the longer side becomes _maxSize, keeping the aspect ratio; images already
		/// within the limit keep their size. iW holds the height and iH the width. For a 400×200
		/// image and 80: iW = 200, iH = 400, iMax = 400, giving 40 high and 80 wide. A 1000×5 image
		/// would give 0.4 high, raised to 1.
		/// </summary>
		private System.Drawing.Image CreateThumbnail(System.Drawing.Image _image, int _maxSize)
		{
			double iW = _image.Height;
			double iH = _image.Width;

			if (iW > _maxSize || iH > _maxSize)
			{
				double iMax = (iW>iH)? iW:iH;
				iW = (iW* _maxSize)/iMax;
				iH = (iH* _maxSize)/iMax;
				if (iW < 1) iW = 1;
				if (iH < 1) iH = 1;
			}

            // GetThumbnailImage takes width then height, hence iH before iW.
            System.Drawing.Image retVal = _image.GetThumbnailImage((int)iH, (int)iW, null, IntPtr.Zero);
			
            return retVal;
		}
		
		/// <summary>
		/// Calls the generic paging procedure on VxImg_Image, newest id first, with a record count.
		/// A category id of 0 selects every category except -1; otherwise only that category. A
		/// non-null search adds a case-insensitive substring match on Name, with single quotes
		/// doubled so they stay inside the SQL literal.
		/// </summary>
		public DataSet GetImagesForDisplayList(string _companyName, int _categoryId, int _pageIndex, int pageSize = 15, string search = null)
		{
			VxDbClient client = this.CreateImageDbClient();

			string additionalFilter = string.Empty;

			if (search != null)
			{
				additionalFilter = string.Format(" and lower([Name]) like '%{0}%'", search.ToLower().Replace("'", "''"));
			}
			VxDbParameter[] myParams = new VxDbParameter[9];
			myParams[0] = new VxDbParameter(VxDbType.Sql, "@strFields", "[Name], [Id], [CategoryId], [Name] as DisplayName");
			myParams[1] = new VxDbParameter(VxDbType.Sql, "@strPK", "[Id]");
			myParams[2] = new VxDbParameter(VxDbType.Sql, "@strTables", "[VxImg_Image]");
			myParams[3] = new VxDbParameter(VxDbType.Sql, "@intPageNo", _pageIndex);
            myParams[4] = new VxDbParameter(VxDbType.Sql, "@intPageSize", pageSize);
			myParams[5] = new VxDbParameter(VxDbType.Sql, "@blnGetRecordCount", true);
            myParams[6] = new VxDbParameter(VxDbType.Sql, "@strFilter", (_categoryId == 0 ? "[CategoryId] <> -1" : "[CategoryId] = " + _categoryId.ToString()) + additionalFilter);
			myParams[7] = new VxDbParameter(VxDbType.Sql, "@strSort", "[Id] DESC");
			myParams[8] = new VxDbParameter(VxDbType.Sql, "@strGroup", "");

			DataSet ds = client.ExecuteStoredProc("sp_Select_With_Paging", myParams);

			// For a positive id one name serves every row. For 0 or less this lookup finds
			// nothing, and each row's own CategoryId (column 2) is looked up instead, one query
			// per row.
			string categoryName = this.GetCategoryName(_categoryId);

			foreach (DataRow dr in ds.Tables[0].Rows)
			{
                if (_categoryId <= 0)
                {
                    categoryName = this.GetCategoryName(int.Parse(dr[2].ToString()));
                }
                // Column 0 (Name) becomes the company/category/name.voximg path while DisplayName
                // keeps the plain name.
                dr[0] = ImageManagerFormat.Format(_companyName, categoryName, dr[0].ToString());
			}

			client.Dispose();

			return ds;
		}
        /// <summary>
        /// Returns only metadata: Thumbnail and Image are null, and null is returned when no row
        /// matches.
        /// </summary>
        public VxImage GetImageInfoById(int _id)
        {
            VxDbClient client = this.CreateImageDbClient();

            VxDbParameter[] myParams = new VxDbParameter[1];
			myParams[0] = new VxDbParameter(VxDbType.Sql, "@imageId", _id);

			DataSet ds = client.ExecuteStoredProc("sp_VxImg_GetImageInfoById", myParams);

            VxImage retVal = null;

			if (ds.Tables[0].Rows.Count > 0)
			{
                DataRow dr = ds.Tables[0].Rows[0];

                VxImageCategory category = new VxImageCategory((int)dr["CategoryId"], (int)dr["CompanyId"], dr["CategoryName"].ToString(), (bool)dr["System"]);
                retVal = new VxImage((int)dr["ImageId"], category, dr["ImageName"].ToString(), null, null);
			}
            ds.Dispose();
			client.Dispose();

			return retVal;
		}
        /// <summary>
        /// Throws when no row comes back, so callers that receive a DataSet always have at least
        /// one row. The caller disposes the returned DataSet.
        /// </summary>
        private DataSet GetImageDataByName(string _storedProcName, VxImageCategory _category, string _name)
        {
            VxDbClient client = this.CreateImageDbClient();

            VxDbParameter[] myParams = new VxDbParameter[3];
            
            myParams[0] = new VxDbParameter(VxDbType.Sql, "@companyId", _category.CompanyId);
            myParams[1] = new VxDbParameter(VxDbType.Sql, "@categoryName", _category.Name);
            myParams[2] = new VxDbParameter(VxDbType.Sql, "@imageName", _name);
            
            DataSet ds = client.ExecuteStoredProc(_storedProcName, myParams);
            if (ds.Tables[0].Rows.Count == 0)
            {
                throw new Exception(String.Format("Image not found, invalid parameters or image has been deleted SPName:{0} CompanyId:{1}  CategoryName:{2} ImageName:{3}", _storedProcName, _category.CompanyId.ToString(), _category.Name, _name));
            }

            client.Dispose();

            return ds;
        }
        public VxImage GetImageByName(VxImageCategory _category, string _name)
        {
            DataSet ds = this.GetImageDataByName("sp_VxImg_GetImageByName", _category, _name);
            
            VxImage imageInfo = null;
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow row = ds.Tables[0].Rows[0];
                // Overwrites the Id of the category object passed in, so the caller's instance is
                // updated as a side effect.
                _category.Id = (int)row["CategoryId"];
                long count = 1;

                imageInfo = new VxImage((int)row["Id"], _category, _name, ConvertByteArrayToImage((byte[])row["Thumbnail"]), ConvertByteArrayToImage((byte[])row["Image"], out count));
            }

            ds.Dispose();

            return imageInfo;
        }
        /// <summary>
        /// Reads by position: column 0 is the id and column 1 the thumbnail bytes; Image stays
        /// null.
        /// </summary>
        public VxImage GetImageWithThumbnailByName(VxImageCategory _category, string _name)
        {
            DataSet ds = this.GetImageDataByName("sp_VxImg_GetThumbnailByName", _category, _name);

            VxImage retVal = null;
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow row = ds.Tables[0].Rows[0];
                retVal = new VxImage((int)row[0], _category, _name, ConvertByteArrayToImage((byte[])row[1]), null);
            }
            ds.Dispose();

            return retVal;
        }

		/// <summary>
		/// Removes only the database row; a full image held in ImageCache under this image's key
		/// stays there until its five-minute expiry.
		/// </summary>
		public void DeleteImage(int _id)
		{
			VxDbClient client = this.CreateImageDbClient();

            VxDbParameter[] myParams = new VxDbParameter[1];
            myParams[0] = new VxDbParameter(VxDbType.Sql, "@imageId", _id);
		    DataSet ds = client.ExecuteStoredProc("sp_VxImg_DeleteImage", myParams);

			client.Dispose();
		}
		#endregion

        /// <summary>
        /// The id is formatted as an integer straight into the statement text.
        /// </summary>
        public void DeleteCategory(int _id)
        {
            VxDbClient client = this.CreateImageDbClient();

            client.ExecuteNonQuery("DELETE FROM [VxImg_Category] WHERE Id = " + _id.ToString());

            client.Dispose();
        }
        
        /// <summary>
        /// False when no row matches (null), when the value is DBNull or any other non-bool, or
        /// when it is false.
        /// </summary>
        public bool IsSystemCategory(int _categoryId)
        {
            VxDbClient client = this.CreateImageDbClient();
            
            object retVal = client.RetrieveScalar("SELECT [System] FROM [VxImg_Category] WHERE [Id] = " + _categoryId.ToString());
            client.Dispose();

            return (retVal != null) && (retVal is bool) && ((bool)retVal == true);
        }

        /// <summary>
        /// Returns the first table of the query's DataSet; the caller owns it, and
        /// FillCompagnyCache disposes it.
        /// </summary>
        public DataTable GetCompagnies()
        {
            string strSQLComps = "SELECT k_id, Name FROM tblObjects where type = 21";
            VxDbClient client = this.CreateImageDbClient();
            DataSet ds = client.ExecuteQuery(strSQLComps);
            client.Dispose();

            return ds.Tables[0];
        }


        private static Byte[] ConvertImageToByteArray(System.Drawing.Image _image, ImageFormat _imageFormat)
        {
            long byteLength;
            return ConvertImageToByteArray(_image, _imageFormat, out byteLength);
        }
        /// <summary>
        /// Encodes the image into a memory buffer in the given format; _bytesLength equals the
        /// returned array's length.
        /// </summary>
        private static Byte[] ConvertImageToByteArray(System.Drawing.Image _image, ImageFormat _imageFormat, out long _bytesLength)
        {
            Byte[] byteArrayIn;
            using (MemoryStream ms = new MemoryStream())
            {
                _image.Save(ms, _imageFormat);
                _bytesLength = ms.Length;
                byteArrayIn = ms.ToArray();
            }
            return byteArrayIn;
        }

        private static System.Drawing.Image ConvertByteArrayToImage(Byte[] _bytes)
        {
            long bytesLength = 0;
            return ConvertByteArrayToImage(_bytes, out bytesLength);
        }
        /// <summary>
        /// The MemoryStream is not disposed, because System.Drawing needs the source stream to stay
        /// open for the image's lifetime. useEmbeddedColorManagement is true, so colour profiles in
        /// the data are applied.
        /// </summary>
        private static System.Drawing.Image ConvertByteArrayToImage(Byte[] _bytes, out long _bytesLength)
        {
            MemoryStream ms = new MemoryStream(_bytes, 0, _bytes.Length);
            ms.Write(_bytes, 0, _bytes.Length);
            _bytesLength = ms.Length;
            System.Drawing.Image retVal = System.Drawing.Image.FromStream(ms, true);
            return retVal;
        }
	}
}
