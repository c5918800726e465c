/*
 * Reads named properties of a Visual Studio project item as typed values, returning a fixed
 * default when a property cannot be read. Every getter goes through TryGetPropertyValue and then
 * casts or parses the result, so each default must box the same type its getter casts to.
 * PrintAllProperties is a debug aid that writes every property's name and value to the package
 * log.
 */
using System;
using System.Diagnostics;

using EnvDTE;
using VSLangProj;

namespace LanveNix.VS
{
	class ProjectItemProperties
	{
		const string S_IsCustomToolOutput = "IsCustomToolOutput";
		const string S_CustomToolOutput = "CustomToolOutput";
		const string S_CustomToolNamespace = "CustomToolNamespace";
		const string S_CustomTool = "CustomTool";
		const string S_BuildAction = "BuildAction";
		const string S_SubType = "SubType";
		const string S_ModifiedBy = "ModifiedBy";
		const string S_DateModified = "DateModified";
		const string S_DateCreated = "DateCreated";
		const string S_Author = "Author";
		const string S_HTMLTitle = "HTMLTitle";
		const string S_URL = "URL";
		const string S_FullPath = "FullPath";
		const string S_LocalPath = "LocalPath";
		const string S_Filesize = "Filesize";
		const string S_Extension = "Extension";
		const string S_FileName = "FileName";
		const string S_IsDependentFile = "IsDependentFile";
		const string S_IsLink = "IsLink";
		const string S_IsDesignTimeBuildInput = "IsDesignTimeBuildInput";

		const string S_PrintFormat = "{0}: {1}";

		private ProjectItem item;

		public ProjectItemProperties(ProjectItem item)
		{
			Item = item;
		}

		public ProjectItem Item
		{
			get{return this.item;}
			set{item = value;}
		}

		/// <summary>
		/// True if either flag is set; both read false when the item lacks the property.
		/// </summary>
		public bool IsGenerated
		{
			get
			{
				return this.IsCustomToolOutput || this.IsDesignTimeBuildInput;
			}
		}

		public string FileName {get{return (string) TryGetPropertyValue(S_FileName, String.Empty);}}

		public string Extension {get{return (string) TryGetPropertyValue(S_Extension, String.Empty);}}
		
		/// <summary>
		/// The default is 0u rather than 0, because unboxing a boxed int as uint throws
		/// InvalidCastException.
		/// </summary>
		public uint Filesize {get{return (uint) TryGetPropertyValue(S_Filesize, 0u);}}

		public string LocalPath {get{return (string) TryGetPropertyValue(S_LocalPath,String.Empty );}}

		public string FullPath {get{return (string) TryGetPropertyValue(S_FullPath, String.Empty);}}

		public string URL {get{return (string) TryGetPropertyValue(S_URL, String.Empty);}}

		public string HTMLTitle {get{return (string) TryGetPropertyValue(S_HTMLTitle, String.Empty);}}

		public string Author {get{return (string) TryGetPropertyValue(S_Author, String.Empty);}}

		/// <summary>
		/// The value is turned into text and parsed back with the current culture; a missing
		/// property sends DateTime.MaxValue through the same round trip. Text that cannot be parsed
		/// throws, since only the property read is guarded.
		/// </summary>
		public DateTime DateCreated {get{return DateTime.Parse(TryGetPropertyValue(S_DateCreated, DateTime.MaxValue).ToString());}}

		public DateTime DateModified {get{return DateTime.Parse(TryGetPropertyValue(S_DateModified, DateTime.MaxValue).ToString());}}

		public string ModifiedBy {get{return (string) TryGetPropertyValue(S_ModifiedBy, String.Empty);}}

		public string SubType {get{return (string) TryGetPropertyValue(S_SubType, String.Empty);}}

		/// <summary>
		/// The property holds a prjBuildAction, so the default must be one too for the unboxing
		/// cast to succeed.
		/// </summary>
		public prjBuildAction BuildAction {get{return (prjBuildAction) TryGetPropertyValue(S_BuildAction, prjBuildAction.prjBuildActionEmbeddedResource);}}

		public string CustomTool {get{return (string) TryGetPropertyValue(S_CustomTool, String.Empty);}}

		public string CustomToolNamespace {get{return (string) TryGetPropertyValue(S_CustomToolNamespace, String.Empty);}}

		public string CustomToolOutput {get{return (string) TryGetPropertyValue(S_CustomToolOutput ,String.Empty);}}

		public bool IsCustomToolOutput {get{return (bool) TryGetPropertyValue(S_IsCustomToolOutput, false);}}

		public bool IsDependentFile	{get{return (bool) TryGetPropertyValue(S_IsDependentFile, false);}}

		public bool IsLink {get{return (bool) TryGetPropertyValue(S_IsLink, false);}}

		public bool IsDesignTimeBuildInput {get{return (bool) TryGetPropertyValue(S_IsDesignTimeBuildInput, false);}}

		/// <summary>
		/// Any exception from the lookup, such as the item having no property of that name, is
		/// swallowed and defValue is returned. A null Value is returned as it is, so the string
		/// getters then yield null rather than their default.
		/// </summary>
		private object TryGetPropertyValue(string name, object defValue)
		{
			try
			{
				return this.Item.Properties.Item(name).Value;
			}
			catch
			{
				return defValue;
			}
		}

		/// <summary>
		/// Calls compile only into DEBUG builds of the caller; the loop runs from 1 to Count
		/// inclusive because the Properties collection is indexed from one.
		/// </summary>
		[Conditional("DEBUG")]
		public static void PrintAllProperties(ProjectItem item)
		{
			if(item != null && item.Properties != null)
			{	
				for(int i= 1; i <= item.Properties.Count; i++)
				{
					Property prop = item.Properties.Item(i);					
					LocalizerShell.Instance.Log.WriteLine(S_PrintFormat, prop.Name, prop.Value);
				}
			}
		}
	}
}
