/*
 * Named security group whose id and name sit beside the own and inherited permission sets it gets
 * from ObjectPermissions.
 */
namespace Evsano.Data.Security {

    public class SecurityGroup : ObjectPermissions {

        private int id;
        private string name;

        public SecurityGroup() {
            // Default constructor
        }

        /// <summary>
        /// Implicitly chains to the parameterless base constructor, so both permission sets start
        /// with no bits set.
        /// </summary>
        public SecurityGroup(int _id, string _name) {
            Id = _id;
            Name = _name;
        }

        public int Id {
            get {
                return id;
            }
            set {
                id = value;
            }
        }

        public string Name {
            get {
                return name;
            }
            set {
                name = value;
            }
        }

    }

}
