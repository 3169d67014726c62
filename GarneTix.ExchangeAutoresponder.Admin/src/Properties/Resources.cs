/*
 * Each image property builds a new, empty 32-by-32 bitmap on every read. Nothing is cached, so
 * each read returns a separate object that the caller owns and may dispose.
 */
using System.Drawing;

namespace GarneTix.ExchangeAutoresponder.Admin.Properties
{
	/// <summary>
	/// The main window's button images: blank placeholders.
	/// </summary>
	internal static class Resources
	{
		private static Bitmap Blank()
		{
			return new Bitmap(32, 32);
		}

		/// <summary>
		/// All nine properties go through Blank, so a change there changes every image.
		/// </summary>
		internal static Bitmap media_record1 { get { return Blank(); } }
		internal static Bitmap media_record1_green1 { get { return Blank(); } }
		internal static Bitmap accessories_text_editor11 { get { return Blank(); } }
		internal static Bitmap list_remove11 { get { return Blank(); } }
		internal static Bitmap arrow_down_32px { get { return Blank(); } }
		internal static Bitmap arrow_up_32px { get { return Blank(); } }
		internal static Bitmap options { get { return Blank(); } }
		internal static Bitmap list_add1 { get { return Blank(); } }
		internal static Bitmap HelpIcon32x32 { get { return Blank(); } }
	}
}
