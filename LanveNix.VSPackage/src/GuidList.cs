/*
 * Holds fixed GUIDs for the package. The command-set GUID routes QueryStatus and Exec, and the
 * persistence GUID selects the tool window in CreateTool.
 */
using System;

namespace LanveNix.VS
{
	internal class GuidList
	{
		public static Guid LocalizerVsPackagePkg = new Guid("caacb502-ad95-4864-a68f-83c4f6786479");
		public static Guid LocalizerVsPackageCmdSet = new Guid("dbc76ce9-59bc-48df-940e-42e3f9b6dcc2");
		/// <summary>
		/// CreateTool builds a tool window only for this slot, and any other slot returns not
		/// supported.
		/// </summary>
		public static Guid WindowPersistance = new Guid("6296325e-b14d-49f2-89e5-7d034c274f34");
		public static Guid EditorFactory = new Guid("06c8492f-238f-4baf-b2b4-519e3e592fa2");
	}
}
