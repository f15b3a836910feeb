/*
 * On the first Enter, reads an IMAGEINFO_T from the device and shows two lines. The first text box
 * gets a version string made of Major and Minor, followed by a two-character tag when Distri is
 * non-zero. The second text box gets a month/day/year date. The read runs only once, because
 * m_bOpen is set before the call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;	// for Marshal

namespace DeviceApiSample.Sources
{
	/// <summary>
	/// Summary description for aDeviceGetIplInfo.
	/// </summary>
	public class aDeviceGetIplInfo : System.Windows.Forms.UserControl
	{
		private bool m_bOpen = false;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TextBox textBox;
		private System.Windows.Forms.TextBox textBox2;

		public aDeviceGetIplInfo()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.Name = "aDeviceGetIplInfo";
		}

		private void OnFocus(object sender, EventArgs e)   
		{
			if (m_bOpen == false)
			{
				m_bOpen = true;
				
				DeviceApi.CDeviceApi api = new DeviceApi.CDeviceApi();
				if (api == null)
				{
					ErrorResult.ParamError(this.Name);
					return;
				}

				// PtrToStructure reads as many bytes as IMAGEINFO_T marshals to, so that struct
				// must fit in these 40 bytes.
				IntPtr ptr_iplinfo = Marshal.AllocHGlobal(40);
				try 
				{
					if (!api.aDeviceGetIplInfo(ptr_iplinfo))
					{
						ErrorResult.FuncError(this.Name);
						return;
					}

					IMAGEINFO_T image_info = (IMAGEINFO_T)Marshal.PtrToStructure(ptr_iplinfo, typeof(IMAGEINFO_T));   	

					// Major and Minor are zero-padded to two digits, so Major 1 and Minor 5 give
					// "01.05 ".
					this.textBox.Text = string.Format("{0:D2}.", image_info.Major);
					this.textBox.Text += string.Format("{0:D2} ", image_info.Minor);		

					if (image_info.Distri != 0)
					{
						char[] temp = new char[2];
						// The low byte becomes the first character and the next byte the second,
						// so 0x4241 appends "AB".
						temp[0] = Convert.ToChar(image_info.Distri & 0xFF);
						temp[1] = Convert.ToChar(image_info.Distri >> 8);
						this.textBox.Text += temp[0];
						this.textBox.Text += temp[1];
					}
					
					// Only the day is padded. Month 3, Day 7 and Year 15 give "3/07/15".
					this.textBox2.Text = string.Format("{0}/", image_info.Month);
					this.textBox2.Text += string.Format("{0:D2}/", image_info.Day);
					this.textBox2.Text += string.Format("{0}", image_info.Year);
				}

				finally 
				{
					Marshal.FreeHGlobal(ptr_iplinfo);
				}
			}
		}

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

		#region Component Designer generated code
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
            // aDeviceGetIplInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.textBox2);
            this.Name = "aDeviceGetIplInfo";
            this.Size = new System.Drawing.Size(240, 200);
            this.Enter += new System.EventHandler(this.OnFocus);
            this.ResumeLayout(false);
        }
		#endregion
	}
}
