/*
 * Fetches the device's date and time once, when the panel is first entered. aDeviceGetOsDateTime
 * fills an unmanaged block sized for one DATETIME. That block is copied into a managed DATETIME
 * whose fields are formatted into the text box. The block is freed in finally, including when the
 * call fails, and errors go to ErrorResult with the control's name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DeviceApiSample.Sources
{
    /// <summary>
    /// Panel that reads the device's date and time once, on first focus, into a read-only box.
    /// </summary>
    public class aDeviceGetOsDateTime : System.Windows.Forms.UserControl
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
            this.Name = "aDeviceGetOsDateTime";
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
        public aDeviceGetOsDateTime()
        {
            InitializeComponent();
            this.Name = "aDeviceGetOsDateTime";
        }
 
        
        private void OnFocus(object sender, System.EventArgs e)
        {
            if (!m_bOpen)
            {
                // Raised before the device call, so neither a success nor a failure is repeated on
                // later Enter events.
                m_bOpen = true;

                DeviceApi.CDeviceApi oDeviceAPI = new DeviceApi.CDeviceApi();
                if (oDeviceAPI == null)
                {
                    ErrorResult.ParamError(this.Name);
                    return;
                }

				// Holds one DATETIME (six UInt32); freed on every exit.
				IntPtr pDateTime = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(DATETIME)));

				try
				{
					if (!oDeviceAPI.aDeviceGetOsDateTime(pDateTime))
					{
						// Returning here still runs the finally, so the block is released.
						ErrorResult.FuncError(this.Name);
						return;
					}

					// PtrToStructure copies the fields out, so dt stays usable after the finally
					// frees the block.
					DATETIME dt = (DATETIME)Marshal.PtrToStructure(pDateTime, typeof(DATETIME));

					// Month/day/year as the other panels show dates, then the time, e.g.
					// "3/07/2010 09:05:00".
					textBox.Text = string.Format("{0}/{1:D2}/{2} {3:D2}:{4:D2}:{5:D2}",
						dt.dwMonth, dt.dwDay, dt.dwYear, dt.dwHour, dt.dwMinute, dt.dwSecond);
				}
				finally
				{
					Marshal.FreeHGlobal(pDateTime);
				}
            }
        }
        private TextBox textBox;
        private bool m_bOpen;
    }
}
