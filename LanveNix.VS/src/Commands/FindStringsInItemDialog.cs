using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using EnvDTE;
using LanveNix.VS.Resource;

namespace LanveNix.VS.Commands
{
	/// <summary>
	/// 	<para>
	/// 		Records the options for finding localization resources from item(s) (source file).
	/// 	</para>
	/// </summary>
	class FindStringsInItemDialog : FindDialog
	{
		#region Constructors and Destructors
		/// <summary>
		/// Initialized a new instance of the <see cref="FindStringsInItemDialog"/> class.
		/// </summary>
		/// <param name="items">items to find strings.</param>
		public FindStringsInItemDialog(ProjectItem[] items)
		{
			InitializeComponent();
			// A single item is named in the description; any other count gets the generic text.
			if (items.Length == 1)
				Description = string.Format("Find strings in item {0}.", items[0].Name);
			else
				Description = "Find strings in selected items.";
			// The options start hidden. Unlike the folder dialog, there is no Recursive option.
			HideOptions();
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Initiailzed all comopnents for the <see cref="FindStringsInItemDialog"/>.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// FindStringsInItemDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(394, 192);
			this.Name = "FindStringsInItemDialog";
		}		
		#endregion
	}
}
