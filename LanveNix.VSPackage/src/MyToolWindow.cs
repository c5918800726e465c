using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.VSIP;
using Microsoft.VisualStudio.VSIP.Helper;
using VSMSG = Microsoft.VisualStudio.OLE.Interop.MSG;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace LanveNix.VS
{
	/// <summary>
	/// This CLSID identifies the pane class and is separate from the persistence slot GUID in
	/// GuidList.WindowPersistance.
	/// </summary>
	[
	Guid("15f4b753-22bf-4bcf-bf62-b83bf40fd5e1"),    // CLSID for our Tool window
	]
	public class MyToolWindow : UserControl, IVsWindowPane
	{
	    public MyToolWindow()
		{
			InitializeComponent();
			// The frame is set by the package after CreateToolWindow succeeds; until then it is
			// null.
			Frame = null;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button button1;
		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.Location = new System.Drawing.Point(40, 32);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 80);
            this.button1.TabIndex = 0;
            this.button1.Text = "Click Me!";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // MyToolWindow
            // 
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.Controls.Add(this.button1);
            this.Name = "MyToolWindow";
            this.ResumeLayout(false);

        }
		#endregion

		#region Handling of Wizard Generated Controls
		private void button1_Click(object sender, EventArgs e)
		{
			MessageBox.Show(this, string.Format("We are inside {0}.button1_Click()", this.ToString()), "My Tool Window");
		}
		#endregion

		// This is the interface that the shell uses to display our tool window in the right place.
		#region IVsWindowPane Members

		int IVsWindowPane.SetSite(IOleServiceProvider serviceProvider)
		{
			// The provider is stored but not otherwise used within this class.
			vsServiceProvider = serviceProvider;
			return VSConstants.S_OK;
		}

		int IVsWindowPane.TranslateAccelerator(VSMSG[] lpmsg)
		{
			// S_FALSE reports the message as not handled, so the shell keeps processing its own
			// accelerators.
			return VSConstants.S_FALSE;
		}

		int IVsWindowPane.SaveViewState(IStream pStream)
		{
			return VSConstants.S_OK;
		}

		int IVsWindowPane.LoadViewState(IStream pStream)
		{
			return VSConstants.S_OK;
		}

		/// <summary>
		/// This method is called by the Shell at the time of creation of our tool window.
		/// In this method we tell the shell what's the initial size of our tool window.
		/// </summary>
		/// <param name="size"></param>
		/// <returns></returns>
		int IVsWindowPane.GetDefaultSize(SIZE[] size)
		{
			// Guards against an empty array from the shell; the default size is then left unset.
			if (size.Length >= 1)
			{
				size[0].cx = 150;
				size[0].cy = 150;
			}
			return VSConstants.S_OK;
		}

		/// <summary>
		/// This method is called by the Shell to tell us to create our window pane.
		/// </summary>
		/// <param name="hwndParent"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="cx"></param>
		/// <param name="cy"></param>
		/// <param name="hwnd"></param>
		/// <returns></returns>
		int IVsWindowPane.CreatePaneWindow(System.IntPtr hwndParent, int x, int y, int cx, int cy, out System.IntPtr hwnd)
		{
			// We need to set the parent of our user control. The parent of our Windows Forms user control
			// is a native windows window that is created by the shell.
			NativeMethods.SetParent(Handle, hwndParent);

			// We need to return the HWND of the window we created for our tool pane. The container
			// of our tool window will then reparent the window to the right place in the shell IDE.
			hwnd = Handle;

			// We need to resize our usercontrol since it is sitting in a native win32 window created by the shell.
			// If we don't resize our toolwindow usercontrol, we will end up seeing a gigantic trail of pixels 
			// (we will only see a corner of our toolwindow). This is because when we reparent a usercontrol, the shell
			// doesn't resize the usercontrol automatically - it doesn't know anything about our user control (that it
			// is a Windows Form user control for that matter).
			Size = new System.Drawing.Size(cx, cy);

			return VSConstants.S_OK;
		}

		/// <summary>
		/// This method is called by the shell to ask us to close the tool window pane.
		/// </summary>
		/// <returns></returns>
		int IVsWindowPane.ClosePane()
		{
			// Returns success without disposing the control, so the control may outlive the closed
			// pane.
			return VSConstants.S_OK;
		}

		/// <summary>
		/// The frame that owns this window.
		/// </summary>
		public IVsWindowFrame Frame
		{
			get { return windowFrame; }
			set { windowFrame = value; }
		}

		#endregion

		// The storage member variables
		private IVsWindowFrame windowFrame;
		private IOleServiceProvider vsServiceProvider;
	}
}
