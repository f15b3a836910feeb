/*
 * Shows a device version in a read-only text box, fetched once, the first time the control is
 * entered. The number passed to the constructor decides the format. For 50 or 20 only the value
 * from aDeviceGetCpldVersion is shown. Otherwise aDeviceGetCpldMinorVersion is also called and the
 * box shows major.minor. Both calls write into one 4-byte unmanaged buffer that is freed on every
 * exit, and failures are reported through ErrorResult under the control's name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DeviceApiSample.Sources
{
    public class aDeviceGetCpldVersion : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;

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
            // UserControl1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.textBox);
            this.Name = "aDeviceGetCpldVersion";
            this.Size = new System.Drawing.Size(240, 200);
            this.Enter += new EventHandler(OnFocus);
            this.ResumeLayout(false);

        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        public aDeviceGetCpldVersion(uint dwVersion)
        {
            InitializeComponent();
            this.Name = "aDeviceGetCpldVersion";
            // Kept only to choose the display format in OnFocus.
            m_dwMajorVersion = dwVersion;
        }
 
        
        private void OnFocus(object sender, System.EventArgs e)
        {
            if (!m_bOpen)
            {
                // Set before any device call, so a failed read is not retried when the control is
                // entered again.
                m_bOpen = true;

                DeviceApi.CDeviceApi oDeviceAPI = new DeviceApi.CDeviceApi();
                if (oDeviceAPI == null)
                {
                    ErrorResult.ParamError(this.Name);
                    return;
                }

				IntPtr pData = Marshal.AllocHGlobal(4);

				try
				{
					if (!oDeviceAPI.aDeviceGetCpldVersion(pData))
					{
						ErrorResult.FuncError(this.Name);

						return;
					}

					int major = Marshal.ReadInt32(pData);

					// For example, version 20 with a reading of 3 shows just "3".
					if ((m_dwMajorVersion == 50) || (m_dwMajorVersion == 20))
					{
						textBox.Text = string.Format("{0}", major);
					}
					else
					{
						// Reuses pData, which works only because the major value was already read
						// out of it above.
						if (!oDeviceAPI.aDeviceGetCpldMinorVersion(pData))
						{
							ErrorResult.FuncError(this.Name);

							return;
						}

						int minor = Marshal.ReadInt32(pData);

						// Readings of 3 and 12 give "3.12".
						textBox.Text = string.Format("{0}.{1}", major, minor);
					}
				}
				finally
				{
					Marshal.FreeHGlobal(pData);
				}
            }
        }
        private TextBox textBox;
        private uint m_dwMajorVersion;
        private bool m_bOpen;
    }
}
