/*
 * On its first Enter, this control tests the keyboard input state through the device API. It saves
 * the current state, sets a series of single-flag values and then one combined value, and finally
 * restores the saved state. Each test appends OK or FAILED to a multiline text box.
 * setKeyinputState counts a test as passed only if the set call succeeds and reading the state
 * back returns exactly the requested value. The major version passed to the constructor chooses
 * the key set. Versions 50 and 20 test the Alt and Yellow flags, and any other version tests Red
 * instead. Each helper allocates and frees its own 4-byte buffer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DeviceApi;
using System.Runtime.InteropServices; 

namespace DeviceApiSample.Sources
{
    public class aKeybdSetKeyInputState : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Supplied by whoever creates the control. The values 50 and 20 select the alternate set
        /// of key flags in OnFocus.
        /// </summary>
        private uint m_dwMajorVersion;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox textBox;
        /// <summary>
        /// Created once here and used by both the get helper and the set helper.
        /// </summary>
        private DeviceApi.CDeviceApi api;
        private bool m_bOpen = false;

        public aKeybdSetKeyInputState(uint dwVersion)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            this.Name = "aKeybdSetKeyInputState";

            m_dwMajorVersion = dwVersion;

            api = new DeviceApi.CDeviceApi();
            if (api == null)
            {
                ErrorResult.ParamError(this.Name);
                return;
            }
        }

        /// <summary>
        /// Reads the state through a temporary 4-byte buffer. If the native read fails, it reports
        /// the failure and returns 0.
        /// </summary>
        public int getKeyinputState()
        {
            IntPtr pState = Marshal.AllocHGlobal(4);
            int state=0;
            try
            {
                if (api.aKeybdGetKeyInputState(pState) == false)
                {
                    ErrorResult.FuncError(this.Name);
                    // The finally block still frees the buffer on this early return.
                    return 0;
                }
                state = Marshal.ReadInt32(pState);
            }
            finally
            {
                Marshal.FreeHGlobal(pState);
            }

            return state;
        }

        /// <summary>
        /// Returns true only if all three steps succeed: the set call, the read-back, and an exact
        /// match between the read-back and the requested value.
        /// </summary>
        public bool setKeyinputState(int dwStatus)
        {
            IntPtr pState = Marshal.AllocHGlobal(4);
            try
            {
                if (api.aKeybdSetKeyInputState((uint)dwStatus) == false)
                {
                    ErrorResult.FuncError(this.Name);
                    return false;
                }
                if (api.aKeybdGetKeyInputState(pState) == false)
                {
                    ErrorResult.FuncError(this.Name);
                    return false;
                }
                // The whole int is compared, so any extra bit fails the test. For example, a
                // request for 0x2 fails if the device reports 0x22.
                if (Marshal.ReadInt32(pState) != dwStatus)
                {
                    ErrorResult.FuncError(this.Name);
                    return false;
                }
            }
            finally
            {
                Marshal.FreeHGlobal(pState);
            }
	        return true;
        }

        private void OnFocus(object sender, EventArgs e)
        {
            if (m_bOpen == false)
            {
                m_bOpen = true;
                // Saved before any test changes the state, so the last step of this method can put
                // it back.
                int state = getKeyinputState();
                textBox.Text = "Bluekey On test ..."; 
                // Each test writes a single flag that replaces the whole state rather than adding
                // to it.
                int dwStatus = 0x00000002; 
	            if( setKeyinputState( dwStatus ) ) 
    			    textBox.Text += "OK\r\n"; 
	            else 
    			    textBox.Text += "FAILED\r\n"; 
	
	            textBox.Text += "Shiftkey On test ..."; 
	            dwStatus = 0x00000008; 
	            if( setKeyinputState( dwStatus ) ) 
    			    textBox.Text += "OK\r\n"; 
	            else 
	                textBox.Text += "FAILED\r\n"; 
	
	            textBox.Text += "CtrlKey On test ..."; 
	            dwStatus = 0x00000020; 
	            if( setKeyinputState( dwStatus ) ) 
    			    textBox.Text += "OK\r\n"; 
	            else 
    			    textBox.Text += "FAILED\r\n"; 
	
		        // Alt and Yellow are tested only for versions 50 and 20, and Red takes their place
		        // otherwise.
		        if( m_dwMajorVersion == 50 || m_dwMajorVersion == 20 ) 
		        { 
			        textBox.Text += "AltKey On test ..."; 
			        dwStatus = 0x00000080; 
			        if( setKeyinputState( dwStatus ) ) 
        				textBox.Text += "OK\r\n"; 
			        else 
        				textBox.Text += "FAILED\r\n"; 

			        textBox.Text += "YellowKey On test ..."; 
			        dwStatus = 0x00000800;
			        if( setKeyinputState( dwStatus ) ) 
        				textBox.Text += "OK\r\n"; 
			        else 
        				textBox.Text += "FAILED\r\n"; 
                } 
		        else 
		        { 
			        textBox.Text += "RedKey On test ..."; 
			        dwStatus = 0x00000200;
			        if( setKeyinputState( dwStatus ) ) 
        				textBox.Text += "OK\r\n"; 
			        else 
        				textBox.Text += "FAILED\r\n"; 
		        } 
	
		        textBox.Text += "CABS Lock On test ..."; 
		        dwStatus = 0x00002000;
		        if( setKeyinputState( dwStatus ) ) 
			        textBox.Text += "OK\r\n"; 
		        else 
			        textBox.Text += "FAILED\r\n"; 
		
		        textBox.Text += "All key On test ..."; 

                // The combined values are the OR of each flag tested on that branch. 0x28AA is
                // 0x2|0x8|0x20|0x80|0x800|0x2000, and 0x222A is 0x2|0x8|0x20|0x200|0x2000.
                if (m_dwMajorVersion == 50 || m_dwMajorVersion == 20)
				    dwStatus = 0x28AA;
                else
    				dwStatus = 0x222A;

		        if( setKeyinputState( dwStatus ) ) 
			        textBox.Text += "OK\r\n"; 
		        else 
			        textBox.Text += "FAILED\r\n"; 

		        // Restores the saved state. A failure here goes only to ErrorResult and adds no
		        // line to the text box.
		        if( setKeyinputState( state ) == false ) 
                    ErrorResult.FuncError(this.Name);
            }
        }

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
            this.textBox.Location = new System.Drawing.Point(30, 40);
            this.textBox.Multiline = true;
            this.textBox.Name = "textBox";
            this.textBox.ReadOnly = true;
            this.textBox.Size = new System.Drawing.Size(180, 120);
            this.textBox.TabIndex = 0;
            // 
            // aKeybdSetKeyInputState
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.textBox);
            this.Name = "aKeybdSetKeyInputState";
            this.Size = new System.Drawing.Size(240, 200);
            this.Enter += new System.EventHandler(this.OnFocus);
            this.ResumeLayout(false);

        }
        #endregion
    }

}
