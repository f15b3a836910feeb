/*
 * On the first Enter, reads one 32-bit touch-type value from the device and shows "NONE",
 * "Installed" or "UNKNOWN" in a read-only text box. The m_bOpen flag is set before the read, so
 * neither success nor failure causes a second attempt.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;	// for Marshal

namespace DeviceApiSample.Sources
{
	/// <summary>
	/// Summary description for aDeviceGetTouchType.
	/// </summary>
	public class aDeviceGetTouchType : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TextBox textBox;

		private bool m_bOpen = false;

		public aDeviceGetTouchType()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.Name = "aDeviceGetTouchType";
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

				IntPtr	ptr_touch_type;

				// The finally block frees this buffer on every path, including the early return
				// after a failed call.
				ptr_touch_type = Marshal.AllocHGlobal(4);
				try 
				{
					if (!api.aDeviceGetTouchType(ptr_touch_type))
					{
						ErrorResult.FuncError(this.Name);
						return;
					}

					int	m_touch_type;

					m_touch_type = Marshal.ReadInt32(ptr_touch_type);

					// Casting an int to an enum does not check the value, so any number other than
					// the two named members falls to the default case and shows "UNKNOWN".
					switch ((_TOUCH_TYPE_T) m_touch_type)
					{
						case _TOUCH_TYPE_T.TOUCH_TYPE_NONE:
							this.textBox.Text = "NONE";
							break;

						case _TOUCH_TYPE_T.TOUCH_TYPE_INSTALLED:
							this.textBox.Text = "Installed";
							break;

						default:
							this.textBox.Text = "UNKNOWN";
							break;
					}
				}

				finally 
				{
					Marshal.FreeHGlobal(ptr_touch_type);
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
            // aDeviceGetTouchType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.textBox);
            this.Name = "aDeviceGetTouchType";
            this.Size = new System.Drawing.Size(240, 200);
            this.Enter += new System.EventHandler(this.OnFocus);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
