/*
 * Lets a user view and set the display backlight brightness with a slider of eleven positions.
 * Moving the slider sends position times ten to the device API at once, and failures go to
 * ErrorResult. On the control's first Enter, the current device level is read through an unmanaged
 * buffer and shown on the slider.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DeviceApiSample.Sources
{
	public class aDisplaySetBkltBrightness : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Set before the first read is attempted, so the device level is loaded only once and a
		/// failed read is not retried.
		/// </summary>
		private bool m_bOpen;
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.TrackBar trackBar1;

		public aDisplaySetBkltBrightness()
		{
			InitializeComponent();

			this.Name = "aDisplaySetBkltBrightness";
			trackBar1.Maximum = 10;
			trackBar1.Minimum = 0;
			trackBar1.LargeChange = 1;
			trackBar1.SmallChange = 1;
		}

		private void trackBar1_ValueChanged(object sender, EventArgs e)
		{
			DeviceApi.CDeviceApi api = new DeviceApi.CDeviceApi();
			if (api == null)
			{
				ErrorResult.ParamError(this.Name);
				return;
			}

			// Positions 0..10 map to levels 0..100 in steps of ten, so position 7 sends 70.
			uint level = (uint)(trackBar1.Value * 10);

			if (api.aDisplaySetBkltBrightness( level) == false)
			{
				ErrorResult.FuncError(this.Name);
				return;
			}
			return;
		}

		private void OnFocus(object sender, EventArgs e)
		{
			if (this.m_bOpen == false)
			{
				m_bOpen = true;
				DeviceApi.CDeviceApi api = new DeviceApi.CDeviceApi();
				if (api == null)
				{
					ErrorResult.ParamError(this.Name);
					return;
				}

				// Four bytes hold the Int32 that the getter writes, and the finally block frees
				// them on every path, including the early return.
				IntPtr pLevel = Marshal.AllocHGlobal(4);
				try
				{
					if (api.aDisplayGetBkltBrightness(pLevel) == false)
					{
						ErrorResult.FuncError(this.Name);
						return;
					}

					int level = Marshal.ReadInt32(pLevel);

					// Integer division truncates, so a device level of 75 shows as 7; levels
					// outside 0..109 make the setter throw. The handler is detached meanwhile, so
					// showing the level writes nothing back.
					trackBar1.ValueChanged -= new EventHandler(trackBar1_ValueChanged);
					trackBar1.Value = level / 10;
					trackBar1.ValueChanged += new EventHandler(trackBar1_ValueChanged);
				}
				finally
				{
					Marshal.FreeHGlobal(pLevel);
				}
				return;
			}

			return;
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

		private void InitializeComponent()
		{
			this.trackBar1 = new System.Windows.Forms.TrackBar();

			this.SuspendLayout();

			this.trackBar1.Location = new System.Drawing.Point(44, 79);
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Size = new System.Drawing.Size(152, 40);
			this.trackBar1.TabIndex = 0;
			this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);

			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.trackBar1);
			this.Name = "aDisplaySetBkltBrightness";
			this.Size = new System.Drawing.Size(240, 200);

			this.Enter += new System.EventHandler(this.OnFocus);

			this.ResumeLayout(false);
		}
	}
}
