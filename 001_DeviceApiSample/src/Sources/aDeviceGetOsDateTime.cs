using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DeviceApiSample.Sources
{
    /// <summary>
    /// Placeholder panel for the clock test. No device call is made, so the text box stays empty.
    /// </summary>
    public class aDeviceGetOsDateTime : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;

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
            // UserControl1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.textBox);
            this.Name = "aDeviceGetOsDateTime";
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
        public aDeviceGetOsDateTime()
        {
            InitializeComponent();
            this.Name = "aDeviceGetOsInfo";
        }
 
        
        private void OnFocus(object sender, System.EventArgs e)
        {
            // Only records the first focus. Nothing is read from the device.
            if (!m_bOpen)
            {
                m_bOpen = true;
            }
        }
        private TextBox textBox;
        private bool m_bOpen;
    }
}
