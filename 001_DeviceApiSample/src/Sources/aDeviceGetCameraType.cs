/*
 * Shows the device's camera type in a read-only text box. The first time the control gets focus
 * through its Enter event, it asks the device API for a type code, maps each known code to a name
 * and anything else to UNKNOWN, and frees the buffer in every case. m_bOpen keeps later focus
 * events from running the query again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using DeviceApi;

namespace DeviceApiSample.Sources
{
	public class aDeviceGetCameraType : System.Windows.Forms.UserControl
	{
		private bool m_bOpen = false;	// OPENしたか

		#region Windows フォーム デザイナ で生成されたコード

	   /// <summary> 
	   /// 必要なデザイナ変数です。
	   /// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TextBox textBox;
		#endregion

		#region "コンストラクタ"
		public aDeviceGetCameraType()
		{
			InitializeComponent();
			this.Name = "aDeviceGetCameraType";
		}
		#endregion

		#region "終了"
		private void OnFocus(object sender, System.EventArgs e)
		{
			// The flag is set before the query runs, so a query that fails is not retried on a
			// later focus.
			if( m_bOpen == true )
				return;

			m_bOpen = true;

			CDeviceApi api = new CDeviceApi();
			if( api == null ){
				ErrorResult.ParamError( this.Name );
				return;
			}

			// Four bytes receive the 32-bit camera type code.
			IntPtr lpCameraType = Marshal.AllocHGlobal( 4 );    //領域確保
			try {
				// On failure the error is reported and the text box keeps its empty default, while
				// finally still frees the buffer.
				if( !api.aDeviceGetCameraType( lpCameraType ) ) {
					ErrorResult.FuncError( this.Name );
					return;
				}

				int type = Marshal.ReadInt32(lpCameraType);
				switch( (_CAMERA_TYPE_T)type ){
				case _CAMERA_TYPE_T.CAMERA_TYPE_NONE:
					this.textBox.Text = "NONE";
					break;
				case _CAMERA_TYPE_T.CAMERA_TYPE_OV3640:
					this.textBox.Text = "OV3640";
					break;
				case _CAMERA_TYPE_T.CAMERA_TYPE_MT9T111:
					this.textBox.Text = "MT9T111";
					break;
				case _CAMERA_TYPE_T.CAMERA_TYPE_S5K4ECGX:
					this.textBox.Text = "S5K4ECGX";
					break;
				default:
					this.textBox.Text = "UNKNOWN";
					break;
				}
			}
			finally {
				Marshal.FreeHGlobal(lpCameraType);
			}
		}
		#endregion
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

		#region コンポーネント デザイナで生成されたコード 
		private void InitializeComponent()
		{
			this.textBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			this.textBox.Location = new System.Drawing.Point(50, 80);
			this.textBox.Name = "textBox";
			this.textBox.ReadOnly = true;
			this.textBox.Size = new System.Drawing.Size(140, 23);
			this.textBox.TabIndex = 0;
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.Controls.Add(this.textBox);
			this.Name = "aDeviceGetCameraType";
			this.Size = new System.Drawing.Size(240, 200);
			this.Enter += new System.EventHandler(this.OnFocus);

			this.ResumeLayout(false);

		}
		#endregion
	}
}
