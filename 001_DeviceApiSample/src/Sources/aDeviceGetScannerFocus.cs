using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DeviceApi;
using DeviceApiSample;

namespace DeviceApiSample.Sources
{
	public partial class aDeviceGetScannerFocus : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The text box is read-only, so the user can only view the scanner details shown here.
		/// </summary>
		private System.Windows.Forms.TextBox textBox;
		/// <summary>
		/// m_bOpen is declared but is not read or set anywhere in this class.
		/// </summary>
		private bool m_bOpen; 

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			// aDeviceGetScannerFocus
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.textBox);
			this.Name = "aDeviceGetScannerFocus";
			this.Size = new System.Drawing.Size(240, 200);
			this.Enter += new System.EventHandler(this.OnFocus);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The designer code attaches OnFocus to Enter, so the details are fetched each time the
		/// control gains focus, not when it is built.
		/// </summary>
		public aDeviceGetScannerFocus()
		{
			// Required for Windows CE Form Designer support
			InitializeComponent();

			Name = "aDeviceGetScannerFocus";
			
		}		
	}
}
