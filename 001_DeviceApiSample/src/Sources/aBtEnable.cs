/*
 * A user control whose ON and OFF buttons switch Bluetooth through CDeviceApi and show the outcome
 * in a label. Each click builds a new CDeviceApi, calls aBtEnable with 1 or 0, and pauses. It then
 * reads an Int32 status into unmanaged memory and compares it with the requested state. If either
 * device call returns false, ErrorResult gets the control's name and the label keeps its
 * in-progress text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using DeviceApi;
using System.Threading;

namespace DeviceApiSample.Sources
{
	/// <summary>
	/// CDeviceApi 의 Sample Class
	/// </summary>
    public class aBtEnable : System.Windows.Forms.UserControl
	{
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button button_on;
        private System.Windows.Forms.Button button_off;
        private System.Windows.Forms.Label label1;

        #region Constructor & Destructor
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer
		/// <summary> 
		/// Designer 지원에 필요한 메서드입니다.
		/// </summary>
        private void InitializeComponent()
        {
            this.button_on = new System.Windows.Forms.Button();
            this.button_off = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button_on
            // 
            this.button_on.Location = new System.Drawing.Point(33, 115);
            this.button_on.Name = "button_on";
            this.button_on.Size = new System.Drawing.Size(72, 31);
            this.button_on.TabIndex = 0;
            this.button_on.Text = "ON";
            this.button_on.Click +=new EventHandler(TurnOn);
            // 
            // button_off
            // 
            this.button_off.Location = new System.Drawing.Point(120, 115);
            this.button_off.Name = "button_off";
            this.button_off.Size = new System.Drawing.Size(72, 31);
            this.button_off.TabIndex = 0;
            this.button_off.Text = "OFF";
            this.button_off.Click += new System.EventHandler(TurnOff);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(33, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(159, 70);
            this.label1.Text = "label1";
            // 
            // aBtEnable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button_off);
            this.Controls.Add(this.button_on);
            this.Name = "aBtEnable";
            this.Size = new System.Drawing.Size(240, 200);
            this.ResumeLayout(false);
        }
        #endregion

        public aBtEnable()
		{
			InitializeComponent();
			this.Name = "aBtEnable";
            // Clears the designer's placeholder "label1" so the label stays blank until a button
            // is clicked.
            label1.Text = "";
		}


        /// <summary>
        /// Handles ON and reports OK only when the status read after the pause is nonzero.
        /// </summary>
        private void TurnOn(object sender, System.EventArgs e)
        {
            CDeviceApi cs_api = new CDeviceApi();
            if (cs_api == null)
            {
                ErrorResult.ParamError(this.Name);
                return;
            }

            label1.Text = "Try to turn on Bluetooth...";
            if (!cs_api.aBtEnable(1))
            {
                ErrorResult.FuncError(this.Name);
                return;
            }

            // Blocks the UI thread for 3000 ms, so the status check happens three seconds after
            // the enable request; TurnOff waits 1000 ms instead.
            Thread.Sleep(3000);

            // Four bytes hold the Int32 that aBtStatus writes; the finally block frees them even
            // on the early return after a failed status call.
            IntPtr p = Marshal.AllocHGlobal(4);
            try
            {
                if (!cs_api.aBtStatus(p))
                {
                    ErrorResult.FuncError(this.Name);
                    return;
                }

                if (Marshal.ReadInt32(p) != 0)
                {
                    label1.Text = "Try to turn on Bluetooth...OK";
                }
                else
                {
                    label1.Text = "Try to turn on Bluetooth...Failed";
                }
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }
        }

        /// <summary>
        /// Handles OFF the same way with argument 0, and treats a zero status as success, the
        /// reverse of TurnOn.
        /// </summary>
        private void TurnOff(object sender, System.EventArgs e)
        {
            CDeviceApi cs_api = new CDeviceApi();
            if (cs_api == null)
            {
                ErrorResult.ParamError(this.Name);
                return;
            }

            label1.Text = "Try to turn off Bluetooth...";
            if (!cs_api.aBtEnable(0))
            {
                ErrorResult.FuncError(this.Name);
                return;
            }

            Thread.Sleep(1000);

            IntPtr p = Marshal.AllocHGlobal(4);
            try
            {
                if (!cs_api.aBtStatus(p))
                {
                    ErrorResult.FuncError(this.Name);
                    return;
                }

                if (Marshal.ReadInt32(p) == 0)
                {
                    label1.Text = "Try to turn off Bluetooth...OK";
                }
                else
                {
                    label1.Text = "Try to turn off Bluetooth...Failed";
                }
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }
        }

	}
}
