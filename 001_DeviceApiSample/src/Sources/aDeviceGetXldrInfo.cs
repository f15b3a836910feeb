using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DeviceApi;
using System.Runtime.InteropServices;

namespace DeviceApiSample.Sources
{
	/// <summary>
	/// Summary description for aDeviceGetXldrInfo.
	/// </summary>
	public class aDeviceGetXldrInfo : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Ensures the boot loader info is read and formatted once, on first focus.
		/// </summary>
		private bool m_bOpen = false;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox textBox;
		private System.Windows.Forms.TextBox textBox2;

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
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// textBox
			// 
			this.textBox.Location = new System.Drawing.Point(50, 70);
			this.textBox.Name = "textBox";
			this.textBox.ReadOnly = true;
			this.textBox.Size = new System.Drawing.Size(140, 24);
			this.textBox.TabIndex = 0;
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(50, 100);
			this.textBox2.Name = "textBox2";
			this.textBox2.ReadOnly = true;
			this.textBox2.Size = new System.Drawing.Size(140, 24);
			this.textBox2.TabIndex = 0;
			// 
			// aDeviceGetSbootInfo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.textBox);
			this.Controls.Add(this.textBox2);
			this.Name = "aDeviceGetSbootInfo";
			this.Size = new System.Drawing.Size(240, 200);
			this.Enter += new System.EventHandler(this.OnFocus);
			this.ResumeLayout(false);
		}
		#endregion

		public aDeviceGetXldrInfo()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// UserControl name
			this.Name = "aDeviceGetXldrInfo";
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

				// 40 bytes are reserved for the info the device fills in, read back as
				// IMAGEINFO_T; the buffer must be at least that struct's size.
				IntPtr pStruct = Marshal.AllocHGlobal(40);

				try
				{
					if( false == api.aDeviceGetXldrInfo(pStruct) )
					{
						ErrorResult.FuncError(Name);
						return;
					}

					// marshal the struct
					IMAGEINFO_T info = (IMAGEINFO_T)Marshal.PtrToStructure(pStruct, typeof(IMAGEINFO_T));

					// Version text is zero-padded to two digits each, e.g. Major 1 and Minor 5
					// give "01.05 ".
					textBox.Text = string.Format("{0:D2}.", info.Major);
					textBox.Text += string.Format("{0:D2} ", info.Minor);

					// A nonzero Distri holds two ASCII characters, low byte first.
					if( info.Distri != 0 )
					{
						char[] data = new char[2];
						data[0] = Convert.ToChar(info.Distri & 0xff);
						data[1] = Convert.ToChar((info.Distri & 0xff00 ) >> 8);

						textBox.Text += data[0];
						textBox.Text += data[1];
					}		

					// Date shown as month/day/year with the day padded, e.g. 3/07/2010.
					textBox2.Text = string.Format("{0}/", info.Month );
					textBox2.Text += string.Format("{0:D2}/", info.Day );
					textBox2.Text += string.Format("{0}", info.Year);
				}
				finally
				{
					Marshal.FreeHGlobal(pStruct);
				}
				
			}// end if
		}// end OnFocus()

		#endregion
	}
}
