/*
 * Offers one-button calibration for the accelerometer, gyroscope and compass through a
 * DeviceApi.CDeviceApi instance that the control owns. The constructor builds the three buttons
 * and renames the control. It then asks the API which of the three sensors are supported and hides
 * each button whose sensor does not report exactly 1. Each click handler shows the wait cursor,
 * runs the matching calibration call synchronously on the UI thread, shows a success or failure
 * message box and then restores the earlier cursor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Runtime.InteropServices;

namespace DeviceApiSample.Sources
{
    public class SensorCalibration : System.Windows.Forms.UserControl
    {
    	private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button button_AccCalibration;
        private System.Windows.Forms.Button button_GyroCalibration;
        private System.Windows.Forms.Button button_CompassCalibration;

        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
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
			this.button_AccCalibration = new System.Windows.Forms.Button();
			this.button_GyroCalibration = new System.Windows.Forms.Button();
			this.button_CompassCalibration = new System.Windows.Forms.Button();

			this.SuspendLayout();
			// 
			// button_AccCalibration
			// 
			this.button_AccCalibration.Location = new System.Drawing.Point(35, 50);
			this.button_AccCalibration.Name = "button_AccCalibration";
			this.button_AccCalibration.Size = new System.Drawing.Size(170, 26);
			this.button_AccCalibration.Text = "Accelerometer Calibration";
			this.button_AccCalibration.Click += new System.EventHandler(this.button_AccCalibration_Click);
			// 
			// button_GyroCalibration
			// 
			this.button_GyroCalibration.Location = new System.Drawing.Point(35, 95);
			this.button_GyroCalibration.Name = "button_GyroCalibration";
			this.button_GyroCalibration.Size = new System.Drawing.Size(170, 26);
			this.button_GyroCalibration.Text = "Gyroscope Calibration";
			this.button_GyroCalibration.Click += new System.EventHandler(this.button_GyroCalibration_Click);
			// 
			// button_CompassCalibration
			// 
            this.button_CompassCalibration.Location = new System.Drawing.Point(35, 140);
			this.button_CompassCalibration.Name = "button_CompassCalibration";
			this.button_CompassCalibration.Size = new System.Drawing.Size(170, 26);
			this.button_CompassCalibration.Text = "Compass Calibration";
			this.button_CompassCalibration.Click += new System.EventHandler(this.button_CompassCalibration_Click);
			// 
			// aSensorCalibration
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.button_AccCalibration);
			this.Controls.Add(this.button_GyroCalibration);
			this.Controls.Add(this.button_CompassCalibration);
			this.Name = "SensorCalibration";
            this.Size = new System.Drawing.Size(240, 200);
			this.ResumeLayout(false);
		}

		#endregion
        /// <summary>
        /// One API wrapper per control instance, used by GetSupported and by all three click
        /// handlers.
        /// </summary>
        DeviceApi.CDeviceApi api = new DeviceApi.CDeviceApi();

        public SensorCalibration()
        {
            this.InitializeComponent();
            // Set after InitializeComponent and before GetSupported, so any error reported during
            // the support checks carries the name aSensorCalibration rather than the designer name
            // SensorCalibration.
            this.Name = "aSensorCalibration";
            GetSupported();
        }

        private void button_AccCalibration_Click(object sender, System.EventArgs e)
        {
            // The current cursor is saved so it can be put back after the calibration call
            // returns; the gyroscope and compass handlers repeat the same save, swap and restore
            // steps.
            Cursor cr = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            bool result = api.aAccelerometerRunCalibration();

            if (result == true)
            {
                MessageBox.Show("Calibration Success.");
            }
            else
            {
                MessageBox.Show("Calibration Fail.");
            }
            // Runs only after the modal message box is closed, so the wait cursor stays until the
            // user acknowledges the result.
            System.Windows.Forms.Cursor.Current = cr;
        }

        private void button_GyroCalibration_Click(object sender, System.EventArgs e)
        {
            Cursor cr = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            bool result = api.aGyroscopeRunCalibration();

            if (result == true)
            {
                MessageBox.Show("Calibration Success.");
            }
            else
            {
                MessageBox.Show("Calibration Fail.");
            }
            System.Windows.Forms.Cursor.Current = cr;
        }

        private void button_CompassCalibration_Click(object sender, System.EventArgs e)
        {
            Cursor cr = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            bool result = api.aCompassRunCalibration();

            if (result == true)
            {
                MessageBox.Show("Calibration Success.");
            }
            else
            {
                MessageBox.Show("Calibration Fail.");
            }
            System.Windows.Forms.Cursor.Current = cr;
        }

        private void GetSupported()
        {
            int dwSupported;

            // One 4-byte unmanaged buffer is reused for all three queries; after each successful
            // call its first Int32 is read as the support flag.
            IntPtr pdwSupported = Marshal.AllocHGlobal(4);

            try
            {
                bool res = api.aSensorSupported((uint)eSensor.SENSOR_ACCELEROMETER, pdwSupported);
                // A failed query is reported through ErrorResult.FuncError and returns at once, so
                // the sensors after it are never checked; for example, if the accelerometer query
                // fails, the gyroscope and compass buttons stay visible.
                if (res == false)
                {
                    ErrorResult.FuncError(this.Name);
                    return;
                }
                dwSupported = Marshal.ReadInt32(pdwSupported);
                // Any value other than exactly 1, including 0, hides the button.
                if (dwSupported != 1)
                {
                    button_AccCalibration.Visible = false;
                }

                res = api.aSensorSupported((uint)eSensor.SENSOR_GYROSCOPE, pdwSupported);
                if (res == false)
                {
                    ErrorResult.FuncError(this.Name);
                    return;
                }
                dwSupported = Marshal.ReadInt32(pdwSupported);

                if (dwSupported != 1)
                {
                    button_GyroCalibration.Visible = false;
                }

                res = api.aSensorSupported((uint)eSensor.SENSOR_COMPASS, pdwSupported);
                if (res == false)
                {
                    ErrorResult.FuncError(this.Name);
                    return;
                }
                dwSupported = Marshal.ReadInt32(pdwSupported);
                if (dwSupported != 1)
                {
                    button_CompassCalibration.Visible = false;
                }
            }
            finally
            {
                // Runs on every exit path, including the early returns, so the buffer is freed
                // exactly once.
                Marshal.FreeHGlobal(pdwSupported);
            }
        }


    }
}
