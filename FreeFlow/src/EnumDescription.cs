using System;
using System.Reflection;

namespace FreeFlow
{
	/// <summary>
	/// Gives an enum value a display text; GetDescription falls back to the value's name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class EnumDescription : Attribute
	{
		private string description;

		public EnumDescription(string description)
		{
			this.description = description;
		}

		public string Description
		{
			get { return description; }
		}

		public static string GetDescription(Enum value)
		{
			FieldInfo field = value.GetType().GetField(value.ToString());
			if (field != null)
			{
				EnumDescription attribute = (EnumDescription)Attribute.GetCustomAttribute(field, typeof(EnumDescription));
				if (attribute != null)
					return attribute.Description;
			}
			return value.ToString();
		}
	}
}
