/*
 * Displays live readings from up to four sensors (accelerometer, light, proximity and gyroscope)
 * in read-only text boxes. The constructor first runs GetSupported, which records a 0/1 flag for
 * each sensor, hides the label and box of each unsupported sensor, and switches on any supported
 * sensor whose enable state is not 1. Only after that does it start a 500 ms Windows Forms timer.
 * On each Tick, SensorGetValues1 polls only the sensors whose flag is 1, through the shared
 * CDeviceApi instance, and rewrites their text boxes. Because the flags are set before the timer
 * exists, the first tick already sees the final support state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Runtime.InteropServices;

namespace DeviceApiSample.Sources
{
    public class SensorGetCurrentValue1 : System.Windows.Forms.UserControl
    {
    	private System.ComponentModel.IContainer components;

        private System.Windows.Forms.TextBox textBox_AccData;
        private System.Windows.Forms.TextBox textBox_LightData;
        private System.Windows.Forms.TextBox textBox_ProximityData;
        private System.Windows.Forms.TextBox textBox_GyroData;

        private System.Windows.Forms.Label label_AccData;
        private System.Windows.Forms.Label label_LightData;
        private System.Windows.Forms.Label label_ProximityData;
        private System.Windows.Forms.Label label_GyroData;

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
			base.Dispose (disposing);
		}

#region Component Designer generated code
	   /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.textBox_AccData = new System.Windows.Forms.TextBox();
            this.textBox_LightData = new System.Windows.Forms.TextBox();
            this.textBox_ProximityData = new System.Windows.Forms.TextBox();
            this.textBox_GyroData = new System.Windows.Forms.TextBox();

            this.label_AccData = new System.Windows.Forms.Label();
            this.label_LightData = new System.Windows.Forms.Label();
            this.label_ProximityData = new System.Windows.Forms.Label();
            this.label_GyroData = new System.Windows.Forms.Label();


			this.SuspendLayout();
			// 
            // textBox_AccData : Accelerometer Data
            // 
            this.textBox_AccData.Location = new System.Drawing.Point(20, 45);
            this.textBox_AccData.Name = "textBox_AccData";
            this.textBox_AccData.ReadOnly = true;
            this.textBox_AccData.Size = new System.Drawing.Size(180, 24);

			// 
            // textBox_LightData : Light Data
			// 
            this.textBox_LightData.Location = new System.Drawing.Point(20, 85);
            this.textBox_LightData.Name = "textBox_LightData";
            this.textBox_LightData.ReadOnly = true;
            this.textBox_LightData.Size = new System.Drawing.Size(180, 24);
			// 
            // textBox_ProximityData : Proximity Data
			// 
			this.textBox_ProximityData.Location = new System.Drawing.Point(20, 125);
            this.textBox_ProximityData.Name = "textBox_ProximityData";
            this.textBox_ProximityData.ReadOnly = true;
            this.textBox_ProximityData.Size = new System.Drawing.Size(180, 24);
			// 
            // textBox_GyroData : Gyroscope Data
			// 
			this.textBox_GyroData.Location = new System.Drawing.Point(20, 165);
            this.textBox_GyroData.Name = "textBox_GyroData";
            this.textBox_GyroData.ReadOnly = true;
            this.textBox_GyroData.Size = new System.Drawing.Size(180, 24);


			// 
            // Label_Data
			// 
            this.label_AccData.Location = new System.Drawing.Point(20, 30);
            this.label_AccData.Name = "label_AccData";
            this.label_AccData.Size = new System.Drawing.Size(100, 15);
            this.label_AccData.Text = "Accelerometer";

            this.label_LightData.Location = new System.Drawing.Point(20, 70);
            this.label_LightData.Name = "label_LightData";
            this.label_LightData.Size = new System.Drawing.Size(100, 15);
            this.label_LightData.Text = "Light";

            this.label_ProximityData.Location = new System.Drawing.Point(20, 110);
            this.label_ProximityData.Name = "label_ProximityData";
            this.label_ProximityData.Size = new System.Drawing.Size(100, 15);
            this.label_ProximityData.Text = "Proximity";

            this.label_GyroData.Location = new System.Drawing.Point(20, 150);
            this.label_GyroData.Name = "label_GyroData";
            this.label_GyroData.Size = new System.Drawing.Size(100, 15);
            this.label_GyroData.Text = "Gyroscope"; 


			// 
			// aSensorGetCurrentValue
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.textBox_AccData);
			this.Controls.Add(this.textBox_LightData);
			this.Controls.Add(this.textBox_ProximityData);
			this.Controls.Add(this.textBox_GyroData);

			this.Controls.Add(this.label_AccData);
			this.Controls.Add(this.label_LightData);
			this.Controls.Add(this.label_ProximityData);
			this.Controls.Add(this.label_GyroData);

			this.Name = "SensorGetCurrentValue1";
            this.Size = new System.Drawing.Size(240, 200);
			this.ResumeLayout(false);
		}

		#endregion

        DeviceApi.CDeviceApi api = new DeviceApi.CDeviceApi();

        /// <summary>
        /// Support flags stay at the default 0 unless GetSupported finds the sensor supported and
        /// sets them to 1; SensorGetValues1 polls a sensor only when its flag is exactly 1.
        /// </summary>
        private int AccSupported; 
        private int LightSupported;
        private int ProxSupported;
        private int GyroSupported;

        /// <summary>
        /// Created in the constructor rather than by the designer; as a Windows Forms timer, its
        /// Tick runs on the UI thread, so the handler can write to the text boxes directly.
        /// </summary>
        private System.Windows.Forms.Timer dataTimer;

        public SensorGetCurrentValue1()
        {
            this.InitializeComponent();
            this.Name = "aSensorGetCurrentValue";
            // Must run before the timer starts so the flags are final when the first tick polls.
            GetSupported();

            dataTimer = new System.Windows.Forms.Timer();
            dataTimer.Interval = 500; // .5 Seconds

            // Enabling the timer before the Tick handler is attached causes no missed tick,
            // because ticks are delivered through the message loop only after the constructor
            // returns.
            dataTimer.Enabled = true;

            dataTimer.Tick += new System.EventHandler(SensorGetValues1);
        }

        private void SensorGetValues1(System.Object sender, System.EventArgs e)
        {
	       // A fresh 12-byte buffer per tick holds up to three Int32 values at offsets 0, 4 and 8;
	       // the last argument of each aSensorGetCurrentValue call matches how many of those the
	       // code then reads, 3 for most sensors and 1 for proximity.
	       IntPtr pdwValue = Marshal.AllocHGlobal(12);

            try
            {
                if (AccSupported == 1)
                {
                    bool res = api.aSensorGetCurrentValue((uint)eSensor.SENSOR_ACCELEROMETER, pdwValue, 3);

                    // On failure the error is reported and the rest of this tick is skipped, so
                    // sensors later in the order keep their previous text; the next tick tries all
                    // of them again.
                    if (res == false)
                    {
                        ErrorResult.FuncError(this.Name);
                        return;
                    }

                    int X = Marshal.ReadInt32(pdwValue, 0);
                    int Y = Marshal.ReadInt32(pdwValue, 4);
                    int Z = Marshal.ReadInt32(pdwValue, 8);

                    // Example: X=12, Y=-3, Z=1000 gives "X:12, Y:-3, Z:1000".
                    textBox_AccData.Text = "X:" + X + ", Y:" + Y + ", Z:" + Z;
                }

                if (LightSupported == 1)
                {
                    bool res = api.aSensorGetCurrentValue((uint)eSensor.SENSOR_LIGHT, pdwValue, 3);
                    if (res == false)
                    {
                        ErrorResult.FuncError(this.Name);
                        return;
                    }

                    // The light sensor's three values are shown as two channels and a lux figure,
                    // read in that order from offsets 0, 4 and 8.
                    int Ch0 = Marshal.ReadInt32(pdwValue, 0);
                    int Ch1 = Marshal.ReadInt32(pdwValue, 4);
                    int Lux = Marshal.ReadInt32(pdwValue, 8);

                    textBox_LightData.Text = "Ch0:" + Ch0 + ", Ch1:" + Ch1 + ", Lux:" + Lux;
                }

                if (ProxSupported == 1)
                {

                    bool res = api.aSensorGetCurrentValue((uint)eSensor.SENSOR_PROXIMITY, pdwValue, 1);
                    if (res == false)
                    {
                        ErrorResult.FuncError(this.Name);
                        return;
                    }
                    // Only one value is requested for proximity, so only offset 0 is read.
                    int Data = Marshal.ReadInt32(pdwValue, 0);
                    textBox_ProximityData.Text = "Data : " + Data;
                }

                if (GyroSupported == 1)
                {
                    bool res = api.aSensorGetCurrentValue((uint)eSensor.SENSOR_GYROSCOPE, pdwValue, 3);
                    if (res == false)
                    {
                        ErrorResult.FuncError(this.Name);
                        return;
                    }

                    int X = Marshal.ReadInt32(pdwValue, 0);
                    int Y = Marshal.ReadInt32(pdwValue, 4);
                    int Z = Marshal.ReadInt32(pdwValue, 8);


                    textBox_GyroData.Text = "X:" + X + ", Y:" + Y + ", Z:" + Z;
                }
            }
            finally
            {
                // Freed on every path, including the early returns, so no tick leaves its buffer
                // allocated.
                Marshal.FreeHGlobal(pdwValue);
            }
        }

        private void GetSupported()
        {
            int dwEnable;

            // Two separate 4-byte buffers, one for the support flag and one for the enable state,
            // each reused for all four sensors.
            IntPtr pdwEnable = Marshal.AllocHGlobal(4);
            int dwSupported;
            IntPtr pdwSupported = Marshal.AllocHGlobal(4);

            try
            {
                bool res = api.aSensorSupported((uint)eSensor.SENSOR_ACCELEROMETER, pdwSupported);
                // A failed support or enable query ends the whole scan: flags for sensors not yet
                // reached stay 0, so those sensors are never polled, but their controls stay
                // visible.
                if (res == false)
                {
                    ErrorResult.FuncError(this.Name);
                    return;
                }
                dwSupported = Marshal.ReadInt32(pdwSupported);

                // Supported means exactly 1; the sensor is then marked for polling and is enabled
                // if its enable state reads as anything but 1.
                if (dwSupported == 1 )
                {
                    AccSupported = 1;

                    res = api.aSensorGetEnable((uint)eSensor.SENSOR_ACCELEROMETER, pdwEnable);
                    if (res == false)
                    {
                        ErrorResult.FuncError(this.Name);
                        return;
                    }
                    dwEnable = Marshal.ReadInt32(pdwEnable);
                    if(dwEnable != 1)
                    {
                        // Turns the sensor on so the timer's reads have a running sensor; nothing
                        // in this class turns it off again.
                        api.aSensorSetEnable((uint)eSensor.SENSOR_ACCELEROMETER, 1);
                    }
                }
                else
                {
                    // An unsupported sensor loses both its label and its box; the other controls
                    // keep their fixed positions, so a gap is left.
                    label_AccData.Visible = false;
                    textBox_AccData.Visible = false;
                }

                res = api.aSensorSupported((uint)eSensor.SENSOR_LIGHT, pdwSupported);
                if (res == false)
                {
                    ErrorResult.FuncError(this.Name);
                    return;
                }
                dwSupported = Marshal.ReadInt32(pdwSupported);

                if (dwSupported == 1 )
                {
                    LightSupported = 1;

                    res = api.aSensorGetEnable((uint)eSensor.SENSOR_LIGHT, pdwEnable);
                    if (res == false)
                    {
                        ErrorResult.FuncError(this.Name);
                        return;
                    }
                    dwEnable = Marshal.ReadInt32(pdwEnable);
                    if(dwEnable != 1)
                    {
                        api.aSensorSetEnable((uint)eSensor.SENSOR_LIGHT, 1);
                    }
                }
                else
                {
                    label_LightData.Visible = false;
                    textBox_LightData.Visible = false;
                }

                res = api.aSensorSupported((uint)eSensor.SENSOR_PROXIMITY, pdwSupported);
                if (res == false)
                {
                    ErrorResult.FuncError(this.Name);
                    return;
                }
                dwSupported = Marshal.ReadInt32(pdwSupported);

                if (dwSupported == 1 )
                {
                    ProxSupported = 1;

                    res = api.aSensorGetEnable((uint)eSensor.SENSOR_PROXIMITY, pdwEnable);
                    if (res == false)
                    {
                        ErrorResult.FuncError(this.Name);
                        return;
                    }
                    dwEnable = Marshal.ReadInt32(pdwEnable);
                    if(dwEnable != 1)
                    {
                        api.aSensorSetEnable((uint)eSensor.SENSOR_PROXIMITY, 1);
                    }
                }
                else
                {
                    label_ProximityData.Visible = false;
                    textBox_ProximityData.Visible = false;
                }

                res = api.aSensorSupported((uint)eSensor.SENSOR_GYROSCOPE, pdwSupported);
                if (res == false)
                {
                    ErrorResult.FuncError(this.Name);
                    return;
                }
                dwSupported = Marshal.ReadInt32(pdwSupported);

                if (dwSupported == 1 )
                {
                    GyroSupported = 1;

                    res = api.aSensorGetEnable((uint)eSensor.SENSOR_GYROSCOPE, pdwEnable);
                    if (res == false)
                    {
                        ErrorResult.FuncError(this.Name);
                        return;
                    }
                    dwEnable = Marshal.ReadInt32(pdwEnable);
                    if(dwEnable != 1)
                    {
                        api.aSensorSetEnable((uint)eSensor.SENSOR_GYROSCOPE, 1);
                    }
                }
                else
                {
                    label_GyroData.Visible = false;
                    textBox_GyroData.Visible = false;
                }
            }
            finally
            {
                // Both buffers are freed on every exit, including the early returns.
                Marshal.FreeHGlobal(pdwEnable);
                Marshal.FreeHGlobal(pdwSupported);
            }
        }


    }
}
