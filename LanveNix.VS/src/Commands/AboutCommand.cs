using System.Windows.Forms;

namespace LanveNix.VS.Commands
{
	/// <summary>
	/// Displays an About dialog.
	/// </summary>
	class AboutCommand : CommandBase
	{
		#region Constructors and Destructors
		/// <summary>
		/// Initializes a new instance of the <see cref="AboutCommand"/> class.
		/// </summary>
		public AboutCommand() : base("About")
		{
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Executes the <see cref="AboutCommand"/>.
		/// </summary>
		protected override void Execute()
		{
			// The dialog is modal and owned by the main window, and it is disposed when closed.
			using (AboutDialog dlg = new AboutDialog())
			{
				dlg.ShowDialog(Shell.MainWnd);
			}
		}

		/// <summary>
		/// Queries the status of the <see cref="AboutCommand"/>.
		/// </summary>
		/// <returns><see cref="CommandStatus.Enabled"/>.</returns>
		protected override CommandStatus QueryStatus()
		{
			// This command is always enabled; it needs no solution or selection.
			return CommandStatus.Enabled;
		}
		#endregion
	}
}
