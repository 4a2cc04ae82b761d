using System;
using System.Globalization;
using nsoftware.core;

namespace nsoftware.core
{
	/// <summary>
	/// Represents a Date/Time datatype for an HTTP or Mime message header.
	/// </summary>
	internal class ipe67an
	{
		private nsoftware.core.j2cs.ipe67d value = nsoftware.core.j2cs.ipe67d.a("");

		public ipe67an()
		{
			// The "*" marker means the value is taken from the current local time when it is first
			// read.
			a (nsoftware.core.j2cs.ipe67d.a("*"));
		}

		/// <summary>
		/// Sets the datetime value.
		/// </summary>
		/// <param name="dateString">Date string to set.</param>
		public void a(nsoftware.core.j2cs.ipe67d dateString)
		{
			value = dateString;
		}

		/// <summary>
		/// Gets the string representation of this HTTP time.
		/// </summary>
		/// <returns>String representation of this HTTP time.</returns>
		public nsoftware.core.j2cs.ipe67d a()
		{
			if (value.c("*")) {
				// The en-US format info fixes the day and month names regardless of the server
				// culture.
				value = nsoftware.core.j2cs.ipe67d.a(System.DateTime.Now.ToString("ddd, d MMM yyyy HH:mm:ss zzz", httpDateFormat));
				int h = value.d(":");
				if (h > 0)
					value = nsoftware.core.j2cs.ipe67d.a(value.a(0,h) + value.a(h+1));
			}
			return value;
		}

		private static nsoftware.core.j2cs.ipe67d formatString = nsoftware.core.j2cs.ipe67d.a("MM/dd/yyyy HH:mm:ss");

		private static string[] parseFormats = new string[]{"ddd, d MMM yy HH:mm:ss zzz", "ddd, d MMM yyyy HH:mm:ss zzz", "d MMM yy HH:mm:ss zzz", "d MMM yyyy HH:mm:ss zzz", "ddd, d MMM yy HH:mm:ss zz", "ddd, d MMM yyyy HH:mm:ss zz", "ddd, d MMM yy HH:mm:ss zzz", "ddd, d MMM yyyy HH:mm:ss zzz", "ddd, d MMM yy HH:mm:ss z", "ddd, d MMM yyyy HH:mm:ss z", "ddd, dd MMM yyyy HH:mm:ss 'GMT'", "dddd, MMMM dd, yyyy h:mm:ss tt", "dddd, MMMM dd yyyy h:mm tt", "R", "s", "U", "u", "G", "g", "F", "f"};

		/// <summary>
		/// A fixed culture with user overrides disabled keeps the names stable between machines.
		/// </summary>
		private static System.Globalization.DateTimeFormatInfo httpDateFormat = new System.Globalization.CultureInfo("en-US", false).DateTimeFormat;
      
	}

}
