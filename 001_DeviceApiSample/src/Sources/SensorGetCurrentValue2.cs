/*
 * Polls up to four device sensors twice a second and shows their latest readings as formatted
 * text. The constructor runs GetSupported once. GetSupported records in four 0/1 flags which
 * sensors the device reports as supported, switches on any supported sensor that is not yet
 * enabled, and hides the label and text box of each unsupported one. A 500 ms timer then calls
 * SensorGetValues2, which reads only the flagged sensors through the shared api instance into a
 * native buffer and writes the results as fixed-point text. Both methods allocate native memory on
 * each call and free it in finally blocks.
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
	/// Summary description for SensorGetCurrentValue2.
	/// </summary>
	public class SensorGetCurrentValue2 : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox textBox_TempData;
		private System.Windows.Forms.TextBox textBox_CPUTempData;
		private System.Windows.Forms.TextBox textBox_PressureData;
		private System.Windows.Forms.TextBox textBox_CompassData;
		private System.Windows.Forms.Label label_TempData;
		private System.Windows.Forms.Label label_CPUTempData;
		private System.Windows.Forms.Label label_PressureData;
		private System.Windows.Forms.Label label_CompassData;
		/// <summary>
		/// Each flag stays 0 until GetSupported sets it to 1, and the tick handler polls a sensor
		/// only when its flag is exactly 1.
		/// </summary>
		private int TempSupported;
		private int CPUTempSupported;
		private int PressSupported;
		private int CompassSupported;
		private System.Windows.Forms.Timer dataTimer;
		/// <summary>
		/// One instance serves both GetSupported and every timer tick for the life of the control.
		/// </summary>
		CDeviceApi api = new CDeviceApi();

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// The timer is not in components, so it is stopped here.
				dataTimer.Dispose();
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
			this.textBox_TempData = new System.Windows.Forms.TextBox();
			this.textBox_CPUTempData = new System.Windows.Forms.TextBox();
			this.textBox_PressureData = new System.Windows.Forms.TextBox();
			this.textBox_CompassData = new System.Windows.Forms.TextBox();
			this.label_TempData = new System.Windows.Forms.Label();
			this.label_CPUTempData = new System.Windows.Forms.Label();
			this.label_PressureData = new System.Windows.Forms.Label();
			this.label_CompassData = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// textBox_TempData
			// 
			this.textBox_TempData.Location = new System.Drawing.Point(20, 45);
			this.textBox_TempData.Name = "textBox_TempData";
			this.textBox_TempData.ReadOnly = true;
			this.textBox_TempData.Size = new System.Drawing.Size(180, 24);
			// 
			// textBox_CPUTempData
			// 
			this.textBox_CPUTempData.Location = new System.Drawing.Point(20, 85);
			this.textBox_CPUTempData.Name = "textBox_CPUTempData";
			this.textBox_CPUTempData.ReadOnly = true;
			this.textBox_CPUTempData.Size = new System.Drawing.Size(180, 24);
			// 
			// textBox_PressureData
			// 
			this.textBox_PressureData.Location = new System.Drawing.Point(20, 125);
			this.textBox_PressureData.Name = "textBox_PressureData";
			this.textBox_PressureData.ReadOnly = true;
			this.textBox_PressureData.Size = new System.Drawing.Size(180, 24);
			// 
			// textBox_CompassData
			// 
			this.textBox_CompassData.Location = new System.Drawing.Point(20, 165);
			this.textBox_CompassData.Name = "textBox_CompassData";
			this.textBox_CompassData.ReadOnly = true;
			this.textBox_CompassData.Size = new System.Drawing.Size(180, 24);
			// 
			// label_TempData
			// 
			this.label_TempData.Location = new System.Drawing.Point(20, 30);
			this.label_TempData.Name = "label_TempData";
			this.label_TempData.Size = new System.Drawing.Size(100, 15);
			this.label_TempData.Text = "Temperature";
			// 
			// label_CPUTempData
			// 
			this.label_CPUTempData.Location = new System.Drawing.Point(20, 70);
			this.label_CPUTempData.Name = "label_CPUTempData";
			this.label_CPUTempData.Size = new System.Drawing.Size(100, 15);
			this.label_CPUTempData.Text = "CPU Temperature";
			// 
			// label_PressureData
			// 
			this.label_PressureData.Location = new System.Drawing.Point(20, 110);
			this.label_PressureData.Name = "label_PressureData";
			this.label_PressureData.Size = new System.Drawing.Size(100, 15);
			this.label_PressureData.Text = "Pressure";
			// 
			// label_CompassData
			// 
			this.label_CompassData.Location = new System.Drawing.Point(20, 150);
			this.label_CompassData.Name = "label_CompassData";
			this.label_CompassData.Size = new System.Drawing.Size(100, 15);
			this.label_CompassData.Text = "Compass";
			// 
			// SensorGetCurrentValue2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.textBox_TempData);
			this.Controls.Add(this.textBox_CPUTempData);
			this.Controls.Add(this.textBox_PressureData);
			this.Controls.Add(this.textBox_CompassData);
			this.Controls.Add(this.label_TempData);
			this.Controls.Add(this.label_CPUTempData);
			this.Controls.Add(this.label_PressureData);
			this.Controls.Add(this.label_CompassData);
			this.Name = "SensorGetCurrentValue2";
			this.Size = new System.Drawing.Size(240, 200);
			this.ResumeLayout(false);
		}
		#endregion

		public SensorGetCurrentValue2() 
		{
			InitializeComponent();
			// This name is what ErrorResult receives on every failure reported by this control.
			this.Name = "aSensorGetCurrentValue";
			// Runs before the timer exists, so the flags are final before the first tick reads
			// them.
			GetSupported();
			this.dataTimer = new System.Windows.Forms.Timer();
			// A Windows Forms timer ticks on the UI thread, so the handler can write to the text
			// boxes directly.
			this.dataTimer.Interval = 500;
			this.dataTimer.Enabled = true;
			this.dataTimer.Tick += new System.EventHandler(this.SensorGetValues2);
		}

		/// <summary>
		/// An error on one sensor returns at once, so the later sensors' text is left unchanged for
		/// that tick. The next tick starts again from the first sensor.
		/// </summary>
		private void SensorGetValues2(object sender, System.EventArgs e)
		{
			// 20 bytes hold five 32-bit values, the most any read here returns (the compass).
			// Every sensor reuses this one buffer in turn.
			IntPtr pInfo = Marshal.AllocHGlobal(20);

			try
			{
				if (TempSupported == 1)
				{
					// The third argument matches how many 32-bit values are then read back: 1 for
					// each temperature, 2 for pressure and 5 for the compass.
					if (!api.aSensorGetCurrentValue((uint)eSensor.SENSOR_TEMPERATURE,pInfo,1/*Reading number*/))
					{
						ErrorResult.FuncError(this.Name);
						return;
					}
					int Temperature=Marshal.ReadInt32(pInfo,0);
					// Temperature arrives in tenths of a degree. For example, 253 is shown as "25.3
					// C" and -25 as "-2.5 C".
					textBox_TempData.Text = "Data : "+(Temperature < 0 ? "-" : "") + Math.Abs(Temperature/10) + "." + Math.Abs(Temperature%10) + " C";
				}

				if (CPUTempSupported == 1)
				{
					if (!api.aSensorGetCurrentValue((uint)eSensor.SENSOR_CPU_TEMPERATURE,pInfo,1/*Reading number*/))
					{
						ErrorResult.FuncError(this.Name);
						return;
					}
					int CPUTemperature=Marshal.ReadInt32(pInfo,0);
					// Uses the same tenths format as the temperature line. The sign is prefixed
					// separately because quotient and remainder are shown as absolute values, so
					// -5 gives "-0.5 C" even though -5/10 is 0.
					textBox_CPUTempData.Text = "Data : "+(CPUTemperature < 0 ? "-" : "") + Math.Abs(CPUTemperature/10) + "." + Math.Abs(CPUTemperature%10) + " C";
				}

				if (PressSupported == 1)
				{
					if (!api.aSensorGetCurrentValue((uint)eSensor.SENSOR_PRESSURE,pInfo,2/*Reading number*/))
					{
						ErrorResult.FuncError(this.Name);
						return;
					}
					int Pressure = Marshal.ReadInt32(pInfo,0);
					// Altitude is the second value, at byte offset 4 after the pressure.
					int Altitude = Marshal.ReadInt32(pInfo,4);
					// Both values are in hundredths, shown with two decimal digits. For example,
					// pressure 101325 shows "1013.25 hPa". Altitude -1234 shows "-12.34 m" because
					// the sign is prefixed and both parts are taken as absolute values, and -5
					// gives "-0.05 m".
					textBox_PressureData.Text = "P:"+Pressure/100 + "." + string.Format("{0:D2}",Pressure%100) + " hPa, A:"+(Altitude < 0 ? "-" : "") + Math.Abs(Altitude/100) + "." + string.Format("{0:D2}",Math.Abs(Altitude%100)) + " m";
				}

				if (CompassSupported == 1)
				{
					if (!api.aSensorGetCurrentValue((uint)eSensor.SENSOR_COMPASS,pInfo,5/*Reading number*/))
					{
						ErrorResult.FuncError(this.Name);
						return;
					}
					int Compass = Marshal.ReadInt32(pInfo,0);
					int Pitch = Marshal.ReadInt32(pInfo,4);
					int Roll = Marshal.ReadInt32(pInfo,8);
					int MagneticField = Marshal.ReadInt32(pInfo,12);
					int Heading = Marshal.ReadInt32(pInfo,16);
					// All five values are shown unscaled, in their buffer order at offsets 0, 4,
					// 8, 12 and 16.
					textBox_CompassData.Text = "A:"+Compass +", P:"+ Pitch +", R:"+ Roll +", MF:"+ MagneticField +", H:"+ Heading;
				}
			}
			finally
			{
				Marshal.FreeHGlobal(pInfo);
			}
		}

		/// <summary>
		/// Checks the sensors in a fixed order: temperature, CPU temperature, pressure, compass. A
		/// failing query returns early, so the sensors after it keep flag 0 and are never polled,
		/// while their controls stay visible.
		/// </summary>
		private void GetSupported()
		{
			int Enabled;
			// Each 4-byte buffer receives one 32-bit value from an api call and is reused for all
			// four sensors.
			IntPtr pEnabled = Marshal.AllocHGlobal(4);
			int Supported;
			IntPtr pSupported = Marshal.AllocHGlobal(4);

			try
			{
				if (!api.aSensorSupported((uint)eSensor.SENSOR_TEMPERATURE,pSupported))
				{
					ErrorResult.FuncError(this.Name);
					return;
				}
				Supported=Marshal.ReadInt32(pSupported);
				// Only a value of exactly 1 counts as supported; any other value hides this
				// sensor's controls.
				if (Supported == 1)
				{
					TempSupported = 1;
					if (!api.aSensorGetEnable((uint)eSensor.SENSOR_TEMPERATURE,pEnabled))
					{
						ErrorResult.FuncError(this.Name);
						return;
					}
					Enabled=Marshal.ReadInt32(pEnabled);
					// Enabling is requested only when the sensor does not already report 1.
					if (Enabled != 1)
					{
						api.aSensorSetEnable((uint)eSensor.SENSOR_TEMPERATURE,1);
					}
				}
				else
				{
					// The other controls have fixed locations, so hiding these leaves an empty gap
					// instead of shifting them up.
					label_TempData.Visible = false;
					textBox_TempData.Visible = false;
				}

				if (!api.aSensorSupported((uint)eSensor.SENSOR_CPU_TEMPERATURE,pSupported))
				{
					ErrorResult.FuncError(this.Name);
					return;
				}
				Supported=Marshal.ReadInt32(pSupported);
				if (Supported == 1)
				{
					CPUTempSupported = 1;
					if (!api.aSensorGetEnable((uint)eSensor.SENSOR_CPU_TEMPERATURE,pEnabled))
					{
						ErrorResult.FuncError(this.Name);
						return;
					}
					Enabled=Marshal.ReadInt32(pEnabled);
					if (Enabled != 1)
					{
						api.aSensorSetEnable((uint)eSensor.SENSOR_CPU_TEMPERATURE,1);
					}
				}
				else
				{
					label_CPUTempData.Visible = false;
					textBox_CPUTempData.Visible = false;
				}

				if (!api.aSensorSupported((uint)eSensor.SENSOR_PRESSURE,pSupported))
				{
					ErrorResult.FuncError(this.Name);
					return;
				}
				Supported=Marshal.ReadInt32(pSupported);
				if (Supported == 1)
				{
					PressSupported = 1;
					if (!api.aSensorGetEnable((uint)eSensor.SENSOR_PRESSURE,pEnabled))
					{
						ErrorResult.FuncError(this.Name);
						return;
					}
					Enabled=Marshal.ReadInt32(pEnabled);
					if (Enabled != 1)
					{
						api.aSensorSetEnable((uint)eSensor.SENSOR_PRESSURE,1);
					}
				}
				else
				{
					label_PressureData.Visible = false;
					textBox_PressureData.Visible = false;
				}

				if (!api.aSensorSupported((uint)eSensor.SENSOR_COMPASS,pSupported))
				{
					ErrorResult.FuncError(this.Name);
					return;
				}
				Supported=Marshal.ReadInt32(pSupported);
				if (Supported == 1)
				{
					CompassSupported = 1;
					if (!api.aSensorGetEnable((uint)eSensor.SENSOR_COMPASS,pEnabled))
					{
						ErrorResult.FuncError(this.Name);
						return;
					}
					Enabled=Marshal.ReadInt32(pEnabled);
					if (Enabled != 1)
					{
						api.aSensorSetEnable((uint)eSensor.SENSOR_COMPASS,1);
					}
				}
				else
				{
					label_CompassData.Visible = false;
					textBox_CompassData.Visible = false;
				}
			}
			finally
			{
				// Both buffers are reused across all four sensors and freed on every path.
				Marshal.FreeHGlobal(pEnabled);
				Marshal.FreeHGlobal(pSupported);
			}
		}
	}
}
