/*
 * Converts between enum values and the text of their DescriptionAttribute, using reflection on the
 * enum's fields.
 */
using System;
using System.ComponentModel;

namespace CommandCenter.WebAPI
{
	public static class EnumExtension
	{
		public static string ToEnumDescritpion<T>(this T val)
		{
			// A value whose text names no field, such as combined flags, yields an empty string.
			object[] attributes = (val.GetType().GetField(val.ToString()))?.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
			if (attributes == null || attributes.Length <= 0)
				return string.Empty;
			var descriptionAttribute = attributes[0] as DescriptionAttribute;
			return descriptionAttribute.Description;
		}

		public static T GetEnumValueFromDescription<T>(this string description)
		{
			var type = typeof(T);
			if (!type.IsEnum)
				throw new InvalidOperationException();

			foreach (var field in type.GetFields())
				if (Attribute.GetCustomAttribute(field,
					typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
				{
					if (attribute.Description == description)
						return (T)field.GetValue(null);
				}
				else
				{
					if (field.Name == description)
						return (T)field.GetValue(null);
				}

			return default(T);
		}
	}
}
