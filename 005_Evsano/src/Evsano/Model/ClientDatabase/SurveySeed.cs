/*
 * A serializable seed record linked one-to-one to a Survey and to a SurveyFolder, with no key
 * property of its own for either link. Each reference setter stores the new value and then sets
 * the other object's SurveySeed to this seed. On the folder side, that also makes the folder's Id
 * equal this seed's Id.
 */
using System;
using System.Data.Entity;
using System.Runtime.Serialization;

namespace Evsano.Model.ClientDatabase
{
    [DataContract]
    public class SurveySeed
    {
        #region Primitive Properties

        [DataMember]
        public virtual int Id { get; set; }
        [DataMember]
        public virtual Nullable<DateTime> CreationDate { get; set; }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Both references are serialized through their fields, so deserialization sets them
        /// without running the fixups.
        /// </summary>
        [DataMember]
        private Survey _survey;
        public virtual Survey Survey
        {
            get
            {
                return _survey;
            }
            set
            {
                if (!ReferenceEquals(_survey, value))
                {
                    var previousValue = _survey;
                    _survey = value;
                    FixupSurvey(previousValue);
                }
            }
        }
        [DataMember]
        private SurveyFolder _surveyFolder;
        public virtual SurveyFolder SurveyFolder
        {
            get
            {
                return _surveyFolder;
            }
            set
            {
                if (!ReferenceEquals(_surveyFolder, value))
                {
                    var previousValue = _surveyFolder;
                    _surveyFolder = value;
                    FixupSurveyFolder(previousValue);
                }
            }
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Clears the old Survey's SurveySeed only if it still points at this seed, then points the
        /// new Survey here. The setter's ReferenceEquals guard stops the exchange from repeating.
        /// Setting the reference to null only unlinks.
        /// </summary>
        private void FixupSurvey(Survey previousValue)
        {
            if (previousValue != null && previousValue.SurveySeed == this)
            {
                previousValue.SurveySeed = null;
            }

            if (Survey != null)
            {
                Survey.SurveySeed = this;
            }
        }

        /// <summary>
        /// Follows the same steps for the folder, where the folder's fixup also copies this seed's
        /// Id into the folder's Id.
        /// </summary>
        private void FixupSurveyFolder(SurveyFolder previousValue)
        {
            if (previousValue != null && previousValue.SurveySeed == this)
            {
                previousValue.SurveySeed = null;
            }

            if (SurveyFolder != null)
            {
                SurveyFolder.SurveySeed = this;
            }
        }

        #endregion
    }
}
