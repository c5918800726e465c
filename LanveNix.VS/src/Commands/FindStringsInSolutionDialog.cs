/*
 * Find dialog for a solution whose description takes the solution's Name property; only the first
 * array element is read.
 */
using EnvDTE;

namespace LanveNix.VS.Commands
{
	/// <summary>
	/// Summary description for FindStringsInSolutionDialog.
	/// </summary>
	internal class FindStringsInSolutionDialog : FindDialog
	{
		public FindStringsInSolutionDialog(Solution[] solution) : base()
		{
			InitializeComponent();
			Description = string.Format(
				"Find strings in solution {0}.",
				solution[0].Properties.Item("Name").Value.ToString());
			HideOptions();
		}

		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(394, 193);
			this.Name = "FindStringsInSolutionDialog";

		}
	}
}
