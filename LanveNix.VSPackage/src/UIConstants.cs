namespace LanveNix.VS
{
	// This class has button images, text strings, etc. which are resources
	// of the extensibility package.
	internal class UIConstants
	{
		// Strings resource referenced in .ctc file
		public const uint IDS_OFFICIALNAME = 100;
		/// <summary>
		/// Each id must match an entry in the package's resource table, which is loaded through
		/// LoadPackageString.
		/// </summary>
		public const uint IDS_PRODUCTDETAILS = 102;
		public const uint IDS_COMPANYNAME = 103;
		public const uint IDS_VERSION = 104;
		public const uint IDS_MINVSEDITION = 105;
		public const uint IDS_EDITOR_NAME = 106;
		public const uint IDS_DEFAULT_NAME = 107;
		public const uint IDS_EDITOR_TEMPLATE = 108;
		public const uint IDS_FILE_DESCRIPTION = 109;
		public const uint IDS_READONLY = 110;
		public const uint IDS_FORMATSTR = 111;
		public const uint IDS_OUTSIDEEDITORFILECHANGE = 112;
		public const uint IDS_WINDOW_TITLE = 120;
		public const uint IDS_E_CANTCREATETOOL = 121;

		// Bitmap resources referenced in .ctc file
		public const uint IDB_MENU_IMAGES = 300;
		/// <summary>
		/// The splash id is returned as-is to the IDE, so it must exist in the registered resource
		/// DLL.
		/// </summary>
		public const uint IDB_SPLASHSCREEN = 301;

		// Icon resources referenced in .ctc file
		public const uint IDI_PACKAGE_ICON = 400; 

		/// <summary>
		/// The private constructor keeps this a constants-only holder that is never instantiated.
		/// </summary>
		private UIConstants()
		{
		}
	}
}
