using System;
using System.Windows.Forms;
using LanveNix.VS.Commands;

namespace LanveNix.VS
{
	/// <summary>
	/// Base class for all the commands of the add-in.
	/// </summary>
	abstract class CommandBase
	{
		#region Constructors and Destructors
		/// <summary>
		/// Initializes a new instance of the <see cref="CommandBase"/> class.
		/// </summary>
		/// <param name="name">name of the command.</param>
		public CommandBase(string name)
		{
			this.name = name;
			// FullName is fixed at construction; for example, the name "About" gives
			// "Localizer.About".
			fullName = CommandPrefix + name;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the context the command is executed or queried in.
		/// </summary>
		public CommandContext Context
		{
			get
			{
				return commandContext;
			}
		}

		/// <summary>
		/// Gets the development environment object.
		/// </summary>
		public EnvDTE.DTE DTE
		{
			get
			{
				return LocalizerShell.Instance.DTE;
			}
		}

		/// <summary>
		/// Gets the shell of the add-in.
		/// </summary>
		public LocalizerShell Shell
		{
			get
			{
				return LocalizerShell.Instance;
			}
		}

		/// <summary>
		/// Gets the full name of the command, including the command prefix.
		/// </summary>
		public string FullName
		{
			get
			{
				return fullName;
			}
		}

		/// <summary>
		/// Gets the name of the command.
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Executes the command if it is enabled; errors are written to the log.
		/// </summary>
		/// <param name="context">context of the command.</param>
		public void Execute(CommandContext context)
		{
			try
			{
				// The context is stored first because the overridden QueryStatus and Execute read
				// it through Context.
				SetContext(context);
				// The status is checked again here, so a command invoked while not enabled does
				// nothing.
				if (QueryStatus() == CommandStatus.Enabled)
					Execute();
			}
			catch (Exception ex)
			{
				// Exceptions are logged and never rethrown, so errors do not reach the host. The
				// format string expects three arguments.
				LocalizerShell.Instance.Log.WriteLine(
					"An error occurred while execution command '{0}'.\nDetails: {1}\nStack Trace:\n{2}\n",
					new object[] { FullName, ex.Message, ex.StackTrace });
			}
		}

		/// <summary>
		/// Queries the status of the command; errors are written to the log.
		/// </summary>
		/// <param name="context">context of the command.</param>
		/// <returns>the status of the command; <see cref="CommandStatus.UnSupported"/> if an error occurred.</returns>
		public CommandStatus QueryStatus(CommandContext context)
		{
			try
			{
				SetContext(context);
				return QueryStatus();
			}
			catch (Exception ex)
			{
				LocalizerShell.Instance.Log.WriteLine(
					"An error occurred while querying status command '{0}'.\nDetails: {1}.\nStack Trace:\n{2}\n",
					new object[] { FullName, ex.Message, ex.StackTrace });
				// A failing status query reports the command as unsupported instead of throwing.
				return CommandStatus.UnSupported;
			}
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Executes the command.
		/// </summary>
		protected virtual void Execute()
		{
			// This is reached only when a subclass enables itself without overriding Execute, as
			// FindStringsCommand does.
			MessageBox.Show("Sorry, this command is under construction.", Name,
				MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Queries the status of the command.
		/// </summary>
		/// <returns><see cref="CommandStatus.Disable"/>.</returns>
		protected virtual CommandStatus QueryStatus()
		{
			// Subclasses that keep this default status are never executed.
			return CommandStatus.Disable;
		}
		#endregion

		#region Private Methods
		private void SetContext(CommandContext context)
		{
			commandContext = context;
		}
		#endregion

		#region Protected Fields
		/// <summary>
		/// These shared zero-length arrays stand for "nothing to work on". They are object and
		/// string arrays, not ProjectItem arrays.
		/// </summary>
		protected static readonly object[] emptyArray = new object[0];
		protected static readonly string[] emptyStrArray = new string[0];
		#endregion

		#region Private Fields
		private const string CommandPrefix = "Localizer.";
		private string fullName;
		private string name;
		private CommandContext commandContext;
		#endregion
	}
}
