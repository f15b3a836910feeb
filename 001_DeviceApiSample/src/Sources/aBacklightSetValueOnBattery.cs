/*
 * Lets the user set the on-battery backlight level with a track bar ranging from 0 to 10. On the
 * first Enter, OnFocus disables the light sensor if the device reports it as supported, then loads
 * the device's current level into the track bar. After that, each change of the track bar value
 * writes the new level to the device through trackBar1_ValueChanged.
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
	/// Summary description for aBacklightSetValueOnBattery.
	/// </summary>
	public class aBacklightSetValueOnBattery : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TrackBar trackBar1;

		/// <summary>
		/// Set on the first Enter so the device is queried only once per control instance, even
		/// when that query fails.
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
			this.trackBar1 = new System.Windows.Forms.TrackBar();
			this.SuspendLayout();
			// 
			// trackBar1
			// 
			this.trackBar1.Location = new System.Drawing.Point(44, 79);
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Size = new System.Drawing.Size(152, 40);
			this.trackBar1.TabIndex = 1;
			this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
			// 
			// aBacklightSetValueOnBattery
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.trackBar1);
			this.Name = "aBacklightSetValueOnBattery";
			this.Size = new System.Drawing.Size(240, 200);
			this.Enter += new System.EventHandler(this.OnFocus);
			this.ResumeLayout(false);
		}
		#endregion

		public aBacklightSetValueOnBattery()
		{
			InitializeComponent();
			this.Name = "aBacklightSetValueOnBattery";
			// The level read in OnFocus must fall within 0..10, or the TrackBar.Value setter
			// throws ArgumentOutOfRangeException.
			trackBar1.Maximum = 10;
			trackBar1.Minimum = 0;
			trackBar1.LargeChange = 1;
			trackBar1.SmallChange = 1;
		}


		private void trackBar1_ValueChanged(object sender, System.EventArgs e)
		{
			CDeviceApi api = new CDeviceApi();

			if (api == null) {
				ErrorResult.ParamError(this.Name);
				return;
			}

			// Minimum is 0, so the value is never negative and the cast to uint keeps the number
			// unchanged.
			uint level = (uint) trackBar1.Value;

			if (!api.aBacklightSetValueOnBattery(level)) {
				ErrorResult.FuncError(this.Name);
				return;
			}
		}

		private void OnFocus(object sender, System.EventArgs e)
		{
			if (m_bOpen == false) {
				m_bOpen = true;

				CDeviceApi api = new CDeviceApi();
				if (api == null) {
					ErrorResult.ParamError(this.Name);
					return;
				}

				int Supported;
				IntPtr pSupported = Marshal.AllocHGlobal(4);
				api.aSensorSupported((uint)eSensor.SENSOR_LIGHT, pSupported);
				Supported=Marshal.ReadInt32(pSupported);
				Marshal.FreeHGlobal(pSupported);
				// The light sensor is disabled only when the device reports it as supported.
				if (Supported == 1)
				{
					api.aSensorSetEnable((uint)eSensor.SENSOR_LIGHT,0);
				}

				IntPtr pLevel = Marshal.AllocHGlobal(4);
				try {
					if (!api.aBacklightGetValueOnBattery(pLevel)) {
						ErrorResult.FuncError(this.Name);
						return;
					}

					int level = Marshal.ReadInt32(pLevel);
					// Assigning a different value raises ValueChanged, which writes the level just
					// read straight back to the device. A level equal to the current value, such
					// as 0 on first load, raises no event.
					trackBar1.Value = level;

				}
				finally {
					Marshal.FreeHGlobal(pLevel);
				}
			}
		}
	}
}
