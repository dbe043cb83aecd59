/*
 * Holds the id, owning company, name and system flag of an image category as plain settable
 * fields.
 */
namespace Torrira.Image.DataLayer
{
	public class VxImageCategory 	{
				
		// vars
		private int id;
		private int companyId;
		private string name;
		/// <summary>
		/// Set from the database's System column or by CreateSystemCategory; UpdateImage's result
		/// always has it false.
		/// </summary>
		private bool system;

		// constructor		
		public VxImageCategory(int _id, int _companyId, string _name, bool _system)
		{
			this.id = _id;
			this.companyId = _companyId;
			this.name = _name;
			this.system = _system;
		}

		// properties
		public int Id
		{
			// ImageDataLayer.GetImageByName overwrites this on the instance it is given.
			get
			{ 
                return this.id; 
            }
		    set
			{
			    this.id = value;
			}
		}

        public int CompanyId
        {
            get
            {
                return this.companyId;
            }
            set
            {
                this.companyId = value;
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

        public bool System
        {
            get
            {
                return this.system;
            }
            set
            {
                this.system = value;
            }
        }
	}
}
