using System;
using MonoMac.AppKit;
using MonoMac.Foundation;

namespace ElbeNor
{
	public enum ZenleRexTextFormaterType
	{
		/// <summary>Digits only.</summary>
		INT_ONLY,
		/// <summary>Any text.</summary>
		TEXT
	}

	/// <summary>Limits what a text field accepts: at most a number of characters, digits only for INT_ONLY.</summary>
	public class ZenleRexTextFormater : NSFormatter
	{
		private readonly int _maxLength;
		private readonly ZenleRexTextFormaterType _type;

		public ZenleRexTextFormater(int maxLength, ZenleRexTextFormaterType type)
		{
			_maxLength = maxLength;
			_type = type;
		}

		public override string StringFor(NSObject value)
		{
			return value == null ? string.Empty : value.ToString();
		}

		public override bool IsPartialStringValid(string partialString, out string newString, out NSString error)
		{
			newString = null;
			error = null;
			if (partialString.Length > _maxLength)
				return false;
			if (_type == ZenleRexTextFormaterType.INT_ONLY)
				foreach (char c in partialString)
					if (c < '0' || c > '9')
						return false;
			return true;
		}
	}
}
