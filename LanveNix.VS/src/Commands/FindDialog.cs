/*
 * A base modal form for choosing find options, with a description label, three "don't search
 * strings in" checkboxes that start checked, and Find and Cancel buttons that return OK and
 * Cancel. Callers set Description, show the dialog and, on OK, read Options, which builds a new
 * FindOptions from the checkboxes. The More button toggles the options panel and shrinks or grows
 * the form by the panel's height.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LanveNix.VS.Commands
{
	/// <summary>
	/// 	<para>
	/// 		Represents a base form that user can use for inputing parameters for localization resource 
	/// 		finding.
	/// 	</para>
	/// </summary>
	class FindDialog : Form
	{
		#region Constructors and Destructors
		/// <summary>
		/// Initializes a new instance of the <see cref="FindDialog"/> class.
		/// </summary>
		public FindDialog()
		{
			InitializeComponent();
			Text = LocalizerShell.Instance.ProductName;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets or sets a value indicating the description of the string location for localization process.
		/// </summary>
		public string Description
		{
			get
			{
				return lblDescription.Text;
			}
			set
			{
				lblDescription.Text = value;
			}
		}

		/// <summary>
		/// 	<para>
		/// 		Gets a value indicating the options user has chosen for finding localziation resources.
		/// 	</para>
		/// </summary>
		public FindOptions Options
		{
			get
			{
				// The argument order is attributes, const fields, then InitializeComponent, which
				// matches the FindOptions constructor; each read builds a new object.
				return new FindOptions(chkAttributes.Checked, chkConstFields.Checked, chkInitComponents.Checked);
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// 	<para>
		/// 		Initilizes components for this instance of <see cref="FindDialog"/> class.
		/// 	</para>
		/// </summary>
		private void InitializeComponent()
		{
			lblDescription = new Label();
			pnlButtons = new Panel();
			btnMore = new Button();
			btnCancel = new Button();
			btnFind = new Button();
			pnlOptions = new Panel();
			grpIgnore = new GroupBox();
			chkInitComponents = new CheckBox();
			chkAttributes = new CheckBox();
			chkConstFields = new CheckBox();
			pnlButtons.SuspendLayout();
			pnlOptions.SuspendLayout();
			grpIgnore.SuspendLayout();
			SuspendLayout();
			//
			//
			// lblDescription
			//
			lblDescription.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
			lblDescription.FlatStyle = FlatStyle.System;
			lblDescription.Location = new System.Drawing.Point(16, 16);
			lblDescription.Name = "lblDescription";
			lblDescription.Size = new System.Drawing.Size(368, 23);
			lblDescription.TabIndex = 0;
			//
			//
			// pnlButtons
			//
			pnlButtons.Controls.Add(btnMore);
			pnlButtons.Controls.Add(btnCancel);
			pnlButtons.Controls.Add(btnFind);
			pnlButtons.Dock = DockStyle.Bottom;
			pnlButtons.Location = new System.Drawing.Point(0, 160);
			pnlButtons.Name = "pnlButtons";
			pnlButtons.Size = new System.Drawing.Size(394, 40);
			pnlButtons.TabIndex = 35;
			//
			//
			// btnMore
			//
			btnMore.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
			btnMore.FlatStyle = FlatStyle.System;
			btnMore.Location = new System.Drawing.Point(16, 8);
			btnMore.Name = "btnMore";
			btnMore.TabIndex = 36;
			btnMore.Text = "More >>";
			btnMore.Click += new EventHandler(this.btnMore_Click);
			//
			//
			// btnCancel
			//
			btnCancel.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.FlatStyle = FlatStyle.System;
			btnCancel.Location = new System.Drawing.Point(304, 8);
			btnCancel.Name = "btnCancel";
			btnCancel.TabIndex = 35;
			btnCancel.Text = "Cancel";
			//
			//
			// btnFind
			//
			btnFind.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
			btnFind.DialogResult = DialogResult.OK;
			btnFind.FlatStyle = FlatStyle.System;
			btnFind.Location = new System.Drawing.Point(224, 8);
			btnFind.Name = "btnFind";
			btnFind.TabIndex = 34;
			btnFind.Text = "Find";
			//
			//
			// pnlOptions
			//
			pnlOptions.Controls.Add(grpIgnore);
			pnlOptions.Dock = DockStyle.Bottom;
			pnlOptions.Location = new System.Drawing.Point(0, 48);
			pnlOptions.Name = "pnlOptions";
			pnlOptions.Size = new System.Drawing.Size(394, 112);
			pnlOptions.TabIndex = 36;
			//
			//
			// grpIgnore
			//
			grpIgnore.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
			grpIgnore.Controls.Add(chkInitComponents);
			grpIgnore.Controls.Add(chkAttributes);
			grpIgnore.Controls.Add(chkConstFields);
			grpIgnore.FlatStyle = FlatStyle.System;
			grpIgnore.Location = new System.Drawing.Point(8, 6);
			grpIgnore.Name = "grpIgnore";
			grpIgnore.Size = new System.Drawing.Size(376, 101);
			grpIgnore.TabIndex = 35;
			grpIgnore.TabStop = false;
			grpIgnore.Text = "Don't search strings in:";
			//
			//
			// chkInitComponents
			//
			chkInitComponents.Checked = true;
			chkInitComponents.CheckState = CheckState.Checked;
			chkInitComponents.FlatStyle = FlatStyle.System;
			chkInitComponents.Location = new System.Drawing.Point(16, 48);
			chkInitComponents.Name = "chkInitComponents";
			chkInitComponents.Size = new System.Drawing.Size(184, 24);
			chkInitComponents.TabIndex = 0;
			chkInitComponents.Text = "\"InitializeComponent\" method";
			//
			//
			// chkAttributes
			//
			chkAttributes.Checked = true;
			chkAttributes.CheckState = CheckState.Checked;
			chkAttributes.FlatStyle = FlatStyle.System;
			chkAttributes.Location = new System.Drawing.Point(16, 24);
			chkAttributes.Name = "chkAttributes";
			chkAttributes.TabIndex = 0;
			chkAttributes.Text = "Attributes";
			//
			//
			// chkConstFields
			//
			chkConstFields.Checked = true;
			chkConstFields.CheckState = CheckState.Checked;
			chkConstFields.FlatStyle = FlatStyle.System;
			chkConstFields.Location = new System.Drawing.Point(16, 72);
			chkConstFields.Name = "chkConstFields";
			chkConstFields.TabIndex = 0;
			chkConstFields.Text = "const fields";
			//
			//
			// FindDialog
			//
			AcceptButton = btnFind;
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			CancelButton = btnCancel;
			ClientSize = new System.Drawing.Size(394, 200);
			Controls.Add(pnlOptions);
			Controls.Add(pnlButtons);
			Controls.Add(lblDescription);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FindDialog";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			pnlButtons.ResumeLayout(false);
			pnlOptions.ResumeLayout(false);
			grpIgnore.ResumeLayout(false);
			ResumeLayout(false);
		}

		private void btnMore_Click(object sender, EventArgs e)
		{
			if (pnlOptions.Visible)
				HideOptions();
			else
				ShowOptions();
		}

		/// <summary>
		/// Hide more options.
		/// </summary>
		protected void HideOptions()
		{
			pnlOptions.Visible = false;
			// This takes the panel height (112 at design time) off the form, and ShowOptions adds
			// the same amount back, so the two calls must alternate or the form's size drifts.
			Height -= pnlOptions.Height;
			btnMore.Text = "More>>";
		}

		/// <summary>
		/// Shows more options.
		/// </summary>
		protected void ShowOptions()
		{
			pnlOptions.Visible = true;
			Height += pnlOptions.Height;
			btnMore.Text = "Less<<";
		}
		#endregion

		#region Private Members
		private Panel pnlButtons;
		private Button btnMore;
		private Button btnCancel;
		private Button btnFind;
		private Panel pnlOptions;
		private GroupBox grpIgnore;
		private CheckBox chkInitComponents;
		private CheckBox chkAttributes;
		private CheckBox chkConstFields;
		private Label lblDescription;
		#endregion
	}
}
