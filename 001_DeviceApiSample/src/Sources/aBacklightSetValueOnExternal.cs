/*
 * Lets the user set the external backlight level with a track bar ranging from 0 to 10. On the
 * first Enter, the light sensor is turned off if it is supported, and the current backlight level
 * is read into the bar. After that, every change of the bar's value is written back through
 * aBacklightSetValueOnExternal.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;	// for Marshal

namespace DeviceApiSample.Sources
{
	/// <summary>
	/// Summary description for aBacklightSetValueOnExternal.
	/// </summary>
	public class aBacklightSetValueOnExternal : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TrackBar trackBar1;
		
		/// <summary>
		/// Set on the first Enter before any device call, so a failed read is not retried on later
		/// Enters.
		/// </summary>
		private bool m_bOpen = false;

		public aBacklightSetValueOnExternal()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.Name = "aBacklightSetValueOnExternal";
			
			this.trackBar1.Maximum = 10;
			this.trackBar1.Minimum = 0;
			this.trackBar1.LargeChange = 1;
			this.trackBar1.SmallChange = 1;
		}

		private void trackBar1_ValueChanged(object sender, EventArgs e)  
		{
			DeviceApi.CDeviceApi api = new DeviceApi.CDeviceApi();
			if (api == null)
			{
				ErrorResult.ParamError(this.Name);
				return;
			}

			// The constructor limits the bar to 0 through 10, so the cast to uint never sees a
			// negative value.
			uint value = (uint) this.trackBar1.Value;
			if (!api.aBacklightSetValueOnExternal(value))
			{
				ErrorResult.FuncError(this.Name);
			}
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
				
				int nLightSupported = 0;
				IntPtr ptr_light_supported = Marshal.AllocHGlobal(4);
				// If the light sensor reports support, it is disabled before the backlight value is read.
				api.aSensorSupported((uint)eSensor.SENSOR_LIGHT,ptr_light_supported);
				nLightSupported =  Marshal.ReadInt32(ptr_light_supported);
				Marshal.FreeHGlobal(ptr_light_supported);
				if (nLightSupported == 1)
				{
					api.aSensorSetEnable((uint)eSensor.SENSOR_LIGHT,0);
				}
				IntPtr ptr_light = Marshal.AllocHGlobal(4);

				try 
				{
					if (!api.aBacklightGetValueOnExternal(ptr_light))
					{
						ErrorResult.FuncError(this.Name);
						return;
					}
					// If the read value differs from the bar's current position, ValueChanged
					// fires and writes the same level back to the device. A value outside 0
					// through 10 would make the TrackBar setter throw.
					this.trackBar1.Value = Marshal.ReadInt32(ptr_light);
				}
				finally 
				{
					Marshal.FreeHGlobal(ptr_light);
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
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.SuspendLayout();
            // 
            // trackBar1
            // 
            this.trackBar1.Location = new System.Drawing.Point(44, 80);
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(152, 40);
            this.trackBar1.TabIndex = 1;
            this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
            // 
            // aBacklightSetValueOnExternal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.trackBar1);
            this.Name = "aBacklightSetValueOnExternal";
            this.Size = new System.Drawing.Size(240, 200);
            this.Enter += new System.EventHandler(this.OnFocus);
            this.ResumeLayout(false);
        }
		#endregion
	}
}
