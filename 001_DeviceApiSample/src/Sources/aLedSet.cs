/*
 * Drives the device LEDs from a combo box: choosing an entry sends one code through aLedSet. The
 * number given to the constructor picks one of two layouts, twelve entries for 50 or 20 and six
 * otherwise. The same number picks the matching code table in the handler, so list and table must
 * stay in step index for index. Selecting index 1 at the end of the constructor already raises
 * SelectedIndexChanged, so creating the panel sends an LED command. Nothing is read back from the
 * device, so the list shows that default rather than the actual LED state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DeviceApiSample.Sources
{
    public class aLedSet : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.comboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // comboBox
            // 
            this.comboBox.Location = new System.Drawing.Point(44, 78);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(150, 22);
            this.comboBox.TabIndex = 0;
            this.comboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // UserControl1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.comboBox);
            this.Name = "aLedSet";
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
        public aLedSet(uint dwVersion)
        {
            InitializeComponent();
            this.Name = "aLedSet";

            m_dwMajorVersion = dwVersion;

            // The order in which entries are added here is the index order that the handler's
            // switch relies on.
            if ((m_dwMajorVersion == 50) || (m_dwMajorVersion == 20))
            {
                comboBox.Items.Add("Power Green LED on");
                comboBox.Items.Add("Power Green LED off");
                comboBox.Items.Add("Power Red LED on");
                comboBox.Items.Add("Power Red LED off");
                comboBox.Items.Add("Key Blue LED on");
                comboBox.Items.Add("Key Blue LED off");
                comboBox.Items.Add("Key Yellow LED on");
                comboBox.Items.Add("Key Yellow LED off");
                comboBox.Items.Add("Scanner Green LED on");
                comboBox.Items.Add("Scanner Green LED off");
                comboBox.Items.Add("Scanner Red LED on");
                comboBox.Items.Add("Scanner Red LED off");
            }
            else
            {
                comboBox.Items.Add("Red LED on");
                comboBox.Items.Add("Red LED off");
                comboBox.Items.Add("Green LED on");
                comboBox.Items.Add("Green LED off");
                comboBox.Items.Add("Blue LED on");
                comboBox.Items.Add("Blue LED off");
            }
            comboBox.EndUpdate();
            // Changing from no selection to index 1 fires the handler subscribed in
            // InitializeComponent. That sends code 2 for 50 or 20 and code 3 otherwise.
            comboBox.SelectedIndex = 1;
        }

        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index matched by neither switch, such as -1 with nothing selected, leaves 0, and
            // 0 is still sent.
            uint dwLedSel = 0;

            // In this layout the code is always the index plus one; for example, index 9 gives 10.
            if ((m_dwMajorVersion == 50) || (m_dwMajorVersion == 20))
            {
                switch (comboBox.SelectedIndex)
                {
                    case 0:
                        dwLedSel = 1;  // Power Green on
                        break;
                    case 1:
                        dwLedSel = 2;  // Power Green off
                        break;
                    case 2:
                        dwLedSel = 3;  // Power Red on
                        break;
                    case 3:
                        dwLedSel = 4;  // Power Red off
                        break;
                    case 4:
                        dwLedSel = 5;  // Key Blue on
                        break;
                    case 5:
                        dwLedSel = 6;  // Key Blue off
                        break;
                    case 6:
                        dwLedSel = 7;  // Key Yellow on
                        break;
                    case 7:
                        dwLedSel = 8;  // Key Yellow off
                        break;
                    case 8:
                        dwLedSel = 9;  // Scanner Green on
                        break;
                    case 9:
                        dwLedSel = 10; // Scanner Green off
                        break;
                    case 10:
                        dwLedSel = 11; // Scanner Red on
                        break;
                    case 11:
                        dwLedSel = 12; // Scanner Red off
                        break;                        
                }
            }
            else
                switch (comboBox.SelectedIndex)
                {
                    // This table is not sequential: indices 0 to 5 map to 1, 3, 4, 12, 16 and 48,
                    // so index 3 sends 12.
                    case 0:        // Red LED on   
                        dwLedSel = 1;
                        break;
                    case 1:        // Red LED off    
                        dwLedSel = 3;
                        break;
                    case 2:        // Green LED on   
                        dwLedSel = 4;
                        break;
                    case 3:        // Green LED off      
                        dwLedSel = 12;
                        break;
                    case 4:        // Blue LED on  
                        dwLedSel = 16;
                        break;
                    case 5:        // Blue LED off   
                        dwLedSel = 48;
                        break;
                }

	        // A new device object is created for each selection change, and the code is sent
	        // immediately.
	        DeviceApi.CDeviceApi oDeviceAPI = new DeviceApi.CDeviceApi();
            if (oDeviceAPI == null)
            {
                ErrorResult.ParamError(this.Name);
                return;
            }
            if (!oDeviceAPI.aLedSet(dwLedSel))
            {
                ErrorResult.FuncError(this.Name);
            }
        }
        /// <summary>
        /// Does nothing. Unlike the reading panels, entering this one makes no device call.
        /// </summary>
        private void OnFocus(object sender, System.EventArgs e)
        {
        }
        private ComboBox comboBox;
        /// <summary>
        /// Compared against 50 and 20 in both the constructor and the handler, so the list and the
        /// code table always follow the same branch.
        /// </summary>
        private uint m_dwMajorVersion;
}
}
