namespace LanveNix.VS.Commands
{
	/// <summary>
	/// Summary description for OptionsCommand.
	/// </summary>
	internal class OptionsCommand : CommandBase
	{
		public OptionsCommand()	: base("Options")
		{
		}

		/// <summary>
		/// Always enabled, whatever the selection or solution state.
		/// </summary>
		protected override CommandStatus QueryStatus()
		{
			return CommandStatus.Enabled;
		}
	}
}
