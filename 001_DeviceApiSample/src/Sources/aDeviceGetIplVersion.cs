/*
 * On its first Enter, this control reads an IMAGEINFO_T record from the device API into a 40-byte
 * unmanaged buffer. It shows the image version in the upper text box and the image date in the
 * lower one. The version is a two-digit major number, a dot and a two-digit minor number, followed
 * by an optional two-character tag taken from Distri. A failed call is reported through
 * ErrorResult and leaves both boxes empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DeviceApi; 
using System.Runtime.InteropServices; 

namespace DeviceApiSample.Sources
{
    public class aDeviceGetIplVersion : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox textBox;
        private System.Windows.Forms.TextBox textBox2;
		/// <summary>
		/// Set on the first Enter and never cleared, so the device is read only once.
		/// </summary>
		private bool m_bOpen = false;
	
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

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
		public aDeviceGetIplVersion()
		{
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

			// Replaces the Name set by the designer. This value labels any failure that
			// ErrorResult reports.
			this.Name = "aDeviceGetIplInfoVersion";
		}

        private void OnFocus(object sender, EventArgs e)
        {
            // Enter fires on every activation; the flag limits the device query to the first
            // one.
            if (m_bOpen == false)
            {
                m_bOpen = true;
                CDeviceApi api  = new CDeviceApi();
                if (api == null)
                {
                    ErrorResult.ParamError(this.Name);
                    return;
                }

                // The native call writes into this block and PtrToStructure reads IMAGEINFO_T from
                // it, so the marshaled size of the struct must fit in 40 bytes.
                IntPtr pInfo = Marshal.AllocHGlobal(40);
                try
                {
                    if (api.aDeviceGetIplInfo(pInfo) == false)
                    {
                        ErrorResult.FuncError(this.Name);
                        return;
                    }
                    IMAGEINFO_T info = (IMAGEINFO_T)Marshal.PtrToStructure(pInfo, typeof(IMAGEINFO_T));
                    // D2 pads to two digits, so Major 1 and Minor 5 give "01.05 ".
                    this.textBox.Text = String.Format("{0:D2}.", info.Major);
                    this.textBox.Text += String.Format("{0:D2} ", info.Minor);
                    // Distri holds two characters with the low byte first, and zero means no tag.
                    // For example, 0x4241 appends 'A' then 'B'.
                    if (info.Distri != 0)
                    {
                        char[] chstr = new Char[2];
                        chstr[0] = Convert.ToChar(info.Distri & 0xff);
                        chstr[1] = Convert.ToChar(info.Distri >> 8);
                        this.textBox.Text += chstr[0];
                        this.textBox.Text += chstr[1];
                    }

                    // Only the day is zero-padded, so month 3 and day 7 give "3/07/", followed by
                    // the unpadded year.
                    this.textBox2.Text = String.Format("{0}/", (info.Month));
                    this.textBox2.Text += String.Format("{0:D2}/", info.Day);
                    this.textBox2.Text += String.Format("{0}", info.Year);
                }
                finally
                {
                    Marshal.FreeHGlobal( pInfo );
                }
            }
        }


    }
}
