namespace MelviVio.Web.Controls.Settings
{
    // Names of the question settings that the choice and text controls read; each name is the
    // setting's key as stored.

    public static class ChoiceControlSettings
    {
        public const string DisplayOrder = "DisplayOrder";
    }

    public static class MultipleChoiceSettings
    {
        public const string MaxAllowedAnswers = "MaxAllowedAnswers";
    }

    public static class SystemChoiceControlSettings
    {
        public const string ControlType = "ControlType";
    }

    public static class TextControlSettings
    {
        public const string MultiLine = "MultiLine";
    }
}
