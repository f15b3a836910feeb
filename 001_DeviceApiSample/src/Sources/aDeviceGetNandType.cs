/*
 * Shows the device's NAND type as text the first time the control is entered. OnFocus reads one
 * 32-bit code into native memory. A switch over _NAND_TYPE_T turns that code into a fixed label,
 * and any other value shows "UNKNOWN". The m_bOpen flag limits the query to one per control
 * instance.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DeviceApi;
using System.Runtime.InteropServices;

namespace DeviceApiSample.Sources
{
	/// <summary>
	/// Summary description for aDeviceGetNandType.
	/// </summary>
	public class aDeviceGetNandType : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox textBox;

		/// <summary>
		/// Set before the query, so a failed read is not retried on later Enter events and the text
		/// box stays empty.
		/// </summary>
		private bool m_bOpen = false;	// for performance

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing && (components != null)) {
                components.Dispose();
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
			// aDeviceGetNandType
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.textBox);
			this.Name = "aDeviceGetNandType";
			this.Size = new System.Drawing.Size(240, 200);
			this.Enter += new System.EventHandler(this.OnFocus);
			this.ResumeLayout(false);
		}
		#endregion

		public aDeviceGetNandType()
		{
			InitializeComponent();
			this.Name = "aDeviceGetNandType";
		}

		/// <summary>
		/// Subscribed to Enter in InitializeComponent; only the first call queries the device.
		/// </summary>
		private void OnFocus(object sender, System.EventArgs e)
		{
			if (m_bOpen == false) {
				m_bOpen = true;
				CDeviceApi api = new CDeviceApi();

				if (api == null) {
					ErrorResult.ParamError(this.Name);
					return;
				}

				// Holds the single 32-bit code and is freed in the finally block, even after the
				// early return.
				IntPtr pNandType = Marshal.AllocHGlobal(4);
				try {
					if (!api.aDeviceGetNandType(pNandType)) {
						ErrorResult.FuncError(this.Name);
						return;
					}
					int NandType = Marshal.ReadInt32(pNandType);
					// Each case sets fixed display text only. To support a new code, add a case
					// here; otherwise that code shows as "UNKNOWN".
					switch(NandType) {           
						case (int)_NAND_TYPE_T.NAND_TYPE_NONE:
							textBox.Text = "NONE";
							break;          
						case (int)_NAND_TYPE_T.NAND_TYPE_K9F1G08:
							textBox.Text = "Samsung 128x8";
							break;
                        case (int)_NAND_TYPE_T.NAND_TYPE_K9F2G08:
                            textBox.Text = "Samsung 256x8";
                            break;
						case (int)_NAND_TYPE_T.NAND_TYPE_NAND01GR3B2B:
							textBox.Text = "Numonyx 128x8";
							break;
						case (int)_NAND_TYPE_T.NAND_TYPE_NAND02GR3B2C:
							textBox.Text = "Numonyx 256x8";
							break;
						case (int)_NAND_TYPE_T.NAND_TYPE_NAND01GR4B2B:
							textBox.Text = "Numonyx 128x16";
							break;
						case (int)_NAND_TYPE_T.NAND_TYPE_NAND02GR4B2C:
							textBox.Text = "Numonyx 256x16";
							break;
						case (int)_NAND_TYPE_T.NAND_TYPE_NAND04GW3B2D:
							textBox.Text = "Numonyx 512x8";
							break;
						case (int)_NAND_TYPE_T.NAND_TYPE_TC58NYG0S3EBAI4:
							textBox.Text = "Toshiba 128x8";
							break;
						case (int)_NAND_TYPE_T.NAND_TYPE_MT29F4G16:
							textBox.Text = "Micron 512x16";
							break;
						case (int)_NAND_TYPE_T.NAND_TYPE_MT29F8G16:
							textBox.Text = "Micron 1024x16";
							break;
						case (int)_NAND_TYPE_T.NAND_TYPE_MT29F1G16:
							textBox.Text = "Micron 128x16";
							break;
						case (int)_NAND_TYPE_T.NAND_TYPE_MT29F2G16:
							textBox.Text = "Micron 256x16";
							break;
						case (int)_NAND_TYPE_T.NAND_TYPE_TOSHIBA2GX16:
							textBox.Text = "Toshiba 256x16";
							break;
						case (int)_NAND_TYPE_T.NAND_TYPE_TC58NYG1S3EBAI5:
							textBox.Text = "Toshiba 256x8";
							break;
						case (int)_NAND_TYPE_T.NAND_TYPE_TC58NYG2S3EBAI5:
							textBox.Text = "Toshiba 512x8";
							break;
						case (int)_NAND_TYPE_T.NAND_TYPE_TC58NVG2S3EBAI5:
							textBox.Text = "Toshiba 512x8 (3.3V)";
							break;

						// Any value not matched by a case above lands here.
						default:
							textBox.Text = "UNKNOWN";
							break;
					}
				}
				finally {
					Marshal.FreeHGlobal(pNandType);
				}
			}
		}
	}
}
