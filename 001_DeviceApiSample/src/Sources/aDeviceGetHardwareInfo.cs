/*
 * On its first Enter event, this control asks the device API for the Bluetooth, wireless LAN and
 * wireless WAN radio types and writes one line per radio to a read-only multiline text box. All
 * three queries share one 4-byte unmanaged buffer. Each query writes a raw int into the buffer,
 * and the code reads that int back and matches it against a radio enum. Before each query the
 * control's Name is changed, so ErrorResult reports the query that failed. The first query
 * replaces the text and later ones append to it. A failed query stops the sequence but leaves the
 * lines already written.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DeviceApi; 
using System.Runtime.InteropServices; 

namespace DeviceApiSample.Sources
{
    public class aDeviceGetHardwareInfo : System.Windows.Forms.UserControl
    {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox textBox;
		/// <summary>
		/// Set on the first Enter and never reset, so the queries run at most once per control
		/// instance.
		/// </summary>
		private bool m_bOpen = false;

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.textBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBox
            // 
            this.textBox.Location = new System.Drawing.Point(30, 49);
            this.textBox.Multiline = true;
            this.textBox.Name = "textBox";
            this.textBox.ReadOnly = true;
            this.textBox.Size = new System.Drawing.Size(180, 90);
            this.textBox.TabIndex = 0;
            // 
            // aDeviceGetHardwareInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.textBox);
            this.Name = "aDeviceGetHardwareInfo";
            this.Size = new System.Drawing.Size(240, 200);
            this.Enter += new System.EventHandler(this.OnFocus);
            this.ResumeLayout(false);

        }
        #endregion

		public aDeviceGetHardwareInfo()
		{
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

			// Replaces the Name set by the designer, because OnFocus passes Name to ErrorResult
			// and the first query is the Bluetooth one.
			this.Name = "aDeviceGetBluetoothType";
		}

        /// <summary>
        /// Wired to Enter in InitializeComponent and runs the queries in a fixed order: Bluetooth,
        /// then WLAN, then WWAN.
        /// </summary>
        private void OnFocus(object sender, EventArgs e)
        {
            // Enter fires repeatedly; the flag keeps the three queries to a single run.
            if (m_bOpen == false)
            {
                // The flag is set before any query, so a query that fails is not tried again on a
                // later Enter.
                m_bOpen = true;
                CDeviceApi api = new CDeviceApi();
                if (api == null)
                {
                    ErrorResult.ParamError(this.Name);
                    return;
                }

                // One buffer is reused by all three calls, and each native call overwrites the int
                // that the previous one left.
                IntPtr pType = Marshal.AllocHGlobal( 4 );
                try
                {
                    // bluetooth
                    if (api.aDeviceGetBluetoothType(pType) == false)
                    {
                        // Returning here still runs the finally block, and the text box keeps
                        // nothing from this query.
                        ErrorResult.FuncError(this.Name);
                        return;
                    }
                    int type = Marshal.ReadInt32(pType);
                    // Any value that is not one of the listed members goes to the default branch
                    // and shows as Unknown.
                    switch ((_RADIO_BLUETOOTH_T)type)
                    {
                        case _RADIO_BLUETOOTH_T.RADIO_BLUETOOTH_NONE:
                            // Plain assignment, so this line replaces any earlier text and the
                            // later radios append after it.
                            this.textBox.Text = "Bluetooth: None\r\n";
                            break;
                        case _RADIO_BLUETOOTH_T.RADIO_BLUETOOTH_CSR_BlueCore4ROM:
                            this.textBox.Text = "Bluetooth: CSR Bluecore4ROM\r\n";
                            break;
                        case _RADIO_BLUETOOTH_T.RADIO_BLUETOOTH_TI:
                            this.textBox.Text = "Bluetooth: TI\r\n";
                            break;
                        default:
                            this.textBox.Text = "Bluetooth: Unknown\r\n";
                            break;
                    }

                    // Renamed before the WLAN call so that a failure is reported under this
                    // query's name. The name stays set after the method returns.
                    this.Name = "aDeviceGetWlanType";

                    // wireless lan
                    if (api.aDeviceGetWlanType(pType) == false)
                    {
                        ErrorResult.FuncError(this.Name);
                        return;
                    }
                    type = Marshal.ReadInt32(pType);
                    switch ((_RADIO_WIFI_T)type)
                    {
                        case _RADIO_WIFI_T.RADIO_WIFI_NONE:
                            this.textBox.Text += "WiFi: None\r\n";
                            break;
                        case _RADIO_WIFI_T.RADIO_WIFI_USI_SD8686_SDIO:
                            this.textBox.Text += "WiFi: USI SD8686 SDIO\r\n";
                            break;
                        case _RADIO_WIFI_T.RADIO_WIFI_SUMMIT:
                            this.textBox.Text += "WiFi: SUMMIT\r\n";
                            break;
                        case _RADIO_WIFI_T.RADIO_WIFI_JORJIN:
                            this.textBox.Text += "WiFi: JORJIN\r\n";
                            break;
                        default:
                            this.textBox.Text += "WiFi: Unknown\r\n";
                            break;
                    }

                    // Renamed in the same way for the WWAN query.
                    this.Name = "aDeviceGetWwanType";


                    // wireless wan
                    if (api.aDeviceGetWwanType(pType) == false)
                    {
                        ErrorResult.FuncError(this.Name);
                        return;
                    }
                    type = Marshal.ReadInt32(pType);
                    switch ((_RADIO_GSM_T)type)
                    {
                        case _RADIO_GSM_T.RADIO_GSM_NONE:
                            this.textBox.Text += "GSM: None\r\n";
                            break;
                        case _RADIO_GSM_T.RADIO_GSM_HC25:
                            this.textBox.Text += "GSM: HC25\r\n";
                            break;
                        case _RADIO_GSM_T.RADIO_GSM_PH8:
                            this.textBox.Text += "GSM: PH8\r\n";
                            break;
                        default:
                            this.textBox.Text += "GSM: Unknown\r\n";
                            break;
                    }
                }
                finally
                {
                    // Frees the buffer on every path, including the early returns.
                    Marshal.FreeHGlobal(pType);
                }


            }
        }

    }
}
