using System;
using EnvDTE;

namespace LanveNix.VS.Commands
{
	/// <summary>
	/// Collapses all project item.
	/// </summary>
	class CollapseAllProjectsCommand : CommandBase
	{
		#region Constructors and Destructors
		/// <summary>
		/// Initializes a new instance of the <see cref="CollapseAllProjectsCommand"/> class.
		/// </summary>
		public CollapseAllProjectsCommand() : base("CollapseAllProjects")
		{
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Collapses all items in the project explorer.
		/// </summary>
		protected override void Execute()
		{
			// The window's Object is cast to UIHierarchy. Any other kind throws, and CommandBase
			// logs the error.
			UIHierarchy se = (UIHierarchy)DTE.Windows.Item("{3AE79031-E1BC-11D0-8F78-00A0C9110057}").Object;
			foreach (UIHierarchyItem item in se.UIHierarchyItems)
			{
				// Top-level items start at level 0, which is below the field value of 1, so they
				// stay expanded.
				Collapse(item, 0);
			}
		}

		/// <summary><para>
		/// Queries whether there is a solution opened or not.</para>
		/// </summary>
		/// <returns><list type="bullet">
		/// <item><description><see cref="CommandStatus.Enabled"/> there is a solution opened;</description></item>
		/// <item><description><see cref="CommandStatus.Disable"/> otherwise;</description></item>
		/// </list>
		/// </returns>
		protected override CommandStatus QueryStatus()
		{
			// The environment always has a Solution object; it is open only while a solution is loaded.
			if (DTE != null && DTE.Solution != null && DTE.Solution.IsOpen)
				return CommandStatus.Enabled;
			else 
				return CommandStatus.Disable;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Collapses all items in the solution explorer.
		/// </summary>
		private void Collapse(UIHierarchyItem parent, int level)
		{
			// Items without a child collection are left unchanged.
			if (parent.UIHierarchyItems != null)
			{
				if (level >= this.level)
					parent.UIHierarchyItems.Expanded = false;
				foreach (UIHierarchyItem item in parent.UIHierarchyItems)
				{
					Collapse(item, ++level);
				}
			}
		}
		#endregion

		#region Private Fields
		/// <summary>
		/// This is the minimum depth to collapse; shallower items are kept open.
		/// </summary>
		private int level = 1;
		#endregion
	}
}
