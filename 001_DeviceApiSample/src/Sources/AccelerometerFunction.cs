/*
 * Shows and changes two accelerometer settings, auto display rotation and auto display off,
 * through one CDeviceApi instance. GetState runs once from the constructor and again after every
 * checkbox change. It checks that the device supports the accelerometer and turns the sensor on if
 * it reports as off. It then reads both settings into the checkboxes and their ON/OFF labels, or
 * hides all four controls when the accelerometer is not supported. Each checkbox handler writes 1
 * or 0 and then re-reads, so the screen shows what the device reports rather than what was
 * clicked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using DeviceApi;

namespace DeviceApiSample.Sources
{
	/// <summary>
	/// Summary description for AccelerometerFunction.
	/// </summary>
	public class AccelerometerFunction : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.CheckBox check_AutoRotation;
		private System.Windows.Forms.CheckBox check_AutoDisplayOff;
		private System.Windows.Forms.Label label_AutoRotation;
		private System.Windows.Forms.Label label_AutoDisplayOff;

		/// <summary>
		/// Shared by both handlers and GetState for the life of the control.
		/// </summary>
		CDeviceApi api = new CDeviceApi();

		public AccelerometerFunction()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// UserControl name
			this.Name = "AccelerometerFunction";

			// Must follow InitializeComponent, because GetState writes to the checkboxes and
			// labels it creates.
			GetState();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.check_AutoRotation = new System.Windows.Forms.CheckBox();
			this.check_AutoDisplayOff = new System.Windows.Forms.CheckBox();
			this.label_AutoRotation = new System.Windows.Forms.Label();
			this.label_AutoDisplayOff = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// check_AutoRotation
			// 
			this.check_AutoRotation.Location = new System.Drawing.Point(7, 80);
			this.check_AutoRotation.Name = "check_AutoRotation";
			this.check_AutoRotation.Size = new System.Drawing.Size(173, 20);
			this.check_AutoRotation.Text = "Auto Display Rotation";
			this.check_AutoRotation.CheckStateChanged += new System.EventHandler(this.check_AutoRotation_CheckStateChanged);
			// 
			// check_AutoDisplayOff
			// 
			this.check_AutoDisplayOff.Location = new System.Drawing.Point(7, 120);
			this.check_AutoDisplayOff.Name = "check_AutoDisplayOff";
			this.check_AutoDisplayOff.Size = new System.Drawing.Size(173, 20);
			this.check_AutoDisplayOff.Text = "Auto Display Off";
			this.check_AutoDisplayOff.CheckStateChanged += new System.EventHandler(this.check_AutoDisplayOff_CheckStateChanged);
			// 
			// label_AutoRotation
			// 
			this.label_AutoRotation.Location = new System.Drawing.Point(186, 80);
			this.label_AutoRotation.Name = "label_AutoRotation";
			this.label_AutoRotation.Size = new System.Drawing.Size(50, 20);
			this.label_AutoRotation.Text = "OFF";
			// 
			// label_AutoDisplayOff
			// 
			this.label_AutoDisplayOff.Location = new System.Drawing.Point(186, 120);
			this.label_AutoDisplayOff.Name = "label_AutoDisplayOff";
			this.label_AutoDisplayOff.Size = new System.Drawing.Size(50, 20);
			this.label_AutoDisplayOff.Text = "OFF";
			// 
			// SensorEnable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.check_AutoDisplayOff);
			this.Controls.Add(this.check_AutoRotation);
			this.Controls.Add(this.label_AutoRotation);
			this.Controls.Add(this.label_AutoDisplayOff);
			this.Name = "SensorEnable";
			this.Size = new System.Drawing.Size(240, 200);
			this.ResumeLayout(false);
		}
		#endregion

		#region OnControl Event
		private void check_AutoRotation_CheckStateChanged(object sender, System.EventArgs e)
		{
			if ( check_AutoRotation.Checked )
			{
				api.aAccelerometerSetDisplayRotation(1);
			}
			else
			{
				api.aAccelerometerSetDisplayRotation(0);
			}
			// Re-reads from the device. Changing Checked inside GetState raises this handler
			// again, but only when the value differs, so the nested calls settle once the boxes
			// match the device.
			GetState();
		}

		private void check_AutoDisplayOff_CheckStateChanged(object sender, System.EventArgs e)
		{
			if ( check_AutoDisplayOff.Checked)
			{
				api.aAccelerometerSetDisplayOff(1);
			}
			else
			{
				api.aAccelerometerSetDisplayOff(0);
			}

			GetState();
		}
		#endregion

		private void GetState()
		{
			int iResult;
			// One 4-byte buffer receives the sensor enable flag, then the rotation setting, then
			// the display-off setting, overwritten each time.
			IntPtr lpEnable = Marshal.AllocHGlobal(sizeof(UInt32));
			int iAccelerometerSupport;
			IntPtr lpSupport = Marshal.AllocHGlobal(sizeof(UInt32));

			try
			{
				// A false return means the call failed, and the support flag in lpSupport is read
				// only after success.
				if( false == api.aSensorSupported((uint)eSensor.SENSOR_ACCELEROMETER, lpSupport))
				{
					ErrorResult.FuncError(Name);
					return;
				}
				else
				{
					iAccelerometerSupport = Marshal.ReadInt32(lpSupport);

					// Only exactly 1 counts as supported; any other value leads to the else branch
					// that hides every control.
					if ( iAccelerometerSupport == 1 )
					{
						if( false == api.aSensorGetEnable((uint)eSensor.SENSOR_ACCELEROMETER, lpEnable))
						{
							ErrorResult.FuncError(Name);
							return;
						}
				
						iResult = Marshal.ReadInt32(lpEnable);

						// The sensor is switched on before its settings are read whenever it does
						// not report exactly 1.
						if( iResult != 1 )
						{
							api.aSensorSetEnable((uint)eSensor.SENSOR_ACCELEROMETER, 1);
						}

						if( false == api.aAccelerometerGetDisplayRotation(lpEnable))
						{
							ErrorResult.FuncError(Name);
							return;
						}

						iResult = Marshal.ReadInt32(lpEnable);

						// Only 1 means on, so 0 or any other value shows OFF.
						if( iResult == 1 )
						{
							check_AutoRotation.Checked = true;
							label_AutoRotation.Text = "ON";
						}
						else
						{
							check_AutoRotation.Checked = false;
							label_AutoRotation.Text = "OFF";
						}

						if( false == api.aAccelerometerGetDisplayOff(lpEnable))
						{
							ErrorResult.FuncError(Name);
							return;
						}

						iResult = Marshal.ReadInt32(lpEnable);

						if( iResult == 1 )
						{
							check_AutoDisplayOff.Checked = true;
							label_AutoDisplayOff.Text = "ON";
						}
						else
						{
							check_AutoDisplayOff.Checked = false;
							label_AutoDisplayOff.Text = "OFF";
						}
					}
					else
					{
						this.check_AutoRotation.Visible = false;
						this.label_AutoRotation.Visible = false;
						this.check_AutoDisplayOff.Visible = false;
						this.label_AutoDisplayOff.Visible = false;
					}

				}
			}
			finally
			{
				// Runs on every path, including the early returns after a failed call.
				Marshal.FreeHGlobal(lpEnable);
				Marshal.FreeHGlobal(lpSupport);
			}
		}// end private void  GetState()
	}// end public class AccelerometerFunction : System.Windows.Forms.UserControl
}
