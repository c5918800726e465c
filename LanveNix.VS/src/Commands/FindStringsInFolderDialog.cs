using System.Drawing;
using System.ComponentModel;
using EnvDTE;

namespace LanveNix.VS.Commands
{
	/// <summary>
	/// 	<para>
	/// 		Represents a dialog containing options for finding string from folder.
	/// 	</para>
	/// </summary>
	class FindStringsInFolderDialog : FindFolderDialog
	{
		#region Constructors and Destructors
		/// <summary>
		/// Initialized a new instance of the <see cref="FindStringsInFolderDialog"/> class.
		/// </summary>
		/// <param name="folders">folders to find strings.</param>
		public FindStringsInFolderDialog(ProjectItem[] folders)
		{
			InitializeComponent();
			// A single folder is named in the description; any other count gets the generic text.
			if (folders.Length == 1)
				Description = string.Format("Find strings in folder {0}.", folders[0].Name);
			else
				Description = "Find strings in selected folders.";
			// The options are collapsed so the dialog opens compact; the More button shows them.
			HideOptions();
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// 	<para>Initialized all the components for this dialog.</para>
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// FindStringsInFolderDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(394, 224);
			this.Name = "FindStringsInFolderDialog";
		}			
		#endregion
	}
}
