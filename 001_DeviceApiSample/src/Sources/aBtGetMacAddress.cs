/*
 * A read-only text box that shows the Bluetooth MAC address from CDeviceApi the first time the
 * control receives focus. The Enter event wired in InitializeComponent calls OnFocus. OnFocus sets
 * m_bOpen before the device call, so the lookup runs at most once per instance and is not repeated
 * after a failure.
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
	/// CDeviceApi 의 Sample Class
	/// </summary>
	public class aBtGetMacAddress : System.Windows.Forms.UserControl
	{
		private bool m_bOpen = false;

        private System.ComponentModel.IContainer components;
        private TextBox textBox;

        #region Constructor & Destructor
		public aBtGetMacAddress()
		{
			InitializeComponent();
			this.Name = "aBtGetMacAddress";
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

                // The 64-byte buffer holds UTF-16 text, room for 32 characters counting the
                // terminator; its byte length, 64, is written into the size cell before the call.
                IntPtr p = Marshal.AllocHGlobal(64);
                IntPtr p_inout_size = Marshal.AllocHGlobal(4);
                Marshal.WriteInt32(p_inout_size, 64);
				try
				{
                    if (!cs_api.aBtGetMacAddress(p, p_inout_size))
					{
                        ErrorResult.FuncError(this.Name);
						return;
					}

                    // PtrToStringUni reads the buffer as UTF-16 up to the first null character.
                    textBox.Text = Marshal.PtrToStringUni(p);
				}
				finally
				{
					Marshal.FreeHGlobal(p);
                    Marshal.FreeHGlobal(p_inout_size);
				}
			}
		}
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
            // aBtGetMacAddress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.textBox);
            this.Name = "aBtGetMacAddress";
            this.Size = new System.Drawing.Size(240, 200);

            this.Enter += new EventHandler(OnFocus);

            this.ResumeLayout(false);
		}
		#endregion
        #endregion
        #endregion
    }
}
