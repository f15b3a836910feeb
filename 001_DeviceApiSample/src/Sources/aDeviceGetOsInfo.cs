/*
 * Shows OS image information from the device API. On the control's first Enter event, OnFocus
 * fills a 40-byte unmanaged buffer through aDeviceGetOsInfo and marshals it into IMAGEINFO_T. It
 * then writes the version (Major.Minor plus an optional two-character suffix from Distri) into
 * textBox and the Month/Day/Year fields into textBox2.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Runtime.InteropServices;

namespace DeviceApiSample.Sources
{
    public class aDeviceGetOsInfo : System.Windows.Forms.UserControl
    {
    	private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox textBox;
        private System.Windows.Forms.TextBox textBox2;

        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing);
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
			// aDeviceGetOsInfo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.textBox);
			this.Controls.Add(this.textBox2);
			this.Name = "aDeviceGetOsInfo";
            this.Size = new System.Drawing.Size(240, 200);
            this.Enter += new System.EventHandler(this.OnFocus);
			this.ResumeLayout(false);
		}

		#endregion

        /// <summary>
        /// Starts false and is only ever set to true, in OnFocus.
        /// </summary>
        private bool m_bOpen;

        public aDeviceGetOsInfo()
        {
            this.InitializeComponent();
            this.Name = "aDeviceGetOsInfo";
        }


        /// <summary>
        /// Queries only on the first Enter. m_bOpen is set before the call, so a failed query is
        /// not retried.
        /// </summary>
        private void OnFocus(System.Object sender, System.EventArgs e)
        {

            if (m_bOpen == false)
            {
                m_bOpen = true;

                DeviceApi.CDeviceApi wrapper = new DeviceApi.CDeviceApi();

                if (wrapper == null)
                {
                    ErrorResult.ParamError(this.Name);
                    return;
                }

                // 40 bytes are allocated for the structure the API fills; PtrToStructure below
                // reads it using IMAGEINFO_T's layout.
                IntPtr pImageInfo = Marshal.AllocHGlobal(40);     // IMAGEINFO_T

                try
                {
                    if (wrapper.aDeviceGetOsInfo(pImageInfo) == false)
                    {
                        ErrorResult.FuncError(this.Name);
                        return;
                    }

                    IMAGEINFO_T imageinfo = new IMAGEINFO_T();
                    imageinfo = (IMAGEINFO_T)Marshal.PtrToStructure(pImageInfo, typeof(IMAGEINFO_T));

                    // Example: Major 6 and Minor 5 give "06.05 "; the trailing space separates the
                    // optional suffix.
                    textBox.Text = string.Format("{0:D2}.", imageinfo.Major);
                    textBox.Text += string.Format("{0:D2} ", imageinfo.Minor);

                    if (imageinfo.Distri != 0)
                    {
                        // The suffix comes from Distri: the low byte becomes the first char and
                        // the bits above it the second, so 0x4241 gives "AB"; a zero Distri adds
                        // nothing.
                        char[] arch = new char[2];
                        arch[0] = System.Convert.ToChar(imageinfo.Distri & 0xFF);
                        arch[1] = System.Convert.ToChar((imageinfo.Distri >> 8));

                        textBox.Text += arch[0];
                        textBox.Text += arch[1];
                    }

                    // Month is not padded, Day is padded to two digits and Year is written as
                    // stored, with slashes between them.
                    textBox2.Text = string.Format("{0}/", imageinfo.Month);
                    textBox2.Text += string.Format("{0:D2}/", imageinfo.Day);
                    textBox2.Text += string.Format("{0}", imageinfo.Year);

                }
                finally
                {
                    Marshal.FreeHGlobal(pImageInfo);
                }
            }
        }
    }
}
