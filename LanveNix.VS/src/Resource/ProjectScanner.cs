using System.ComponentModel;
using System.Collections;
using EnvDTE;

namespace LanveNix.VS.Resource
{
	/// <summary>
	/// Resource scanner to scann project.
	/// </summary>
	internal class ProjectScanner : RecursiveScanner
	{
		#region Fields

		/// <summary>
		/// Project for scanner.
		/// </summary>
		Project prj;

		#endregion

		#region Constructor.
		
		/// <summary>
		/// Creates new instance of the ProjectScanner class.
		/// </summary>
		/// <param name="prj">Project to search through.</param>
		/// <param name="recursive">Set true to enter subprojects.</param>
		/// <param name="options">Options for scanning.</param>
		public ProjectScanner(Project prj, bool recursive, IDictionary options) : base(recursive, options)
		{
			this.prj = prj;
		}

		#endregion

		#region Properties.
		
		/// <summary>
		/// Wraps the project's name.
		/// </summary>
		/// <value>Project name.</value>
		public override string Name { get {return string.Format("project {0}", prj.Name);}}

		#endregion

		#region Overridden methods.
		
		/// <summary>
		/// Scanns the project for the strings.
		/// </summary>
		/// <returns>Container with found strings.</returns>
		public override StringLiteralCollection GetResources()
		{
			// Scans the project's top-level items; recursion into folders follows the recursive
			// flag.
			return ScannRecurcive(prj.ProjectItems);
		}
		
		#endregion
	}
}
