/*
 * Registers a hidden message window as the target for gyroscope interrupts and shows the sensor's
 * X, Y and Z readings in a read-only text box each time that window receives message 32121. The
 * constructor first calls GetSupported, which reads the support flag and switches the sensor on if
 * it is off. Only a flag of 1 leads to registering the window's handle with
 * aGyroscopeSetIntTarget. On each message the window calls back into the control's GetGyrIntData,
 * which reads three 32-bit values from the sensor. Disposing the control also disposes the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;	// for Marshal

namespace DeviceApiSample.Sources
{
	using System;
	using System.Runtime.InteropServices;
	using System.Drawing;
	using System.Windows.Forms;
	using Microsoft.WindowsCE.Forms;

	using DeviceApi;

	/// <summary>
	/// Summary description for GyroscopeSetIntTarget.
	/// </summary>
	public class GyroscopeSetIntTarget : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TextBox textBox_GyrIntData;
		private System.Windows.Forms.Label label_GyrIntData;

		/// <summary>
		/// Created in the constructor before any device call, so its handle exists when
		/// registration needs it and Dispose can release it without a null check.
		/// </summary>
		internal CGyrIntMsgWnd gyrIntMsgWnd;
		DeviceApi.CDeviceApi api = new DeviceApi.CDeviceApi();
		/// <summary>
		/// Raw value from aSensorSupported. It stays 0 if that query fails, and the constructor
		/// then skips registration.
		/// </summary>
		int GyrSupported = 0;

		public GyroscopeSetIntTarget()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.Name = "GyroscopeSetIntTarget";

			gyrIntMsgWnd = new CGyrIntMsgWnd(this);

			GetSupported();

			// Only exactly 1 counts as supported. Any other value, including the 0 left by a
			// failed query, leaves no interrupt target set.
			if (GyrSupported == 1)   // Enable - Enable GyroscopeInt 
			{
				if (!api.aGyroscopeSetIntTarget(gyrIntMsgWnd.Hwnd))
					ErrorResult.FuncError(this.Name);
			}

		}

		internal class CGyrIntMsgWnd : MessageWindow
		{
			private GyroscopeSetIntTarget _gyrSetIntTarget;

			public CGyrIntMsgWnd(GyroscopeSetIntTarget gyrSetIntTarget)
			{
				_gyrSetIntTarget = gyrSetIntTarget;
			}

			protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message m)
			{
				int msg = m.Msg; 
				// Every message, matched or not, still reaches the base WndProc after this check.
				if (32121 == msg)
				{
					_gyrSetIntTarget.GetGyrIntData();
				}
				// pass message on to base WndProc
				base.WndProc(ref m); 
			}
		}

		private void GetSupported()
		{
			int enable_val;

			// Each buffer receives one 32-bit int from the API. The finally block frees both on
			// every path, including the early returns after a failed call.
			IntPtr supported = Marshal.AllocHGlobal(4);
			IntPtr gyr_enable = Marshal.AllocHGlobal(4);

			try
			{
				if (!api.aSensorSupported((uint)eSensor.SENSOR_GYROSCOPE, supported)) // Supported - Check Supported of Gyroscope
				{
					ErrorResult.FuncError(this.Name);
					return;
				}

				GyrSupported = Marshal.ReadInt32(supported);

				if (GyrSupported == 1)
				{
					if (!api.aSensorGetEnable((uint)eSensor.SENSOR_GYROSCOPE, gyr_enable)) // Get Enable Value
					{
						ErrorResult.FuncError(this.Name);
						return;
					}

					enable_val = Marshal.ReadInt32(gyr_enable);

					// The enable call is made only when the sensor is not already at 1, so an
					// already-enabled sensor is left untouched.
					if (enable_val != 1)
					{
						api.aSensorSetEnable((uint)eSensor.SENSOR_GYROSCOPE, 1);   // Enable the gyroscope sensor
					}
				}
			}
			finally
			{
				Marshal.FreeHGlobal(supported);
				Marshal.FreeHGlobal(gyr_enable);
			}
		}

		public void GetGyrIntData()
		{
			// Three 4-byte ints, 12 bytes in all, matching the count of 3 passed to the API.
			// Offsets 0, 4 and 8 hold X, Y and Z: with 5, -2 and 0 the box shows "X:5, Y:-2, Z:0".
			IntPtr ptr_gyr_data = Marshal.AllocHGlobal(4 * 3);
			try
			{
				if (!api.aSensorGetCurrentValue((uint)eSensor.SENSOR_GYROSCOPE, ptr_gyr_data, 3))
				{
					ErrorResult.FuncError(this.Name);
					return;
				}

				int x = Marshal.ReadInt32(ptr_gyr_data,0);
				int y = Marshal.ReadInt32(ptr_gyr_data,4);
				int z = Marshal.ReadInt32(ptr_gyr_data,8);

				this.textBox_GyrIntData.Text = "X:" + x +", Y:"+ y+", Z:" +z;
			}
			finally
			{
				Marshal.FreeHGlobal(ptr_gyr_data);
			}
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
				// Closes the interrupt target window, so no later message reaches this control.
				gyrIntMsgWnd.Dispose();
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
            this.textBox_GyrIntData = new System.Windows.Forms.TextBox();
            this.label_GyrIntData = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBox_GyrIntData
            // 
            this.textBox_GyrIntData.Location = new System.Drawing.Point(20, 100);
            this.textBox_GyrIntData.Name = "textBox_GyrIntData";
            this.textBox_GyrIntData.ReadOnly = true;
            this.textBox_GyrIntData.Size = new System.Drawing.Size(180, 24);
            // 
            // label_GyrIntData
            // 
            this.label_GyrIntData.Location = new System.Drawing.Point(20, 80);
            this.label_GyrIntData.Name = "label_GyrIntData";
            this.label_GyrIntData.Size = new System.Drawing.Size(150, 20);
            this.label_GyrIntData.Text = "Gyroscope Interrupt Value";
            // 
            // GyroscopeSetIntTarget
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.textBox_GyrIntData);
            this.Controls.Add(this.label_GyrIntData);
            this.Name = "GyroscopeSetIntTarget";
            this.Size = new System.Drawing.Size(240, 200);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
