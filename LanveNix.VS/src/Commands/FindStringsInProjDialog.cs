/*
 * Find dialog for projects: the description names the project when exactly one is selected and
 * speaks of selected projects otherwise, then the options are hidden.
 */
using EnvDTE;

namespace LanveNix.VS.Commands
{
	/// <summary>
	/// Summary description for FindStringsInProjDialog.
	/// </summary>
	internal class FindStringsInProjDialog : FindFolderDialog
	{
		public FindStringsInProjDialog(Project[] projects) 
			: base()
		{
			InitializeComponent();

			if (projects.Length == 1)
				Description = string.Format(
					"Find strings in project {0}.",
					projects[0].Name);
			else
				Description = "Find strings in selected projects.";
			HideOptions();
		}

		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(394, 224);
			this.Name = "FindStringsInProjDialog";
		}
	}
}
