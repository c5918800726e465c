using System.Collections;
using EnvDTE;

namespace LanveNix.VS.Resource
{
	/// <summary>
	/// Scanner to scann virtual or physical folder.
	/// </summary>
	internal class VSFolderScanner : RecursiveScanner
	{
		#region Fields
		
		/// <summary>
		/// Folder to scanner.
		/// </summary>
		ProjectItem folder;

		#endregion

		#region Constructor
		
		/// <summary>
		/// Creates new instance of the VsFolderScanner class.
		/// </summary>
		/// <param name="folder">Folder to search through.</param>
		/// <param name="recursive">Set true to search subprojects.</param>
		/// <param name="options">Options for the scanner.</param>
		public VSFolderScanner(ProjectItem folder, bool recursive, IDictionary options) : base(recursive, options)
		{
			this.folder = folder;
		}
		
		#endregion

		#region Properties
		
		/// <summary>
		/// Overrides Name property.
		/// </summary>
		public override string Name	{ get { return string.Format("folder {0}", folder.Name);	}}
		
		#endregion

		#region Method overrides
		
		/// <summary>
		/// Overrides GetResources method.
		/// </summary>
		/// <returns>Strings from project.</returns>
		public override StringLiteralCollection GetResources()
		{
			// Scans the folder's children; subfolders are entered only when recursive.
			return ScannRecurcive(folder.ProjectItems);
		}
		
		#endregion
	}
}
