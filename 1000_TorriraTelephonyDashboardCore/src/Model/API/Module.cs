/*
 * Module with more than ApiModule: parent name, module kind, Pronto dialing mode and Pronto
 * properties; ProntoProperties starts as null until set.
 */
using Torrira.Telephony.Dashboard.Core.Enums;

namespace Torrira.Telephony.Dashboard.Core.Model.API
{
    public class Module
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int ParentId { get; set; }

        public string ParentName { get; set; }

        public ProjectState Status { get; set; }

        public ModuleType Type { get; set; }

        public ProntoModuleType ProntoModuleType { get; set; }

        public ProntoProperties ProntoProperties { get; set; }
    }
}
