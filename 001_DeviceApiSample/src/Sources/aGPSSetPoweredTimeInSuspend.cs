/*
 * Lets the user read and set how long GPS stays powered during suspend, with 0 meaning disabled.
 * Each time the control gains focus, OnFocus reads the current value and sets the radio buttons,
 * text box and Save button to match, or locks them if the read fails. Choosing Disable writes 0 to
 * the device at once. Choosing Enable only unlocks the text box, and the value is written when
 * Save is clicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DeviceApi;
using DeviceApiSample;
namespace DeviceApiSample.Sources {
	/// <summary>
	/// Summary description for aGPSSetPoweredTimeInSuspend.
	/// </summary>
	public class aGPSSetPoweredTimeInSuspend : System.Windows.Forms.UserControl {
	/// <summary> 
	/// Required designer variable.
	/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.RadioButton DisableRadio;
		private System.Windows.Forms.RadioButton EnableRadio;
		private System.Windows.Forms.Button SaveButton;
		private System.Windows.Forms.TextBox TimeTextBox;

		private DeviceApi.CDeviceApi api = new DeviceApi.CDeviceApi();
	
		public aGPSSetPoweredTimeInSuspend() {
			InitializeComponent();

			Name = "aGPSSetPoweredTimeInSuspend";
		}

		/// <summary>API runs when the control gets focus.
		/// </summary>
		private void OnFocus(System.Object sender, System.EventArgs e)
		{
			if(api == null){
				ErrorResult.ParamError(base.Name);
				return;
			}

			IntPtr		ptimeInSuspend		= Marshal.AllocHGlobal(4);
			if(api.aGpsGetPoweredTimeInSuspend(ptimeInSuspend) == true){
				int timeInSuspend = Marshal.ReadInt32(ptimeInSuspend);
				// A read that failed on an earlier focus left the radio buttons locked.
				DisableRadio.Enabled	= true;
				EnableRadio.Enabled		= true;
				// Zero or a negative reading selects Disable and shows "0"; a reading of 45
				// selects Enable and shows "45" in the editable box. If DisableRadio was
				// unchecked, checking it here raises DisableRadio_CheckedChanged, which writes 0
				// back to the device.
				if(timeInSuspend <= 0){
					DisableRadio.Checked = true;
					EnableRadio.Checked	 = false;

					TimeTextBox.Text	 = "0";
					TimeTextBox.Enabled	 = false;
					SaveButton.Enabled	 = false;
				} else{
					DisableRadio.Checked = false;
					EnableRadio.Checked	 = true;

					TimeTextBox.Text	 = timeInSuspend.ToString();
					TimeTextBox.Enabled	 = true;
					SaveButton.Enabled	 = true;
				}
			} else{
				// A failed read locks all four inputs until a later focus reads successfully.
				DisableRadio.Enabled	= false;
				EnableRadio.Enabled		= false;

				TimeTextBox.Enabled		= false;
				SaveButton.Enabled		= false;
			}
			Marshal.FreeHGlobal(ptimeInSuspend);
		}

		/// <summary>API runs when Disable Radio Button Value is changed
		/// </summary>
		private void DisableRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			if(DisableRadio.Checked == true){
				int timeInSuspend = 0;

				EnableRadio.Checked	 = false;

				TimeTextBox.Text	 = timeInSuspend.ToString();
				TimeTextBox.Enabled	 = false;
				SaveButton.Enabled	 = false;

				// Disable takes effect immediately, without Save, by writing 0.
				api.aGpsSetPoweredTimeInSuspend((uint)timeInSuspend);
			}
		}

		/// <summary>API runs when Enable Radio Button Value is changed
		/// </summary>
		private void EnableRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			// Enable changes nothing on the device; only SaveButton_Click writes the value in the
			// text box.
			if(EnableRadio.Checked == true){
				DisableRadio.Checked	= false;

				TimeTextBox.Enabled		= true;
				SaveButton.Enabled		= true;
			}
		}
		/// <summary>API runs when Save Button is clicked
		/// </summary>
		private void SaveButton_Click(object sender, System.EventArgs e)
		{
			string	strTimeInSuspendVal = TimeTextBox.Text;
			// Empty, non-numeric or negative text is a parameter error.
			uint	uiTimeInSuspendVal;
			if(!uint.TryParse(strTimeInSuspendVal, out uiTimeInSuspendVal)){
				ErrorResult.ParamError(base.Name);
				return;
			}

			// Text "0" passes the parse and is written as 0 even while Enable is selected; the
			// radio buttons catch up on the next focus. Success shows no message.
			if(!api.aGpsSetPoweredTimeInSuspend(uiTimeInSuspendVal))
				ErrorResult.FuncError(base.Name);

		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing )	{
				if (components != null) 
						components.Dispose();
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent() {
			this.DisableRadio = new System.Windows.Forms.RadioButton();
			this.EnableRadio = new System.Windows.Forms.RadioButton();
			this.SaveButton = new System.Windows.Forms.Button();
			this.TimeTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// DisableRadio
			// 
			this.DisableRadio.Location = new System.Drawing.Point(38, 34);
			this.DisableRadio.Name = "DisableRadio";
			this.DisableRadio.Size = new System.Drawing.Size(100, 20);
			this.DisableRadio.TabIndex = 1;
			this.DisableRadio.Text = "Disable";
			this.DisableRadio.CheckedChanged += new System.EventHandler(this.DisableRadio_CheckedChanged);
			// 
			// EnableRadio
			// 
			this.EnableRadio.Location = new System.Drawing.Point(38, 68);
			this.EnableRadio.Name = "EnableRadio";
			this.EnableRadio.Size = new System.Drawing.Size(100, 20);
			this.EnableRadio.TabIndex = 2;
			this.EnableRadio.Text = "Enable";
			this.EnableRadio.CheckedChanged += new System.EventHandler(this.EnableRadio_CheckedChanged);
			// 
			// SaveButton
			// 
			this.SaveButton.Location = new System.Drawing.Point(144, 94);
			this.SaveButton.Name = "SaveButton";
			this.SaveButton.Size = new System.Drawing.Size(59, 23);
			this.SaveButton.TabIndex = 3;
			this.SaveButton.Text = "Save";
			this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
			// 
			// TimeTextBox
			// 
			this.TimeTextBox.Location = new System.Drawing.Point(61, 94);
			this.TimeTextBox.Name = "TimeTextBox";
			this.TimeTextBox.Size = new System.Drawing.Size(77, 23);
			this.TimeTextBox.TabIndex = 4;
			// 
			// aGPSSetPoweredTimeInSuspend
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.DisableRadio);
			this.Controls.Add(this.EnableRadio);
			this.Controls.Add(this.SaveButton);
			this.Controls.Add(this.TimeTextBox);
			this.Name = "aGPSSetPoweredTimeInSuspend";
			this.Size = new System.Drawing.Size(240, 200);
			this.Enter += new System.EventHandler(this.OnFocus);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
