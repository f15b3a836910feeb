/*
 * Reads the model number from the device once, when the control is first entered, and shows it
 * read-only. aDeviceGetModelNumber fills a 260-byte unmanaged buffer whose size it is told. Then
 * 64 bytes of it are copied to managed memory and decoded with Encoding.Default. The buffer is
 * released in finally whether the call fails or not.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DeviceApiSample.Sources
{
    public class aDeviceGetModelNumber : System.Windows.Forms.UserControl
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
            this.Name = "aDeviceGetModelNumber";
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
        public aDeviceGetModelNumber()
        {
            InitializeComponent();
            this.Name = "aDeviceGetModelNumber";
        }
 
        
        private void OnFocus(object sender, System.EventArgs e)
        {
            if (!m_bOpen)
            {
                // The flag is raised first, so the read happens at most once per control, even
                // after a failure.
                m_bOpen = true;

                DeviceApi.CDeviceApi oDeviceAPI = new DeviceApi.CDeviceApi();
                if (oDeviceAPI == null)
                {
                    ErrorResult.ParamError(this.Name);
                    return;
                }

				IntPtr pData = Marshal.AllocHGlobal(260);

				try
				{
					// The 260 passed must stay equal to the allocation size above.
					if (!oDeviceAPI.aDeviceGetModelNumber(pData, 260))
					{
						ErrorResult.FuncError(this.Name);
						return;
					}

					byte[] dest = new byte[128];
					// Only the first 64 of the 260 bytes ever reach the text box.
					Marshal.Copy(pData, dest, 0, 64);
			
					textBox.Text = Encoding.Default.GetString(dest, 0, 64);
				}
				finally
				{
					Marshal.FreeHGlobal(pData);
				}
            }
        }
        private TextBox textBox;
        private bool m_bOpen;
    }
}
