/*
 * Maps a 0–10 TrackBar onto a device brightness scale ten times larger. On the first Enter it
 * reads the current level into a 4-byte buffer and divides by 10 to place the slider. Each later
 * slider change multiplies by 10 and writes the level back. The read is guarded by m_bOpen so it
 * runs once per control, and ValueChanged is unhooked while the slider is set so the read value is
 * not echoed to the device. Failures in either direction are reported through ErrorResult with the
 * control's name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DeviceApiSample.Sources
{
    /// <summary>
    /// Panel for the keyboard backlight: the slider shows the device level on first focus and sets
    /// it when moved.
    /// </summary>
    public class aKeybdSetBacklightBrightness : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;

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
            this.trackBar1.TabIndex = 0;
            this.trackBar1.ValueChanged += new EventHandler(this.trackBar1_ValueChanged);
            // 
            // UserControl1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.trackBar1);
            this.Name = "aKeybdSetBacklightBrightness";
            this.Size = new System.Drawing.Size(240, 200);
            this.Enter += new EventHandler(OnFocus);
            this.ResumeLayout(false);

        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        public aKeybdSetBacklightBrightness(uint dwVersion)
        {
            InitializeComponent();
            this.Name = "aKeybdSetBacklightBrightness";
            // Ten steps of one. Each step stands for 10 device units, so the slider covers levels
            // 0 to 100.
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

            // Each change sends a write at once, including every intermediate value while
            // dragging; slider 7 becomes 70.
            if (api.aKeybdSetBacklightBrightness((uint)(trackBar1.Value * 10)) == false)
            {
                ErrorResult.FuncError(this.Name);
            }
        }
        private void OnFocus(object sender, System.EventArgs e)
        {
            // Set before the device read, so the slider is initialised at most once, even if the
            // read fails.
            if (m_bOpen == false)
            {
                m_bOpen = true;
                DeviceApi.CDeviceApi api = new DeviceApi.CDeviceApi();
                if (api == null)
                {
                    ErrorResult.ParamError(this.Name);
                    return;
                }

                // Four bytes for the Int32 level read back below, freed in finally even on the
                // early return.
                IntPtr pLevel = Marshal.AllocHGlobal(4);
                try
                {
                    if (api.aKeybdGetBacklightBrightness(pLevel) == false)
                    {
                        ErrorResult.FuncError(this.Name);
                        return;
                    }

                    // Truncates like the display panel: a level of 75 shows as 7, and the
                    // handler is detached meanwhile, so nothing is written back.
                    trackBar1.ValueChanged -= new EventHandler(this.trackBar1_ValueChanged);
                    // Levels 0 to 109 land within 0–10. TrackBar.Value throws
                    // ArgumentOutOfRangeException for any result outside Minimum and Maximum.
                    trackBar1.Value = Marshal.ReadInt32(pLevel) / 10;
                    trackBar1.ValueChanged += new EventHandler(this.trackBar1_ValueChanged);
                }
                finally
                {
                    Marshal.FreeHGlobal(pLevel);
                }
            }
        }
        private TrackBar trackBar1;
        private bool m_bOpen;
}
}
