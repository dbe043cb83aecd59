/*
 * Carries randomization settings as plain properties with no checks or defaults beyond each type's
 * default value.
 */
using Evsano.API.Enums;

namespace Evsano.API.ListRandomization {
    public class RandomizationOptions {
		private RandomizationType type;
        public virtual RandomizationPattern Pattern { get; set; }
        /// <summary>
        /// Nullable, so null stays distinct from zero.
        /// </summary>
        public virtual int? GroupCount { get; set; }
        public virtual RandomizationPattern GroupPattern { get; set; }
		public int SeedAjustment { get; set; }

		public RandomizationType RandomizationType {
			get { return type; }
			set { this.type = value; }
		}

    }
}
