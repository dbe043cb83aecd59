/*
 * Composite key for one configuration value, matched by server GUID, product and key name
 * together, so equal keys always hash alike.
 */
using System;

namespace Torrira.Installer.EnvironmentConfig
{
	public class ConfigKey: IEquatable<ConfigKey>
	{
		public Guid serverGuid;
		public string product = "";
		public string configKey = "";

		public ConfigKey(Guid _serverGuid, string _product, string _configKey)
		{
			serverGuid = _serverGuid;
			product = _product;
			configKey = _configKey;
		}

		public override int GetHashCode()
		{
			// The hash is rebuilt from the public fields on each call, so they must not change
			// while the object is used as a dictionary key.
			return (serverGuid.ToString() + "|" + product + "|" + configKey).GetHashCode();
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as ConfigKey);
		}
		public bool Equals(ConfigKey obj)
		{
			return obj != null && obj.serverGuid == serverGuid && obj.product == product && obj.configKey == configKey;
		}
	}
}
