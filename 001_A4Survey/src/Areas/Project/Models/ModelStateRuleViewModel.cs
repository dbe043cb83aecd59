/*
 * Pairs a key with a message, as plain data with no behavior.
 */
namespace A4Survey.Areas.Project.Models {

    public class ModelStateRuleViewModel {

        public string Key { get; set; }

        public string Message { get; set; }

    }

}
