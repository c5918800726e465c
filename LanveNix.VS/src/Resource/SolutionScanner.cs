/*
 * Scans every project of a solution, each through a recursive ProjectScanner, and gathers all
 * found strings into one collection while relaying the child scanners' file events to its own
 * listeners.
 */
using System.Collections;
using EnvDTE;

namespace LanveNix.VS.Resource
{
	/// <summary>
	/// Summary description for SolutionScanner.
	/// </summary>
	internal class SolutionScanner : ResourceScanner
	{
		Solution sol;

		public SolutionScanner(Solution sol, IDictionary options)
		{
			this.sol = sol;
			this.options = options;
		}

		public override string Name	{ get { return string.Format("solution {0}", sol.Properties.Item("Name").Value);	}}


		public override StringLiteralCollection GetResources()
		{
			StringLiteralCollection cols = new StringLiteralCollection();
			foreach(Project v in sol.Projects)
			{
				// Recursion is always on here, so folders and sub-projects of each project are
				// scanned.
				ProjectScanner s = new ProjectScanner(v, true, options);
				ProcessFileEventHandler h1 = new ProcessFileEventHandler(scanner_FileProcessing);
				FileProcessedEventHandler h2 = new FileProcessedEventHandler(scanner_FileProcessed);
				s.FileProcessing += h1;
				s.FileProcessed += h2;
				cols.AddRange(s.GetResources());
				s.FileProcessing -= h1;
				s.FileProcessed -= h2;
			}
			return cols;
		}

		void scanner_FileProcessed(string file, StringLiteralCollection strs, ErrorCollection errors)
		{
			OnFileProcessed(file, strs, errors);
		}

		/// <summary>
		/// A cancel from this scanner's listeners is passed back to the project scanner, which
		/// decides whether that file is parsed.
		/// </summary>
		void scanner_FileProcessing(string file, System.ComponentModel.CancelEventArgs args)
		{
			args.Cancel = !this.OnFileProcessing(file);
		}
	}
}
