/*
 * Holds the settings of one module as plain properties, with no behaviour beyond defaults and null
 * handling in a few getters.
 */
using System.Collections.Generic;

namespace Torrira.Agent
{
    public class ProntoCatiModule
    {
        private string moduleName = "";
        private uint moduleId;
        private int priority;
        private int intWebNo;
        private int prontoType;
        /// <summary>
        /// AssociatedModuleId and AssProntoType are stored and returned as given, with no check
        /// against ModuleId or ProntoType.
        /// </summary>
        private uint associatedModuleId;
        private int assProntoType;
        private string sampleAssignmentMode = "GROUP";
        /// <summary>
        /// Kept nullable, but Advanced reads null as false, so callers always see a plain bool.
        /// </summary>
        private bool? _advanced = false;

        public ProntoCatiModule()
        {
            // ProjectId is set to 0 explicitly; ProjectName and ProntoIntGroup keep their type
            // defaults, null and 0.
            ProjectId = 0;
        }

        public bool Advanced
        {
            get { return _advanced.GetValueOrDefault(); }
            set { _advanced = value; }
        }
        public uint ProjectId
        {
            get;
            set;
        }
        public string ProjectName
        {
            get;
            set;
        }

        public int ProntoIntGroup
        {
            get;
            set;
        }

        /// <summary>
        /// Reading never yields null: a null or empty name comes back as string.Empty.
        /// </summary>
        public string ModuleName
        {
            get { return string.IsNullOrEmpty(moduleName)? string.Empty : moduleName; } 
            set { moduleName = value; }
        }
        public uint ModuleId
        {
            get { return moduleId; }
            set { moduleId = value; }
        }
        public int Priority
        {
            get { return priority; }
            set { priority = value; }
        }
        public int IntWebNo
        {
            get { return intWebNo; }
            set { intWebNo = value; }
        }
        public int ProntoType
        {
            get { return prontoType; }
            set { prontoType = value; }
        }
        public uint AssociatedModuleId
        {
            get { return associatedModuleId; }
            set { associatedModuleId = value; }
        }
        public int AssProntoType
        {
            get { return assProntoType; }
            set { assProntoType = value; }
        }

        /// <summary>
        /// Starts as GROUP; setting null or empty makes the getter return string.Empty rather than
        /// that default.
        /// </summary>
        public string SampleAssignmentMode
        {
            get { return string.IsNullOrEmpty(sampleAssignmentMode)? string.Empty : sampleAssignmentMode; }
            set { sampleAssignmentMode = value; }
        }
    }
}
