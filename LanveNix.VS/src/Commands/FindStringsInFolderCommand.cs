using System.Collections;
using LanveNix.VS.Resource;
using EnvDTE;

namespace LanveNix.VS.Commands
{
	/// <summary>
	/// 	<para>
	/// 		Represents a command that displays the find string for localization dialog to user for scanning 
	/// 		localziation resources from folder(s).
	/// 	</para>
	/// </summary>
	class FindStringsInFolderCommand : FindStringsBaseCommand
	{
		#region Constructors and Destructors
		/// <summary>
		/// Initialized a new instance of the <see cref="FindStringsInFolderCommand"/>.
		/// </summary>
		public FindStringsInFolderCommand() : base("Folder")
		{
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Creates a <see cref="FindFolderDialog"/> that the command can display to user to ask for find options.
		/// </summary>
		/// <param name="folders">folders to find strings.</param>
		/// <returns><see cref="FindFolderDialog"/>.</returns>
		protected override FindDialog GetFindDialog(object folders)
		{
			// The cast needs a ProjectItem array. The object array from GetItems never reaches
			// this point, because an empty selection disables the command first.
			return new FindStringsInFolderDialog((ProjectItem[])folders);
		}

		/// <summary><para>
		/// Creates a <see cref="ResourceScanner"/> for scanning for localization resource from a folder.</para>
		/// </summary>
		/// <param name="folder">folder to scan for localization resources.</param>
		/// <param name="dlg"><see cref="FindDialog"/>.</param>
		/// <returns><list type="bullet">
		/// <item><description><see cref="ResourceScanner.Null"/> if the folder is invalid;</description></item>
		/// <item><description>VSFolderScanner object.</description></item>
		/// </list>
		/// </returns>
		protected override ResourceScanner CreateScanner(object folder, FindDialog dlg)
		{
			ProjectItem folderItem = folder as ProjectItem;
			FindFolderDialog folderDialog = dlg as FindFolderDialog;

			// Only physical folders are scanned. Files, other folder kinds and entries without a
			// ProjectItem are skipped.
			if (folderDialog != null && folderItem != null &&
				folderItem.Kind == EnvDTE.Constants.vsProjectItemKindPhysicalFolder)
				return new VSFolderScanner(folderItem, folderDialog.Recursive, dlg.Options);
			else
				return ResourceScanner.Null;
		}

		/// <summary>
		/// Gets all the selected folders.
		/// </summary>
		/// <returns>an array of <see cref="ProjectItem"/>; or an empty array of nothing is selected.</returns>
		protected override ICollection GetItems()
		{
			if (IsValid)
			{
				// There is one slot per selected entry that has a project item; CreateScanner
				// rejects anything that is not a folder.
				ProjectItem[] items = new ProjectItem[DTE.SelectedItems.Count];
				int i = 0;

				foreach (SelectedItem item in DTE.SelectedItems)
					if (item.ProjectItem != null)
						items[i++] = item.ProjectItem;

				return i > 0 ? items : emptyArray;
			}
			else
				return emptyArray;
		}
		#endregion
	}
}
