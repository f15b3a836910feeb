using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DeviceApiSample.Sources
{
    /// <summary>
    /// Placeholder panel for the keyboard backlight test. Moving the slider or focusing the panel
    /// sends nothing to the device.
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
            this.GotFocus += new EventHandler(OnFocus);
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
        }

        private void trackBar1_ValueChanged(object sender, EventArgs e)
        {
        }
        private void OnFocus(object sender, System.EventArgs e)
        {
        }
        private TrackBar trackBar1;
}
}
