using System;
using System.Diagnostics;

namespace LanveNix.VS.Commands
{
	/// <summary>
	/// Represents the command that creates a new Mail message for sendeing new feed back.
	/// </summary>
	class FeedBackCommand : CommandBase
	{
		#region Constructors and Destructors
		/// <summary>
		/// Initialize a new instance of the <see cref="FeedBackCommand"/> class.
		/// </summary>
		public FeedBackCommand() : base("FeedBack")
		{
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Opens a new mail message for sending feed back.
		/// </summary>
		protected override void Execute()
		{
			// This opens the default mail handler, with only spaces encoded in the subject.
			// AboutDialog's support link builds the same message.
			Process.Start(string.Format("mailto:support@contoso.example?subject={0}",
				LocalizerShell.Instance.ProductFullName.Replace(" ", "%20")));
		}

		/// <summary>
		/// Queryies the status of the <see cref="FeedBackCommand"/>.
		/// </summary>
		/// <returns><see cref="CommandStatus.Enabled"/>.</returns>
		protected override CommandStatus QueryStatus()
		{
			// The command is always enabled, with or without an open solution.
			return CommandStatus.Enabled;
		}
		#endregion
	}
}
