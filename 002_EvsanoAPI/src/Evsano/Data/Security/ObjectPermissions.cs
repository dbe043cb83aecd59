/*
 * Combines an object's own permission bits with inherited ones so that inherited decisions take
 * precedence. The effective own allowed set drops any bit the inherited side allows or denies, and
 * the effective own denied set drops inherited denials.
 */
namespace Evsano.Data.Security {

    public class ObjectPermissions {

        private Permissions permissions;
        private Permissions inheritedPermissions;

        public ObjectPermissions() {
            // Default constructor
        }

        /// <summary>
        /// The default mask keeps bits 0 to 30 and clears bit 31 and above.
        /// </summary>
        public ObjectPermissions(Permissions _permissions, Permissions _inheritedPermissions)
            : this(_permissions, _inheritedPermissions, 0x7fffffff) {

        }

        public ObjectPermissions(Permissions _permissions, Permissions _inheritedPermissions, int _mask) {
            permissions = _permissions;
            inheritedPermissions = _inheritedPermissions;

            // The compound assignment reads Allowed through its getter, so the stored allowed bits
            // also lose any bit that is currently denied.
            permissions.Allowed &= _mask;
            permissions.Denied &= _mask;
            inheritedPermissions.Allowed &= _mask;
            inheritedPermissions.Denied &= _mask;
        }

        public Permissions Permissions {
            get {
                // Own allowed 0111 and denied 1000, with inherited allowed 0001 and denied 0010,
                // give allowed 0100 and denied 1000.
                return new Permissions(permissions.Allowed & (~(inheritedPermissions.Allowed | inheritedPermissions.Denied)), permissions.Denied & ~inheritedPermissions.Denied);
            }
            set {
                permissions = value;
            }
        }

        public Permissions InheritedPermissions {
            get {
                return inheritedPermissions;
            }
            set {
                inheritedPermissions = value;
            }
        }


    }

}
