/*
 * Value type holding allowed and denied bit masks, in which a denial overrides an allowance.
 */
namespace Evsano.Data.Security {
    public struct Permissions {

        private long allowed;
        private long denied;

        public Permissions(long _allowed, long _denied) {
            allowed = _allowed;
            denied = _denied;
        }

        public long Allowed {
            get {
                // The allowed bits are stored raw and filtered on read, so allowed 0110 with
                // denied 0100 reads as 0010.
                return allowed & (~denied);
            }
            set {
                allowed = value;
            }
        }

        public long Denied {
            get {
                return denied;
            }
            set {
                denied = value;
            }
        }

        public void ApplyMask(long _mask) {
            allowed &= _mask;
            denied &= _mask;
        }
    }

}
