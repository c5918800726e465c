using System.Drawing;
using System.Windows.Forms;

namespace LanveNix.VS.Commands
{
	/// <summary>
	/// 	<para>
	/// 		Represents a find dialog that lets user specific find options for find localization resources from
	/// 		a folder.
	/// 	</para>
	/// </summary>
	class FindFolderDialog : FindDialog
	{
		#region Constructors and Destructors
		/// <summary>
		/// Initializes a new instance of the <see cref="FindFolderDialog"/> class.
		/// </summary>
		public FindFolderDialog()
		{
			// This runs after the FindDialog constructor, so the base controls exist before the
			// check box is added. The extra 24 pixels of client height make room for it.
			InitializeComponent();
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// 	<para>
		/// 		Gets a value indicating whether user want to search in folder recursively.
		/// 	</para>
		/// </summary>
		public bool Recursive
		{
			get
			{
				// The default is true, because the check box starts checked.
				return chkRecursive.Checked;
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// 	<para>
		/// 		Initializes all the components of this instance of <see cref="FindFolderDialog"/>.
		/// 	</para>
		/// </summary>
		private void InitializeComponent()
		{
			this.chkRecursive = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// chkRecursive
			// 
			this.chkRecursive.Checked = true;
			this.chkRecursive.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkRecursive.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkRecursive.Location = new System.Drawing.Point(16, 44);
			this.chkRecursive.Name = "chkRecursive";
			this.chkRecursive.Size = new System.Drawing.Size(88, 24);
			this.chkRecursive.TabIndex = 38;
			this.chkRecursive.Text = "Recursive";
			// 
			// FindFolderDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(394, 224);
			this.Controls.Add(this.chkRecursive);
			this.Name = "FindFolderDialog";
			this.Controls.SetChildIndex(this.chkRecursive, 0);
			this.ResumeLayout(false);

		}
		#endregion

		#region Private Members
		private CheckBox chkRecursive;
		#endregion 
	}
}
