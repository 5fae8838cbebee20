/*
 * Builds a new Icon from the embedded program icon on every property read.
 */
using System.Drawing;

namespace Notify.Properties
{
	internal static class Resources
	{
		internal static Icon program
		{
			get
			{
				// An unmatched resource name returns a null stream.
				return new Icon(typeof(Resources).Assembly.GetManifestResourceStream("Notify.Properties.program.ico"));
			}
		}
	}
}
