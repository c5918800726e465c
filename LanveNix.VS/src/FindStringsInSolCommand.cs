/*
 * Find-strings command for the whole solution: GetItems yields the open solution as a one-element
 * array, the dialog is built from that array, and the solution becomes a SolutionScanner using the
 * dialog's options.
 */
using System.Collections;
using EnvDTE;
using LanveNix.VS.Commands;
using LanveNix.VS.Resource;

namespace LanveNix.VS
{
	/// <summary>
	/// Summary description for FindStringsInSolCommand.
	/// </summary>
	internal class FindStringsInSolCommand : FindStringsBaseCommand
	{
		public FindStringsInSolCommand() : base("Solution")
		{
		}

		protected override ICollection GetItems()
		{
			// With no valid DTE or no open solution the empty array is returned.
			if (IsValid && DTE.Solution != null && DTE.Solution.IsOpen)
			{
				Solution[] sol = new Solution[1];
				sol[0] = DTE.Solution;
				return sol;
			}
			else return emptyArray;
		}

		protected override ResourceScanner CreateScanner(object solution, FindDialog dlg)
		{
			Solution sol = solution as Solution;
			if (sol != null)
				return new SolutionScanner(sol, dlg.Options);
			else return ResourceScanner.Null;
		}

		protected override FindDialog GetFindDialog(object solution)
		{
			return new FindStringsInSolutionDialog((Solution[])solution);
		}
	}
}
