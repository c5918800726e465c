using System.Collections;
using EnvDTE;
using LanveNix.VS.Resource;

namespace LanveNix.VS.Commands
{
	/// <summary>
	/// Represents the command that displays the find string for localization dialog to user for finding of 
	/// localization resource(s) from item(s) (source file).
	/// </summary>
	class FindStringsInItemCommand : FindStringsBaseCommand
	{
		#region Constructors and Destructors
		/// <summary>
		/// Initializes a new instance of the <see cref="FindStringsInItemCommand"/> class.
		/// </summary>
		public FindStringsInItemCommand() : base("Item")
		{
		}
		#endregion

		#region Protected Methods
		/// <summary><para>
		/// Creates a <see cref="ResourceScanner"/> for scanning for localization resource from an item.</para>
		/// </summary>
		/// <param name="item">item to scan for localization resources.</param>
		/// <param name="dlg"><see cref="FindDialog"/>.</param>
		/// <returns><list type="bullet">
		/// <item><description><see cref="ResourceScanner.Null"/> if the item is invalid;</description></item>
		/// <item><description>ItemScanner object if the item is opened and not saved;</description></item>
		/// <item><description>FileScanner object otherwise.</description></item>
		/// </list>
		/// </returns>
		protected override ResourceScanner CreateScanner(object item, FindDialog dlg)
		{
			ProjectItem itm = item as ProjectItem;
			// The first else belongs to the inner if, and the outer else handles a null item or
			// dialog. Items open with unsaved edits are scanned from the editor; all others are
			// read from disk.
			if (itm != null && dlg != null)
				if (itm.IsOpen[Constants.vsViewKindAny] && !itm.Saved)
					return new ItemScanner(itm, dlg.Options);
				else
					return new FileScanner(itm.FileNames[1], dlg.Options);
			else
				return ResourceScanner.Null;
		}

		/// <summary>
		/// Creates a <see cref="FindStringsInItemDialog"/> for options of this command.
		/// </summary>
		/// <param name="items">list of items to scan for.</param>
		/// <returns><see cref="FindStringsInItemDialog"/>.</returns>
		protected override FindDialog GetFindDialog(object items)
		{
			return new FindStringsInItemDialog((ProjectItem[])items);
		}

		/// <summary>
		/// Gets all the selected items.
		/// </summary>
		/// <returns>an array of <see cref="ProjectItem"/>; or an empty array if nothing is selected.</returns>
		protected override ICollection GetItems()
		{
			if (IsValid)
			{
				ProjectItem[] items = new ProjectItem[DTE.SelectedItems.Count];
				int i = 0;

				foreach (SelectedItem item in DTE.SelectedItems)
				{
					// FileNames is indexed from 1 in EnvDTE. Nodes without a project item, such as
					// projects, and files without a parser provider are left out.
					if (item.ProjectItem != null && GetParserProvider(item.ProjectItem.FileNames[1]) != null)
					{
						// Supported items are packed from slot 0. Later slots stay null, and
						// CreateScanner maps null to ResourceScanner.Null.
						items[i++] = item.ProjectItem;
					}
				}

				// If no item is supported, the command reports no items and becomes disabled.
				if (i > 0)
					return items;
			}

			return emptyArray;
		}
		#endregion
	}
}
