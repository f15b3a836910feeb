/*
 * Provides a panel whose ON and OFF buttons switch the phone's power through DeviceApi.CDeviceApi
 * and show the outcome in label1. Each click handler creates its own device object, requests the
 * new state with aPhoneSetPowerOn, waits five seconds, then reads the state back through a 4-byte
 * unmanaged buffer and compares it with the value it asked for.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DeviceApiSample.Sources
{
  public class aPhoneSetPowerOn : System.Windows.Forms.UserControl
  {
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.Button button_on;
    private System.Windows.Forms.Button button_off;
    private System.Windows.Forms.Label label1;

    public aPhoneSetPowerOn()
    {
      InitializeComponent();

      // Assign the control's name.
      this.Name = "aPhoneSetPowerOn";
    }

    private void TurnOn(object sender, EventArgs e)
    {
      const uint ON = 1;

      // New DeviceApi.
      DeviceApi.CDeviceApi DeviceObj_ = new DeviceApi.CDeviceApi();
      if (DeviceObj_ == null)
      {
        ErrorResult.ParamError(this.Name);
        return;
      }

      label1.Text = "Try to turn on ...";
      // Repaints now, because the Sleep below blocks the UI thread and the message loop could not
      // paint the new text until the handler returns.
      label1.Update();
      if (! DeviceObj_.aPhoneSetPowerOn(ON))
      {
        ErrorResult.FuncError(this.Name);
        // Returning here skips the wait and the read-back, so the label keeps its "Try to turn on
        // ..." text.
        return;
      }

      // Wait for power on.
      System.Threading.Thread.Sleep(5000);

      // The native call writes the status into this 4-byte buffer; the finally block frees it even
      // if the call or the read throws.
      IntPtr onPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(int)));
      try
      {
        DeviceObj_.aPhoneGetPowerStatus(onPtr);
        int on = Marshal.ReadInt32(onPtr);
        // on is int and ON is uint, so both widen to long before comparing: a status of 1 reports
        // OK, while 0 or -1 reports FAILED.
        if (on == ON)
        {
          label1.Text = "Try to turn on ... OK";
        }
        else
        {
          label1.Text = "Try to turn on ... FAILED";
        }
        label1.Update();
      }
      finally
      {
        Marshal.FreeHGlobal(onPtr);
      }
    }

    private void TurnOff(object sender, EventArgs e)
    {
      const uint OFF = 0;

      // New DeviceApi.
      DeviceApi.CDeviceApi DeviceObj_ = new DeviceApi.CDeviceApi();
      if (DeviceObj_ == null)
      {
        ErrorResult.ParamError(this.Name);
        return;
      }

      label1.Text = "Try to turn off ...";
      label1.Update();
      if (! DeviceObj_.aPhoneSetPowerOn(OFF))
      {
        ErrorResult.FuncError(this.Name);
        return;
      }

      System.Threading.Thread.Sleep(5000);

      IntPtr onPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(int)));
      try
      {
        DeviceObj_.aPhoneGetPowerStatus(onPtr);
        int on = Marshal.ReadInt32(onPtr);
        // Same check as in TurnOn with OFF (0): only a status of exactly 0 reports OK.
        if (on == OFF)
        {
          label1.Text = "Try to turn off ... OK";
        }
        else
        {
          label1.Text = "Try to turn off ... FAILED";
        }
        label1.Update();
      }
      finally
      {
        Marshal.FreeHGlobal(onPtr);
      }
    }

    #region Component Designer generated code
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

    private void InitializeComponent()
    {
      this.button_on = new System.Windows.Forms.Button();
      this.button_off = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // button_on
      // 
      this.button_on.Location = new System.Drawing.Point(35, 107);
      this.button_on.Name = "button_on";
      this.button_on.Size = new System.Drawing.Size(72, 31);
      this.button_on.TabIndex = 0;
      this.button_on.Text = "ON";
      this.button_on.Click += new System.EventHandler(this.TurnOn);
      // 
      // button_off
      // 
      this.button_off.Location = new System.Drawing.Point(119, 107);
      this.button_off.Name = "button_off";
      this.button_off.Size = new System.Drawing.Size(72, 31);
      this.button_off.TabIndex = 0;
      this.button_off.Text = "OFF";
      this.button_off.Click += new System.EventHandler(this.TurnOff);
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(35, 25);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(156, 68);
      this.label1.Text = "Press button to control power";
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.label1);
      this.Controls.Add(this.button_off);
      this.Controls.Add(this.button_on);
      this.Name = "aPhoneSetPowerOn";
      this.Size = new System.Drawing.Size(240, 200);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
