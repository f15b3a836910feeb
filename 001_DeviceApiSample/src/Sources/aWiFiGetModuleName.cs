/*
 * A read-only text box that shows the Wi-Fi module name from CDeviceApi when the control first
 * gains focus. InitializeComponent hooks Enter to OnFocus. m_bOpen is set before the device call,
 * so the query runs at most once per instance whether or not it succeeds. Both unmanaged buffers
 * go to aWiFiGetModuleName and are freed in finally.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using DeviceApi;

namespace DeviceApiSample.Sources
{
	/// <summary> 
	/// DeviceApiSamNet 에서 사용하는 User Control Sample Class
	/// </summary>
	public class aWiFiGetModuleName : System.Windows.Forms.UserControl
	{
        private System.ComponentModel.IContainer components;
        private TextBox textBox;
        private bool m_bOpen = false;

		#region Constructor & Destructor
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer
		/// <summary> 
		/// Designer 지원에 필요한 메서드입니다.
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
            // aWiFiGetModuleName
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.textBox);
            this.Name = "aWiFiGetModuleName";
            this.Size = new System.Drawing.Size(240, 200);

            this.Enter += new EventHandler(OnFocus);

            this.ResumeLayout(false);
        }
        #endregion
		public aWiFiGetModuleName()
		{
			InitializeComponent();
			this.Name = "aWiFiGetModuleName";
		}
		#region Event handler
		private void OnFocus(object sender, System.EventArgs e)
		{
			if (!m_bOpen)
			{
				m_bOpen = true;
                CDeviceApi cs_api = new CDeviceApi();
                if (cs_api == null)
                {
                    ErrorResult.ParamError(this.Name);
                    return;
                }

                // The name buffer is 64 bytes, which PtrToStringUni reads as UTF-16 up to the
                // first null, so at most 31 characters plus the terminator fit.
                IntPtr pName = Marshal.AllocHGlobal(64);
                IntPtr p_size = Marshal.AllocHGlobal(4);
                try
                {
                    if (!cs_api.aWiFiGetModuleName(pName, p_size))
                    {
                        ErrorResult.FuncError(this.Name);
                        return;
                    }

                    textBox.Text = Marshal.PtrToStringUni(pName);
                }
                finally
                {
                    // Both allocations are released here, including on the return after a failed
                    // call.
                    Marshal.FreeHGlobal(pName);
                    Marshal.FreeHGlobal(p_size);
                }
			}
        }
		#endregion
	}
}
