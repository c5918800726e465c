using System.Collections;
using EnvDTE;
using LanveNix.VS.Resource;

namespace LanveNix.VS.Commands
{
	/// <summary>
	/// Summary description for FindStringsInProjCommand.
	/// </summary>
	internal class FindStringsInProjCommand : FindStringsBaseCommand
	{
		public FindStringsInProjCommand() : base("Project")
		{
		}

		protected override ICollection GetItems()
		{
			if (IsValid)
			{
				// The array is sized to every selected item, so slots for selections without a
				// project stay null at the end; with no project at all there is nothing to find.
				Project[] projs = new Project[DTE.SelectedItems.Count];
				int i = 0;
				foreach (SelectedItem item in DTE.SelectedItems)
				{
					if (item.Project != null)
						projs[i++] = item.Project;
				}
				return i > 0 ? projs : emptyArray;
			}
			else return emptyArray;
		}

		/// <summary>
		/// Only a project paired with a folder dialog gets a real scanner; anything else scans
		/// nothing.
		/// </summary>
		protected override ResourceScanner CreateScanner(object project, FindDialog dlg)
		{
			Project prj = project as Project;
			FindFolderDialog d = dlg as FindFolderDialog;
			if (prj != null && d != null)
				return new ProjectScanner(prj, d.Recursive, dlg.Options);
			else return ResourceScanner.Null;
		}

		protected override FindDialog GetFindDialog(object items)
		{
			// Items must be the Project array built by GetItems, or the cast throws.
			return new FindStringsInProjDialog((Project[])items);
		}
	}
}
