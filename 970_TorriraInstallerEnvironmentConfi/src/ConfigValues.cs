/*
 * Holds one configuration value with its numeric id and a deleted flag; the constructor sets the
 * id and the value, while Deleted stays false until it is set.
 */
namespace Torrira.Installer.EnvironmentConfig
{
    public class ConfigValues
    {
        private int id = -1;
        public int Id { get { return id; } set { id = value; } }
        private string configValue = "";
        public string ConfigValue { get { return configValue; } set { configValue = value; } }
        private bool deleted;
        public bool Deleted { get { return deleted; } set { deleted = value; } }

        public ConfigValues(int _id, string _configValue)
        {
            id = _id;
            configValue = _configValue;

        }
    }
}
