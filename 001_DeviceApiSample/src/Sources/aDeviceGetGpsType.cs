/*
 * Shows the device's GPS type in a read-only text box. The query runs once, on the first Enter
 * event, through a four-byte unmanaged buffer that is freed in every case. m_bOpen is set before
 * the query, so a failed query is not repeated on a later focus.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using DeviceApi;

namespace DeviceApiSample.Sources
{
	public class aDeviceGetGpsType : System.Windows.Forms.UserControl
	{
		private bool m_bOpen = false;	// OPENしたか

		#region Windows フォーム デザイナ で生成されたコード

	   /// <summary> 
	   /// 必要なデザイナ変数です。
	   /// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TextBox textBox;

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

		#region コンポーネント デザイナで生成されたコード 
		private void InitializeComponent()
		{
			this.textBox = new System.Windows.Forms.TextBox();

			this.SuspendLayout();
			this.textBox.Location = new System.Drawing.Point(50, 80);
			this.textBox.Name = "textBox";
			this.textBox.ReadOnly = true;
			this.textBox.Size = new System.Drawing.Size(140, 24);
			this.textBox.TabIndex = 0;

		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.Controls.Add(this.textBox);
			this.Name = "aDeviceGetGpsType";
			this.Size = new System.Drawing.Size(240, 200);
			this.Enter += new System.EventHandler(this.OnFocus);

			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region "コンストラクタ"
		public aDeviceGetGpsType()
		{
			InitializeComponent();
			this.Name = "aDeviceGetGpsType";
		}
		#endregion

		#region "終了"
		private void OnFocus(object sender, System.EventArgs e)
		{
			if( m_bOpen == true )
				return;

			m_bOpen = true;

			CDeviceApi api = new CDeviceApi();
			if( api == null ){
				ErrorResult.ParamError( this.Name );
				return;
			}

			// Four bytes hold the single 32-bit type code that the API writes back.
			IntPtr lpGps = Marshal.AllocHGlobal( 4 );    //領域確保
			try {
				// On failure the error is reported and the text box stays empty, while finally
				// still frees the buffer.
				if( !api.aDeviceGetGpsType( lpGps ) ) {
					ErrorResult.FuncError( this.Name );
					return;
				}

				// Two different codes both display as AGPS, and any code not listed shows UNKNOWN.
				int type = Marshal.ReadInt32(lpGps);
				switch( (_RADIO_GPS_T)type ){
				case _RADIO_GPS_T.RADIO_GPS_NONE:
					this.textBox.Text = "NONE";
					break;
				case _RADIO_GPS_T.RADIO_GPS_HC25:
					this.textBox.Text = "AGPS";
					break;
				case _RADIO_GPS_T.RADIO_GPS_PH8:
					this.textBox.Text = "AGPS";
					break;
				case _RADIO_GPS_T.RADIO_GPS_UBLOX7:
					this.textBox.Text = "u-blox7";
					break;
				case _RADIO_GPS_T.RADIO_GPS_OEM615:
					this.textBox.Text = "OEM615";
					break;
				default:
					this.textBox.Text = "UNKNOWN";
					break;
				}
				
			}
			finally {
				Marshal.FreeHGlobal(lpGps);
			}
			return;
		}
		#endregion
	}
}
