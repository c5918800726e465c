using System.IO;

namespace LanveNix.VS.Commands
{
	/// <summary>
	/// Base class for commands working on the items selected in the development environment.
	/// </summary>
	class VSItemCommand : CommandBase
	{
		#region Constructors and Destructors
		/// <summary>
		/// Initializes a new instance of the <see cref="VSItemCommand"/> class.
		/// </summary>
		/// <param name="name">name of the command.</param>
		public VSItemCommand(string name) : base(name)
		{
		}
		#endregion

		#region Protected Properties
		/// <summary>
		/// Gets a value indicating whether there is a selection to work on.
		/// </summary>
		protected bool IsValid
		{
			get
			{
				// DTE is checked first, so SelectedItems is never read on a null environment.
				return DTE != null && DTE.SelectedItems != null;
			}
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Gets the parser provider for a file, based on its extension.
		/// </summary>
		/// <param name="file">file name.</param>
		/// <returns>the parser provider; or null if the file is not supported.</returns>
		protected ParserProvider GetParserProvider(string file)
		{
			// The extension keeps its leading dot; for example, "Form1.cs" gives ".cs". A null
			// result marks the file as unsupported.
			return Language.GetParserProvider(Path.GetExtension(file));
		}
		#endregion
	}
}
