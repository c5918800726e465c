/*
 * Writes text and task items to a named pane of the IDE output window, found through the DTE that
 * the service provider returns. Nothing is cached: each access fetches the DTE again and finds or
 * creates the pane again. When no DTE is returned, every method does nothing.
 */
using System;

using EnvDTE;

namespace LanveNix.VS
{
	public class VsLog
	{
		/// <summary>
		/// Window-kind keys passed to DTE.Windows.Item to reach the output window and the task
		/// list.
		/// </summary>
		private const string WindowKindOutput = "{34E76E81-EE4A-11D0-AE2E-00A0C90FFFC3}";
		private const string WindowKindTaskList = "{4A9B7E51-AA16-11D0-A8C5-00A0C921A4D2}";

		private readonly string outpaneName ;
        private IServiceProvider package;

		public VsLog(IServiceProvider package, string outpaneName)
		{
			this.package = package;
			this.outpaneName = outpaneName;
		}

		OutputWindowPane OutputPane{get{return GetOutputWindowPane();}}

		TaskList Tasks{get{return GetTaskList();}}

		private DTE  DTE{get{return (DTE) package.GetService(typeof(DTE));}}
        
		public void ClearOutput()
		{
			if(OutputPane != null)
				OutputPane.Clear();
		}

		/// <summary>
		/// The description, with a newline appended, is given as both the pane text and the task
		/// text; the pane's items are then pushed to the task list and its parent window activated.
		/// </summary>
		public void AddTask(string description, string fileName, int line)
		{
			if(OutputPane != null)
			{
				string desc = description + Environment.NewLine;
				OutputPane.OutputTaskItemString(desc, vsTaskPriority.vsTaskPriorityMedium, string.Empty, vsTaskIcon.vsTaskIconUser, fileName, line, desc, true);
				OutputPane.ForceItemsToTaskList();
				Tasks.Parent.Activate();
			}
		}

		public void WriteLine(string message)
		{
			if(OutputPane != null)
			{
				OutputPane.OutputString(message);
				OutputPane.OutputString(Environment.NewLine);
			}
		}

		public void WriteLine(string format, params object[] args)
		{
			WriteLine(String.Format(format, args));
		}

		public void Activate()
		{
			Activate( WindowKindOutput );
		}

		public void Activate(string windowKind)
		{
			if(this.DTE != null)
				this.DTE.Windows.Item(windowKind).Activate();
		}

		private OutputWindowPane GetOutputWindowPane()
		{
			if(DTE == null)
				return null;
			else
			{
				// find or create new output window
				OutputWindow Outwin = (OutputWindow)DTE.Windows.Item(WindowKindOutput).Object;
				try
				{
					// Item throws when no pane has that name, so the catch adds one, and later
					// calls find it by name.
					return Outwin.OutputWindowPanes.Item(outpaneName);
				}
				catch
				{
					return Outwin.OutputWindowPanes.Add(outpaneName);
				}
			}
		}
		private TaskList GetTaskList()
		{
			if(DTE == null)
				return null;
			else
			{
				return (TaskList)DTE.Windows.Item(WindowKindTaskList).Object;
			}
		}
	}
}
