using EnvDTE;

namespace LanveNix.VS.Commands
{
	/// <summary>
	/// Displays the Find string for localziation.
	/// </summary>
	class FindStringsCommand : CommandBase
	{
		#region Constructors and Destructors
		/// <summary>
		/// Initializes a new instance of the <see cref="FindStringsCommand"/> class.
		/// </summary>
		public FindStringsCommand() : base("FindStrings")
		{
		}
		#endregion

		#region Protecetd Methods
		/// <summary>
		/// Queries whether the command is supported.
		/// </summary>
		/// <returns><see cref="CommandStatus.Enabled"/> if there is at least one project in the solution;
		/// <see cref="CommandStatus.Disable"/> otherwise.</returns>
		protected override CommandStatus QueryStatus()
		{
			// The checks short-circuit, so Projects is read only when a solution exists. This
			// class does not override Execute, so an enabled command shows the base message.
			if (DTE == null || DTE.Solution == null || DTE.Solution.Projects.Count == 0)
				return base.QueryStatus();
			else
				return CommandStatus.Enabled;
		}
		#endregion
	}
}
