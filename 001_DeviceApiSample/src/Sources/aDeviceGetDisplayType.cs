/*
 * Shows the device's display type as text the first time the control is entered. OnFocus reads one
 * 32-bit code from the device into native memory. A switch over _DISPPLAYTYPE_T maps that code to
 * a short label, with "UNKNOWN" for any other value. The m_bOpen flag limits this to one query per
 * control instance.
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
	/// Summary description for aDeviceGetDisplayType.
	/// </summary>
	public class aDeviceGetDisplayType : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox textBox;

		/// <summary>
		/// Set before the query, so a failed read is not retried on later Enter events and the box
		/// stays empty.
		/// </summary>
		private bool m_bOpen = false;	// for performance

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			// aDeviceGetDisplayType
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.textBox);
			this.Name = "aDeviceGetDisplayType";
			this.Size = new System.Drawing.Size(240, 200);
			this.Enter += new System.EventHandler(this.OnFocus);
			this.ResumeLayout(false);
		}
		#endregion

		public aDeviceGetDisplayType()
		{
			InitializeComponent();
			this.Name = "aDeviceGetDisplayType";
		}

		/// <summary>
		/// Subscribed to Enter in InitializeComponent; only the first call does any work.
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

				// Freed in the finally block on every path, including the early return after a
				// failed query.
				IntPtr pDisplayType = Marshal.AllocHGlobal(4);
				try {
					if (!api.aDeviceGetDisplayType(pDisplayType)) {
						ErrorResult.FuncError(this.Name);
						return;
					}

					int DisplayType = Marshal.ReadInt32(pDisplayType);
					// Several codes share one label; for example, "VGA" and "QVGA" each stand for
					// two different codes. The shown text therefore does not always identify the
					// exact code that was read.
					switch(DisplayType) {           
					case (int)_DISPPLAYTYPE_T.DISPLAY_TYPE_NONE:
						textBox.Text = "NONE";
						break;          
					case (int)_DISPPLAYTYPE_T.DISPLAY_TYPE_TRULY_PM60:
						textBox.Text = "TRULY";
						break;          
					case (int)_DISPPLAYTYPE_T.DISPLAY_TYPE_TRULY_OCTANT:
						textBox.Text = "TRULY";
						break;          
					case (int)_DISPPLAYTYPE_T.DISPLAY_TYPE_TRULY_PM450_QVGA:
						textBox.Text = "QVGA";
						break;          
					case (int)_DISPPLAYTYPE_T.DISPLAY_TYPE_TRULY_PM450_VGA:
						textBox.Text = "VGA";
						break;          
					case (int)_DISPPLAYTYPE_T.DISPLAY_TYPE_TOPOLY_D6100:
						textBox.Text = "TOPOLY";
						break;          
					case (int)_DISPPLAYTYPE_T.DISPLAY_TYPE_TRULY_D6100:
						textBox.Text = "TRULY (HX8347-D)";
						break;          
					case (int)_DISPPLAYTYPE_T.DISPLAY_TYPE_TRULY_D6100_28_HX8347_I:
						textBox.Text = "TRULY (HX8347-I)";
						break;          
					case (int)_DISPPLAYTYPE_T.DISPLAY_TYPE_TOPOLY_D6500:
						textBox.Text = "TOPOLY";
						break;          
					case (int)_DISPPLAYTYPE_T.DISPLAY_TYPE_LG_D6500:
						textBox.Text = "LG";
						break;          
					case (int)_DISPPLAYTYPE_T.DISPLAY_TYPE_TRULY_D6500:
						textBox.Text = "TRULY";
						break;
					case (int)_DISPPLAYTYPE_T.DISPLAY_TYPE_FINETECH_D6500:
						textBox.Text = "FINETECH";
						break;
					case (int)_DISPPLAYTYPE_T.DISPLAY_TYPE_ITUS_D6100:
						textBox.Text = "ITUS";
						break;
					case (int)_DISPPLAYTYPE_T.DISPLAY_TYPE_PDS_D6100:
						textBox.Text = "PDS";
						break;
					case (int)_DISPPLAYTYPE_T.DISPLAY_TYPE_CASIO_27H2N25XTC:
						textBox.Text = "CASIO";
						break;
					case (int)_DISPPLAYTYPE_T.DISPLAY_TYPE_TRULY_PM255:
						textBox.Text = "TRULY";
						break;
					case (int)_DISPPLAYTYPE_T.DISPLAY_TYPE_TRULY_D6510_VGA:
						textBox.Text = "VGA";
						break;
					case (int)_DISPPLAYTYPE_T.DISPLAY_TYPE_TRULY_D6510_QVGA:
						textBox.Text = "QVGA";
						break;
					case (int)_DISPPLAYTYPE_T.DISPLAY_TYPE_ITS_PM200_OTM3225C_ILI9341V:
						textBox.Text = "OTM3225C(ILI9341V)";
						break;
					case (int)_DISPPLAYTYPE_T.DISPLAY_TYPE_ITS_PM200_OTM3225C_ILI9325C:
						textBox.Text = "OTM3225C(ILI9325C)";
						break;
					// Any value not matched by a case above lands here.
					default:
						textBox.Text = "UNKNOWN";
						break;
					}
				}
				finally {
					Marshal.FreeHGlobal(pDisplayType);
				}
			}
		}
	}
}
