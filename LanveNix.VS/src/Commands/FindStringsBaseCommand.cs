using System.Collections;
using System.Windows.Forms;

namespace LanveNix.VS.Commands
{
	/// <summary>
	/// Base class for the commands that find strings for localization.
	/// </summary>
	abstract class FindStringsBaseCommand : VSItemCommand
	{
		#region Constructors and Destructors
		/// <summary>
		/// Initializes a new instance of the <see cref="FindStringsBaseCommand"/> class.
		/// </summary>
		/// <param name="name">the kind of source the command searches in.</param>
		public FindStringsBaseCommand(string name) : base(string.Concat("FindStringsIn", name))
		{
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Creates a <see cref="ResourceScanner"/> for an item.
		/// </summary>
		protected abstract ResourceScanner CreateScanner(object item, FindDialog dlg);

		/// <summary>
		/// Creates the dialog asking the user for find options.
		/// </summary>
		protected abstract FindDialog GetFindDialog(object items);

		/// <summary>
		/// Gets the items to search in.
		/// </summary>
		protected abstract ICollection GetItems();

		/// <summary>
		/// Asks the user for find options and writes the strings found to the log.
		/// </summary>
		protected override void Execute()
		{
			// The same collection is given to the dialog and then scanned, so both see one
			// selection.
			ICollection items = GetItems();
			using (FindDialog dlg = GetFindDialog(items))
			{
				if (dlg.ShowDialog(Shell.MainWnd) == DialogResult.OK)
				{
					// Output is cleared only after the user confirms, so cancelling keeps the
					// previous results.
					Shell.Log.ClearOutput();
					files.Clear();

					foreach (object item in items)
					{
						ResourceScanner scanner = CreateScanner(item, dlg);
						// Items the subclass rejects come back as ResourceScanner.Null and are
						// skipped without any output.
						if (scanner != ResourceScanner.Null)
						{
							Shell.Log.WriteLine("===== Find string in {0}. =====", new object[] { scanner.Name });
							// The handler is attached only while this scanner runs. Per-file
							// output therefore appears under its own header, and the scanner keeps
							// no reference to the command afterwards.
							FileProcessedEventHandler handler = new FileProcessedEventHandler(scanner_FileProcessed);
							scanner.FileProcessed += handler;
							StringLiteralCollection strings = scanner.GetResources();
							Shell.Log.WriteLine("===== Founded {0} string(s). =====\n", new object[] { strings.Count });
							scanner.FileProcessed -= handler;
						}
					}

					// The log is brought forward once, after all items are scanned.
					Shell.Log.Activate();
				}
			}
		}

		/// <summary>
		/// Queries whether there are items to search in.
		/// </summary>
		/// <returns><see cref="CommandStatus.Enabled"/> if there is at least one item; the base status otherwise.</returns>
		protected override CommandStatus QueryStatus()
		{
			ICollection items = GetItems();
			// A null or empty collection falls back to the base status, which is Disable.
			if (items != null && items.Count > 0)
				return CommandStatus.Enabled;
			else
				return base.QueryStatus();
		}
		#endregion

		#region Private Event Handlers
		/// <summary>
		/// Writes the strings and errors found in a file to the log.
		/// </summary>
		private void scanner_FileProcessed(string file, StringLiteralCollection strs, ErrorCollection errors)
		{
			foreach (StringLiteral str in strs)
				Shell.Log.WriteLine(str.ToString());

			if (errors.Count > 0)
			{
				// A blank line separates the errors from the strings only when strings were
				// printed.
				if (strs.Count > 0)
					Shell.Log.WriteLine(string.Empty);
				Shell.Log.WriteLine("Errors in {0}:", new object[] { file });
				Shell.Log.WriteLine(errors.ToString());
			}
		}
		#endregion

		#region Protected Fields
		protected Hashtable files = new Hashtable();
		#endregion
	}
}
