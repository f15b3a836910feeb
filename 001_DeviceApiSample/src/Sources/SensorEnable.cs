/*
 * Shows and toggles the enable state of up to eight device sensors, with one checkbox and one
 * ON/OFF label per sensor. The constructor builds the controls and then calls GetState. GetState
 * asks the device API whether each sensor is supported and, if so, whether it is enabled, and
 * mirrors each answer in that sensor's checkbox and label. Each checkbox handler writes 1 or 0 for
 * its sensor through aSensorSetEnable and then calls GetState again, so the display follows what
 * the device reports. Errors are reported through ErrorResult under the control's Name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DeviceApi;


namespace DeviceApiSample.Sources
{
	/// <summary>
	/// Summary description for aSensorEnable.
	/// </summary>
	public class SensorEnable : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Sensor identifiers, cast to uint for every call into the device API. Each one pairs with
		/// one checkbox, one label, one handler and one block in GetState, so adding a sensor means
		/// adding all four.
		/// </summary>
		private const int SENSOR_ACC		= 1;
		private const int SENSOR_LIGHT		= 2;
		private const int SENSOR_INFRARED	= 3;
		private const int SENSOR_GYRO		= 4;
		private const int SENSOR_TEMPERTURE	= 5;
		private const int SENSOR_CPU		= 6;
		private const int SENSOR_PRESSURE	= 7;
		private const int SENSOR_MAGNETIC	= 8;

		/// <summary>
		/// Device API instance owned by this control and used for the supported, get-enable and
		/// set-enable calls.
		/// </summary>
		private DeviceApi.CDeviceApi api = new DeviceApi.CDeviceApi();
		/// <summary>
		/// InitializeComponent creates and places the checkboxes and labels: checkboxes at x 7,
		/// labels at x 186, one row every 20 pixels from y 30 to y 170.
		/// </summary>
		private System.Windows.Forms.CheckBox check_AccEnable;
		private System.Windows.Forms.CheckBox check_LightEnable;
		private System.Windows.Forms.CheckBox check_ProximityEnable;
		private System.Windows.Forms.CheckBox check_GyroEnable; 
		private System.Windows.Forms.CheckBox check_TemperatureEnable; 
		private System.Windows.Forms.CheckBox check_CPUTempEnable; 
		private System.Windows.Forms.CheckBox check_PressureEnable;
		private System.Windows.Forms.CheckBox check_CompassEnable;
		private System.Windows.Forms.Label label_AccEnable;
		private System.Windows.Forms.Label label_LightEnable;
		private System.Windows.Forms.Label label_ProximityEnable; 
		private System.Windows.Forms.Label label_GyroEnable;
		private System.Windows.Forms.Label label_TemperatureEnable;
		private System.Windows.Forms.Label label_CPUTempEnable;
		private System.Windows.Forms.Label label_PressureEnable;
		private System.Windows.Forms.Label label_CompassEnable;

		public SensorEnable()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// Replaces the designer-set name "SensorEnable". GetState passes base.Name to
			// ErrorResult.FuncError, so errors are reported as aSensorEnable.
			Name = "aSensorEnable";

			// This call must follow InitializeComponent, since GetState writes to the controls it
			// creates. The CheckStateChanged handlers are already attached here, so any checkbox
			// GetState switches on raises its handler during construction.
			GetState();
		}
		private void check_AccEnable_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Checked writes 1 and unchecked writes 0 for the accelerometer; the other seven
			// handlers follow the same pattern with their own sensor id.
			if(check_AccEnable.Checked) 
				api.aSensorSetEnable((uint)SENSOR_ACC,1);
			else 
				api.aSensorSetEnable((uint)SENSOR_ACC,0);
	
			// Rereads every sensor rather than only this one, so the box and the ON/OFF label show
			// the device's reported state after the write, not just the click.
			GetState();
		}

		private void check_LightEnable_CheckStateChanged(object sender, System.EventArgs e)
		{
			if(check_LightEnable.Checked) 
				api.aSensorSetEnable((uint)SENSOR_LIGHT,1);	
			else 
				api.aSensorSetEnable((uint)SENSOR_LIGHT,0);
			
			GetState();
		}

		private void check_ProximityEnable_CheckStateChanged(object sender, System.EventArgs e)
		{
			if(check_ProximityEnable.Checked) 
				api.aSensorSetEnable((uint)SENSOR_INFRARED,1);		
			else 
				api.aSensorSetEnable((uint)SENSOR_INFRARED,0);

			GetState();
		}

		private void check_GyroEnable_CheckStateChanged(object sender, System.EventArgs e)
		{
			if(check_GyroEnable.Checked) 
				api.aSensorSetEnable((uint)SENSOR_GYRO,1);
			else 
				api.aSensorSetEnable((uint)SENSOR_GYRO,0);
	
			GetState();
		}

		private void check_TemperatureEnable_CheckStateChanged(object sender, System.EventArgs e)
		{
			if(check_TemperatureEnable.Checked) 
				api.aSensorSetEnable((uint)SENSOR_TEMPERTURE,1);
			else 
				api.aSensorSetEnable((uint)SENSOR_TEMPERTURE,0);
			
			GetState();
		}

		private void check_CPUTempEnable_CheckStateChanged(object sender, System.EventArgs e)
		{
			if(check_CPUTempEnable.Checked) 
				api.aSensorSetEnable((uint)SENSOR_CPU, 1);
			else 
				api.aSensorSetEnable((uint)SENSOR_CPU, 0);
			
			GetState();
		}
		
		private void check_PressureEnable_CheckStateChanged(object sender, System.EventArgs e)
		{
			if(check_PressureEnable.Checked) 
				api.aSensorSetEnable((uint)SENSOR_PRESSURE,1);	
			else 
				api.aSensorSetEnable((uint)SENSOR_PRESSURE,0);
			
			GetState();
		}

		private void check_CompassEnable_CheckStateChanged(object sender, System.EventArgs e)
		{
			if(check_CompassEnable.Checked) 
				api.aSensorSetEnable((uint)SENSOR_MAGNETIC,1);	
			else 
				api.aSensorSetEnable((uint)SENSOR_MAGNETIC,0);
			
			GetState();
		}
		/// <summary>
		/// Refreshes the sensor rows in a fixed order: accelerometer, light, proximity, gyroscope,
		/// temperature, CPU, pressure, compass. It reuses two 4-byte unmanaged buffers that the API
		/// fills with Int32 results.
		/// </summary>
		private void GetState(){
			int rVal;	
			// Both buffers are freed in the finally block, which also runs on the early returns
			// below.
			IntPtr enable	 = Marshal.AllocHGlobal(4);
			int rVal_support;
			IntPtr supported = Marshal.AllocHGlobal(4);

			try{
				//Acc state
				if(!api.aSensorSupported((uint)SENSOR_ACC,supported)){
					ErrorResult.FuncError(base.Name);
					return;
				}		
				rVal_support = Marshal.ReadInt32(supported);
				// Only a reported value of exactly 1 counts as supported; 0 or any other value
				// hides the row.
				if(rVal_support == 1){
					if(!api.aSensorGetEnable((uint)SENSOR_ACC , enable )){
						ErrorResult.FuncError(base.Name);
						return;
					}
					rVal = Marshal.ReadInt32(enable);
					// Only 1 shows ON; any other value shows OFF. Setting Checked to a different
					// value raises CheckStateChanged, whose handler writes the same state back and
					// calls GetState again, nested inside this one.
					if(rVal == 1) {
						check_AccEnable.Checked = true;
						label_AccEnable.Text = "ON";
					} else { 
						check_AccEnable.Checked = false;
						label_AccEnable.Text = "OFF";
					}
				}else{
					// Nothing in this class makes hidden rows visible again, even if a later call
					// reports the sensor as supported.
					check_AccEnable.Visible = false;
					label_AccEnable.Visible = false;
				}
				
				//Light state
				if(!api.aSensorSupported((uint)SENSOR_LIGHT,supported)){
					ErrorResult.FuncError(base.Name);
					return;
				}		
				rVal_support = Marshal.ReadInt32(supported);
				if(rVal_support == 1){
					if(!api.aSensorGetEnable((uint)SENSOR_LIGHT , enable )){
						ErrorResult.FuncError(base.Name);
						return;
					}
					rVal = Marshal.ReadInt32(enable);
					if(rVal == 1) {
						check_LightEnable.Checked = true;
						label_LightEnable.Text = "ON";
					} else { 
						check_LightEnable.Checked = false;
						label_LightEnable.Text = "OFF";
					}
				}else{
					check_LightEnable.Visible = false;
					label_LightEnable.Visible = false;
				}

				//Proximity state
				if(!api.aSensorSupported((uint)SENSOR_INFRARED,supported)){
					ErrorResult.FuncError(base.Name);
					return;
				}		
				rVal_support = Marshal.ReadInt32(supported);
				if(rVal_support == 1){
					if(!api.aSensorGetEnable((uint)SENSOR_INFRARED , enable )){
						ErrorResult.FuncError(base.Name);
						return;
					}
					rVal = Marshal.ReadInt32(enable);
					if(rVal == 1) {
						check_ProximityEnable.Checked = true;
						label_ProximityEnable.Text = "ON";
					} else { 
						check_ProximityEnable.Checked = false;
						label_ProximityEnable.Text = "OFF";
					}
				}else{
					check_ProximityEnable.Visible = false;
					label_ProximityEnable.Visible = false;
				}

				//Gyro state
				if(!api.aSensorSupported((uint)SENSOR_GYRO,supported)){
					ErrorResult.FuncError(base.Name);
					return;
				}		
				rVal_support = Marshal.ReadInt32(supported);
				if(rVal_support == 1){
					if(!api.aSensorGetEnable((uint)SENSOR_GYRO , enable )){
						ErrorResult.FuncError(base.Name);
						return;
					}
					rVal = Marshal.ReadInt32(enable);
					if(rVal == 1) {
						check_GyroEnable.Checked = true;
						label_GyroEnable.Text = "ON";
					} else { 
						check_GyroEnable.Checked = false;
						label_GyroEnable.Text = "OFF";
					}
				}else{
					check_GyroEnable.Visible = false;
					label_GyroEnable.Visible = false;
				}

				//Temperture state
				if(!api.aSensorSupported((uint)SENSOR_TEMPERTURE,supported)){
					ErrorResult.FuncError(base.Name);
					return;
				}		
				rVal_support = Marshal.ReadInt32(supported);
				if(rVal_support == 1){
					if(!api.aSensorGetEnable((uint)SENSOR_TEMPERTURE , enable )){
						ErrorResult.FuncError(base.Name);
						return;
					}
					rVal = Marshal.ReadInt32(enable);
					if(rVal == 1) {
						check_TemperatureEnable.Checked = true;
						label_TemperatureEnable.Text = "ON";
					} else { 
						check_TemperatureEnable.Checked = false;
						label_TemperatureEnable.Text = "OFF";
					}
				}else{
					check_TemperatureEnable.Visible = false;
					label_TemperatureEnable.Visible = false;
				}

				//CPU state
				if(!api.aSensorSupported((uint)SENSOR_CPU,supported)){
					ErrorResult.FuncError(base.Name);
					return;
				}		
				rVal_support = Marshal.ReadInt32(supported);
				if(rVal_support == 1){
					if(!api.aSensorGetEnable((uint)SENSOR_CPU , enable )){
						ErrorResult.FuncError(base.Name);
						return;
					}
					rVal = Marshal.ReadInt32(enable);
					if(rVal == 1) {
						check_CPUTempEnable.Checked = true;
						label_CPUTempEnable.Text = "ON";
					} else { 
						check_CPUTempEnable.Checked = false;
						label_CPUTempEnable.Text = "OFF";
					}
				}else{
					check_CPUTempEnable.Visible = false;
					label_CPUTempEnable.Visible = false;
				}

				//Pressure state
				if(!api.aSensorSupported((uint)SENSOR_PRESSURE,supported)){
					ErrorResult.FuncError(base.Name);
					return;
				}		
				rVal_support = Marshal.ReadInt32(supported);
				if(rVal_support == 1){
					if(!api.aSensorGetEnable((uint)SENSOR_PRESSURE , enable )){
						ErrorResult.FuncError(base.Name);
						return;
					}
					rVal = Marshal.ReadInt32(enable);
					if(rVal == 1) {
						check_PressureEnable.Checked = true;
						label_PressureEnable.Text = "ON";
					} else { 
						check_PressureEnable.Checked = false;
						label_PressureEnable.Text = "OFF";
					}
				}else{
					check_PressureEnable.Visible = false;
					label_PressureEnable.Visible = false;
				}

				//Compass state
				if(!api.aSensorSupported((uint)SENSOR_MAGNETIC,supported)){
					ErrorResult.FuncError(base.Name);
					return;
				}		
				rVal_support = Marshal.ReadInt32(supported);
				if(rVal_support == 1){
					if(!api.aSensorGetEnable((uint)SENSOR_MAGNETIC , enable )){
						ErrorResult.FuncError(base.Name);
						return;
					}
					rVal = Marshal.ReadInt32(enable);
					if(rVal == 1) {
						check_CompassEnable.Checked = true;
						label_CompassEnable.Text = "ON";
					} else { 
						check_CompassEnable.Checked = false;
						label_CompassEnable.Text = "OFF";
					}
				}else{
					check_CompassEnable.Visible = false;
					label_CompassEnable.Visible = false;
				}
			}finally{
				Marshal.FreeHGlobal(enable);
				Marshal.FreeHGlobal(supported);
			}
		}
		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer component container only when disposing is true; base.Dispose
			// runs in both cases.
			if( disposing )
			{
				if (components != null) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.check_AccEnable = new System.Windows.Forms.CheckBox();
			this.check_LightEnable = new System.Windows.Forms.CheckBox();
			this.check_ProximityEnable = new System.Windows.Forms.CheckBox();
			this.check_GyroEnable = new System.Windows.Forms.CheckBox();
			this.check_TemperatureEnable = new System.Windows.Forms.CheckBox();
			this.check_CPUTempEnable = new System.Windows.Forms.CheckBox();
			this.check_PressureEnable = new System.Windows.Forms.CheckBox();
			this.check_CompassEnable = new System.Windows.Forms.CheckBox();
			this.label_AccEnable = new System.Windows.Forms.Label();
			this.label_LightEnable = new System.Windows.Forms.Label();
			this.label_ProximityEnable = new System.Windows.Forms.Label();
			this.label_GyroEnable = new System.Windows.Forms.Label();
			this.label_TemperatureEnable = new System.Windows.Forms.Label();
			this.label_CPUTempEnable = new System.Windows.Forms.Label();
			this.label_PressureEnable = new System.Windows.Forms.Label();
			this.label_CompassEnable = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// check_AccEnable
			// 
			this.check_AccEnable.Location = new System.Drawing.Point(7, 30);
			this.check_AccEnable.Name = "check_AccEnable";
			this.check_AccEnable.Size = new System.Drawing.Size(180, 20);
			this.check_AccEnable.Text = "Accelerometer Enable";
			this.check_AccEnable.CheckStateChanged += new System.EventHandler(this.check_AccEnable_CheckStateChanged);
			// 
			// check_LightEnable
			// 
			this.check_LightEnable.Location = new System.Drawing.Point(7, 50);
			this.check_LightEnable.Name = "check_LightEnable";
			this.check_LightEnable.Size = new System.Drawing.Size(180, 20);
			this.check_LightEnable.Text = "Light Enable";
			this.check_LightEnable.CheckStateChanged += new System.EventHandler(this.check_LightEnable_CheckStateChanged);
			// 
			// check_ProximityEnable
			// 
			this.check_ProximityEnable.Location = new System.Drawing.Point(7, 70);
			this.check_ProximityEnable.Name = "check_ProximityEnable";
			this.check_ProximityEnable.Size = new System.Drawing.Size(180, 20);
			this.check_ProximityEnable.Text = "Proximity Enable";
			this.check_ProximityEnable.CheckStateChanged += new System.EventHandler(this.check_ProximityEnable_CheckStateChanged);
			// 
			// check_GyroEnable
			// 
			this.check_GyroEnable.Location = new System.Drawing.Point(7, 90);
			this.check_GyroEnable.Name = "check_GyroEnable";
			this.check_GyroEnable.Size = new System.Drawing.Size(180, 20);
			this.check_GyroEnable.Text = "Gyroscope Enable";
			this.check_GyroEnable.CheckStateChanged += new System.EventHandler(this.check_GyroEnable_CheckStateChanged);
			// 
			// check_TemperatureEnable
			// 
			this.check_TemperatureEnable.Location = new System.Drawing.Point(7, 110);
			this.check_TemperatureEnable.Name = "check_TemperatureEnable";
			this.check_TemperatureEnable.Size = new System.Drawing.Size(180, 20);
			this.check_TemperatureEnable.Text = "Temperature Enable";
			this.check_TemperatureEnable.CheckStateChanged += new System.EventHandler(this.check_TemperatureEnable_CheckStateChanged);
			// 
			// check_CPUTempEnable
			// 
			this.check_CPUTempEnable.Location = new System.Drawing.Point(7, 130);
			this.check_CPUTempEnable.Name = "check_CPUTempEnable";
			this.check_CPUTempEnable.Size = new System.Drawing.Size(180, 20);
			this.check_CPUTempEnable.Text = "CPU Temperature Enable";
			this.check_CPUTempEnable.CheckStateChanged += new System.EventHandler(this.check_CPUTempEnable_CheckStateChanged);
			// 
			// check_PressureEnable
			// 
			this.check_PressureEnable.Location = new System.Drawing.Point(7, 150);
			this.check_PressureEnable.Name = "check_PressureEnable";
			this.check_PressureEnable.Size = new System.Drawing.Size(180, 20);
			this.check_PressureEnable.Text = "Pressure Enable";
			this.check_PressureEnable.CheckStateChanged += new System.EventHandler(this.check_PressureEnable_CheckStateChanged);
			// 
			// check_CompassEnable
			// 
			this.check_CompassEnable.Location = new System.Drawing.Point(7, 170);
			this.check_CompassEnable.Name = "check_CompassEnable";
			this.check_CompassEnable.Size = new System.Drawing.Size(180, 20);
			this.check_CompassEnable.Text = "Compass Enable";
			this.check_CompassEnable.CheckStateChanged += new System.EventHandler(this.check_CompassEnable_CheckStateChanged);
			// 
			// label_AccEnable
			// 
			this.label_AccEnable.Location = new System.Drawing.Point(186, 30);
			this.label_AccEnable.Name = "label_AccEnable";
			this.label_AccEnable.Size = new System.Drawing.Size(50, 20);
			this.label_AccEnable.Text = "OFF";
			// 
			// label_LightEnable
			// 
			this.label_LightEnable.Location = new System.Drawing.Point(186, 50);
			this.label_LightEnable.Name = "label_LightEnable";
			this.label_LightEnable.Size = new System.Drawing.Size(50, 20);
			this.label_LightEnable.Text = "OFF";
			// 
			// label_ProximityEnable
			// 
			this.label_ProximityEnable.Location = new System.Drawing.Point(186, 70);
			this.label_ProximityEnable.Name = "label_ProximityEnable";
			this.label_ProximityEnable.Size = new System.Drawing.Size(50, 20);
			this.label_ProximityEnable.Text = "OFF";
			// 
			// label_GyroEnable
			// 
			this.label_GyroEnable.Location = new System.Drawing.Point(186, 90);
			this.label_GyroEnable.Name = "label_GyroEnable";
			this.label_GyroEnable.Size = new System.Drawing.Size(50, 20);
			this.label_GyroEnable.Text = "OFF";
			// 
			// label_TemperatureEnable
			// 
			this.label_TemperatureEnable.Location = new System.Drawing.Point(186, 110);
			this.label_TemperatureEnable.Name = "label_TemperatureEnable";
			this.label_TemperatureEnable.Size = new System.Drawing.Size(50, 20);
			this.label_TemperatureEnable.Text = "OFF";
			// 
			// label_CPUTempEnable
			// 
			this.label_CPUTempEnable.Location = new System.Drawing.Point(186, 130);
			this.label_CPUTempEnable.Name = "label_CPUTempEnable";
			this.label_CPUTempEnable.Size = new System.Drawing.Size(50, 20);
			this.label_CPUTempEnable.Text = "OFF";
			// 
			// label_PressureEnable
			// 
			this.label_PressureEnable.Location = new System.Drawing.Point(186, 150);
			this.label_PressureEnable.Name = "label_PressureEnable";
			this.label_PressureEnable.Size = new System.Drawing.Size(50, 20);
			this.label_PressureEnable.Text = "OFF";
			// 
			// label_CompassEnable
			// 
			this.label_CompassEnable.Location = new System.Drawing.Point(186, 170);
			this.label_CompassEnable.Name = "label_CompassEnable";
			this.label_CompassEnable.Size = new System.Drawing.Size(50, 20);
			this.label_CompassEnable.Text = "OFF";
			// 
			// SensorEnable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.check_AccEnable);
			this.Controls.Add(this.check_LightEnable);
			this.Controls.Add(this.check_ProximityEnable);
			this.Controls.Add(this.check_GyroEnable);
			this.Controls.Add(this.check_TemperatureEnable);
			this.Controls.Add(this.check_CPUTempEnable);
			this.Controls.Add(this.check_PressureEnable);
			this.Controls.Add(this.check_CompassEnable);

			this.Controls.Add(this.label_AccEnable);
			this.Controls.Add(this.label_LightEnable);
			this.Controls.Add(this.label_ProximityEnable);
			this.Controls.Add(this.label_GyroEnable);
			this.Controls.Add(this.label_TemperatureEnable);
			this.Controls.Add(this.label_CPUTempEnable);
			this.Controls.Add(this.label_PressureEnable);
			this.Controls.Add(this.label_CompassEnable);


			this.Name = "SensorEnable";
			this.Size = new System.Drawing.Size(240, 200);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
