/*
 * Base for project and folder scanners: ScannRecurcive walks a ProjectItems collection, descends
 * into folders when recursive is set, builds a ProjectScanner for each sub-project, and scans each
 * non-generated physical file from disk when saved or from the editor when not. Events of each
 * child scanner are relayed to this scanner's own listeners.
 */
using System.ComponentModel;
using System.Collections;
using EnvDTE;

namespace LanveNix.VS.Resource
{
	/// <summary>
	/// Scanner that recursivly scanns projects.
	/// </summary>
	internal abstract class RecursiveScanner : ResourceScanner
	{
		protected bool recursive;

		public RecursiveScanner(bool recursive, IDictionary options)
		{
			this.recursive = recursive;
			this.options = options;
		}

		protected StringLiteralCollection ScannRecurcive(ProjectItems items)
		{
			if(items != null && items.Count > 0)
			{
				StringLiteralCollection strings = new StringLiteralCollection();
				foreach(ProjectItem item in items)
				{
					ResourceScanner s = null;
					// With recursive off, folders match no branch and are skipped; sub-projects
					// are still scanned, passing the same flag on.
					if(recursive && (item.Kind == Constants.vsProjectItemKindVirtualFolder || item.Kind == Constants.vsProjectItemKindPhysicalFolder))
					{
						// It's folder and program should scan them recursively.
						strings.AddRange(ScannRecurcive(item.ProjectItems));
					}
					else if(item.Kind == Constants.vsProjectItemKindSubProject && item.SubProject != null)
					{
						// It's subproject.
						s = new ProjectScanner(item.SubProject, recursive, options);
					}
					else if(item.Kind == Constants.vsProjectItemKindPhysicalFile)
					{
						ProjectItemProperties props = new ProjectItemProperties(item);
						if(!props.IsGenerated)
						{
							
							if(item.Saved)
								s = new FileScanner(props.FullPath, options);
							else
								s = new ItemScanner(item, options);
						}
					}
					
					// Scann found item.
					if(s != null)
					{
						// Handlers stay attached only for the one GetResources call, so a cancel
						// from this scanner's FileProcessing listeners reaches the child and its
						// results are reported upward.
						ProcessFileEventHandler h1 = new ProcessFileEventHandler(scanner_FileProcessing);
						FileProcessedEventHandler h2 = new FileProcessedEventHandler(scanner_FileProcessed);
						s.FileProcessing += h1;
						s.FileProcessed += h2;
						strings.AddRange(s.GetResources());
						s.FileProcessing -= h1;
						s.FileProcessed -= h2;
					}
				}
				return strings;
			}
			else return StringLiteralCollection.Empty;
		}

		void scanner_FileProcessing(string file, CancelEventArgs args)
		{
			args.Cancel = !this.OnFileProcessing(file);
		}

		void scanner_FileProcessed(string file, StringLiteralCollection strs, ErrorCollection errors)
		{
			OnFileProcessed(file, strs, errors);
		}
	}
}
