using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DeviceApi;
using System.Runtime.InteropServices;

namespace DeviceApiSample.Sources
{
	/// <summary>
	/// Summary description for aKeybdGetKeymapID.
	/// </summary>
	public class aKeybdGetKeymapID : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Ensures the keymap ID is read once, on first focus.
		/// </summary>
		private bool m_bOpen = false;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox textBox;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// textBox
			// 
			this.textBox.Location = new System.Drawing.Point(50, 80);
			this.textBox.Name = "textBox";
			this.textBox.ReadOnly = true;
			this.textBox.Size = new System.Drawing.Size(140, 24);
			this.textBox.TabIndex = 0;
			// 
			// aKeybdGetKeymapID
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.textBox);
			this.Name = "aKeybdGetKeymapID";
			this.Size = new System.Drawing.Size(240, 200);
			this.Enter += new System.EventHandler(this.OnFocus);
			this.ResumeLayout(false);
		}
		#endregion

		public aKeybdGetKeymapID()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// UserControl name
			this.Name = "aKeybdGetKeymapID";
		}

		#region OnControl Event
		private void OnFocus(object sender, System.EventArgs e)
		{
			if( false == m_bOpen )
			{
				m_bOpen = true;
				CDeviceApi api = new CDeviceApi();

				if( null == api )
				{
					ErrorResult.ParamError(Name);
					return;
				}

				// 64-byte buffer for a UTF-16 string, at most 31 characters plus terminator; the
				// device must null-terminate it within that size.
				IntPtr pKeyID = Marshal.AllocHGlobal(64);
				// Receives a numeric keymap ID the call requires, though only the string is shown.
				IntPtr pKeymapID = Marshal.AllocHGlobal(sizeof(UInt32));

				try
				{
					if( false == api.aKeybdGetKeymapID(pKeyID, pKeymapID) )
					{
						ErrorResult.FuncError(Name);
						return;
					}
					textBox.Text = Marshal.PtrToStringUni(pKeyID);
				}
				finally
				{
					Marshal.FreeHGlobal(pKeyID);
					Marshal.FreeHGlobal(pKeymapID);
				}
				
			}// end if
		}// end OnFocus()
		#endregion

	}
}
