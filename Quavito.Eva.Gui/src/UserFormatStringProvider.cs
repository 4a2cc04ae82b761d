using System;

namespace Quavito.Eva.Gui
{
	using Quavito.Eva.Core;

	/// <summary>Provides a custom user-selected or user-defined format.</summary>
	public class UserFormatStringProvider : IFormatStringProvider
	{
		private readonly string _formatString = null;

		/// <summary>Initializes a new instance of the <see cref="UserFormatStringProvider"/> class.</summary>
		/// <param name="formatString"></param>
		public UserFormatStringProvider(string formatString)
		{
			// An empty string is rejected like null, so GetFormatString never returns null or an
			// empty format.
			if(formatString == null || formatString.Length == 0)
			{
				throw new ArgumentNullException("formatString");
			}

			_formatString = formatString;
		}

		#region IFormatStringProvider implementation

		/// <summary>Provides format for binding adapters.</summary>
		/// <param name="type">Type of the format.</param>
		/// <param name="instance">Instance, the format is used for.</param>
		public string GetFormatString(FormatType type, object instance)
		{
			// Type and instance are ignored, so every request gets the same user format.
			return _formatString;
		}

		#endregion
	}
}
