/*
 * Keeps one process-wide table that maps each VSCommands value to a command object, and sends
 * status queries and executions to that object. Initialize builds a fresh instance and ShutDown
 * drops it, so Commands is null before Initialize and after ShutDown. The table is filled once, in
 * the private constructor. A command missing from the table yields UnSupported from QueryStatus
 * but an exception from Exec. The overloads without a context pass a new CommandContext.
 */
using System;
using System.Collections;

using EnvDTE;

using LanveNix;

using LanveNix.VS.Commands;

namespace LanveNix.VS
{
	public enum CommandStatus
	{
		Enabled = 0,
		UnSupported = 1,
		Disable = 2,
		Hide = 3
	}

	public class CommandManager
	{
		/// <summary>
		/// The field is public and writable, so code can read or replace the instance directly;
		/// Commands returns whatever the field holds.
		/// </summary>
		public static CommandManager commands = null;
		public static CommandManager Commands {get {return CommandManager.commands;}}

		public static void Initialize()
		{
			CommandManager.commands = new CommandManager();
		}

		public static void ShutDown()
		{
			CommandManager.commands = null;
		}

		private CommandManager()
		{			
			InitCommands();
		}

		private Hashtable cmdContainer;

		/// <summary>
		/// Hashtable.Add throws on a duplicate key, so registering a VSCommands value twice makes
		/// construction fail; any failure here is wrapped in LocalizerException.
		/// </summary>
		private void InitCommands()
		{
			try
			{
				cmdContainer = new Hashtable();				
				cmdContainer.Add(VSCommands.CollapseAll, new CollapseAllProjectsCommand());
				cmdContainer.Add(VSCommands.FindStrings, new FindStringsCommand());
				cmdContainer.Add(VSCommands.FindStringsInSolution, new FindStringsInSolCommand());
				cmdContainer.Add(VSCommands.FindStringsInProject, new FindStringsInProjCommand());
				cmdContainer.Add(VSCommands.FindStringsInFolder, new FindStringsInFolderCommand());
				cmdContainer.Add(VSCommands.FindStringsInItem, new FindStringsInItemCommand());
				cmdContainer.Add(VSCommands.Options, new OptionsCommand());
				cmdContainer.Add(VSCommands.FeedBack, new FeedBackCommand());
				cmdContainer.Add(VSCommands.About, new AboutCommand());
			}
			catch(Exception e){throw new LocalizerException("An error occurred while initialize commands.", e);}
		}

		public CommandStatus QueryStatus(VSCommands command)
		{
			return QueryStatus(command, new CommandContext());
		}

		/// <summary>
		/// A command with no entry reports UnSupported instead of failing, so any value can be
		/// queried, including Unknown.
		/// </summary>
		public CommandStatus QueryStatus(VSCommands command, CommandContext contex)
		{
			if(!cmdContainer.ContainsKey(command))
				return CommandStatus.UnSupported;
			else
				return ((CommandBase) cmdContainer[command]).QueryStatus(contex);
		}

		public void Exec(VSCommands command)
		{
			Exec(command, new CommandContext());
		}

		/// <summary>
		/// Unlike QueryStatus, an unregistered command throws NotSupportedException here.
		/// </summary>
		public void Exec(VSCommands command, CommandContext contex)
		{
			if(!cmdContainer.ContainsKey(command))
				throw new System.NotSupportedException();
			else
				((CommandBase) cmdContainer[command]).Execute(contex);
		}
	}
}
