using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DeviceApi;


namespace DeviceApiSample.Sources
{
	/// <summary>
	/// Summary description for aDeviceGetManufactureDate.
	/// </summary>
	public partial class aDeviceGetManufactureDate : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox textBox;

		/// <summary>
		/// The other info screens set this on their first Enter so the device is queried only
		/// once.
		/// </summary>
		private bool m_bOpen = false;	// for performance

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
			// aDeviceGetManufactureDate
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.textBox);
			this.Name = "aDeviceGetManufactureDate";
			this.Size = new System.Drawing.Size(240, 200);
			this.Enter += new System.EventHandler(this.OnFocus);
			this.ResumeLayout(false);
		}
		#endregion

		public aDeviceGetManufactureDate()
		{
			// Must come first: it creates the text box and subscribes OnFocus to Enter.
			InitializeComponent();
			this.Name = "aDeviceGetManufactureDate";
		}

	}
}
