/*
 * A fixed-size modal About form that shows the product's full name, a fixed description and an
 * evaluation message, all taken from the shared LocalizerShell instance, next to a logo loaded
 * from the form's resources. The constructor first builds the controls and then fills the labels.
 * The OK button closes the form, and the link label opens a new mail message whose subject is the
 * product name.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;

namespace LanveNix.VS.Commands
{
	/// <summary>
	/// Displays information about the product.
	/// </summary>
	public class AboutDialog : Form
	{	
		#region Constructors and Destructors
		/// <summary>
		/// Initializes a new instance of the <see cref="AboutDialog"/> class.
		/// </summary>
		public AboutDialog()
		{
			// This must run before the label assignments below, because the label fields are null
			// until it creates them.
			InitializeComponent();

			lblProductName.Text = LocalizerShell.Instance.ProductFullName;
			lblProductDescription.Text = "Localizer tools for Microsoft Visual Studio 2003."
				+ "\r\n\r\nCopyright © 2005-2006 Contoso Software";
			lblEvaluation.Text = LocalizerShell.Instance.GetEvaluationMessage();
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Initializes <see cref="AboutDialog"/> components.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AboutDialog));
			this.pcbLogo = new System.Windows.Forms.PictureBox();
			this.lblProductName = new System.Windows.Forms.Label();
			this.lblProductDescription = new System.Windows.Forms.Label();
			this.lnkSupport = new System.Windows.Forms.LinkLabel();
			this.btnOk = new System.Windows.Forms.Button();
			this.lblEvaluation = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pcbLogo
			// 
			this.pcbLogo.Image = ((System.Drawing.Image)(resources.GetObject("pcbLogo.Image")));
			this.pcbLogo.Location = new System.Drawing.Point(16, 16);
			this.pcbLogo.Name = "pcbLogo";
			this.pcbLogo.Size = new System.Drawing.Size(40, 40);
			this.pcbLogo.TabIndex = 0;
			this.pcbLogo.TabStop = false;
			// 
			// lblProductName
			// 
			this.lblProductName.Location = new System.Drawing.Point(64, 16);
			this.lblProductName.Name = "lblProductName";
			this.lblProductName.Size = new System.Drawing.Size(256, 16);
			this.lblProductName.TabIndex = 1;
			// 
			// lblProductDescription
			// 
			this.lblProductDescription.Location = new System.Drawing.Point(64, 48);
			this.lblProductDescription.Name = "lblProductDescription";
			this.lblProductDescription.Size = new System.Drawing.Size(256, 48);
			this.lblProductDescription.TabIndex = 2;
			// 
			// lnkSupport
			// 
			this.lnkSupport.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.lnkSupport.Location = new System.Drawing.Point(5, 143);
			this.lnkSupport.Name = "lnkSupport";
			this.lnkSupport.Size = new System.Drawing.Size(100, 16);
			this.lnkSupport.TabIndex = 3;
			this.lnkSupport.TabStop = true;
			this.lnkSupport.Text = "Contoso Software";
			this.lnkSupport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSupport_LinkClicked);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnOk.Location = new System.Drawing.Point(247, 136);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(72, 23);
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// lblEvaluation
			// 
			this.lblEvaluation.Location = new System.Drawing.Point(64, 111);
			this.lblEvaluation.Name = "lblEvaluation";
			this.lblEvaluation.Size = new System.Drawing.Size(256, 17);
			this.lblEvaluation.TabIndex = 5;
			// 
			// AboutDialog
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(330, 165);
			this.Controls.Add(this.lblEvaluation);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.lnkSupport);
			this.Controls.Add(this.lblProductDescription);
			this.Controls.Add(this.lblProductName);
			this.Controls.Add(this.pcbLogo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About ";
			this.ResumeLayout(false);
		}
		#endregion

		#region Private Event Handlers
		/// <summary>
		/// Closes the dialog.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Opens a new mail message for reporting problems.
		/// </summary>
		private void lnkSupport_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Spaces become %20 so the subject survives inside the mailto URI; only spaces are
			// replaced. Process.Start passes the URI to the shell's default mail handler.
			Process.Start(string.Format("mailto:support@contoso.example?subject={0}",
				LocalizerShell.Instance.ProductFullName.Replace(" ", "%20")));
		}
		#endregion

		#region Private Members
		private System.Windows.Forms.Label lblProductName;
		private System.Windows.Forms.Label lblProductDescription;
		private System.Windows.Forms.LinkLabel lnkSupport;
		private System.Windows.Forms.PictureBox pcbLogo;
		private System.Windows.Forms.Label lblEvaluation;
		private System.Windows.Forms.Button btnOk;
		#endregion
	}
}
