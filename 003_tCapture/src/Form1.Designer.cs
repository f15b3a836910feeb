namespace tCapture
{
  partial class Form1
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.mainMenu1 = new System.Windows.Forms.MainMenu();
      this.buttonPreviewCapture = new System.Windows.Forms.Button();
      this.buttonExit = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // buttonPreviewCapture
      // 
      
      this.buttonPreviewCapture.Location = new System.Drawing.Point(0, 217);
      this.buttonPreviewCapture.Name = "buttonPreviewCapture";
      this.buttonPreviewCapture.Size = new System.Drawing.Size(120, 33);
      this.buttonPreviewCapture.TabIndex = 0;
      this.buttonPreviewCapture.Text = "Capture";
      this.buttonPreviewCapture.Click += new System.EventHandler(this.buttonPreviewCapture_Click);
      // 
      // buttonExit
      // 
      this.buttonExit.Location = new System.Drawing.Point(118, 217);
      this.buttonExit.Name = "buttonExit";
      this.buttonExit.Size = new System.Drawing.Size(120, 33);
      this.buttonExit.TabIndex = 1;
      this.buttonExit.Text = "EXIT";
      this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
      // 
      // Form1
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoScroll = true;
      this.ClientSize = new System.Drawing.Size(238, 290);
      this.Controls.Add(this.buttonExit);
      this.Controls.Add(this.buttonPreviewCapture);
      this.Menu = this.mainMenu1;
      this.MinimizeBox = false;
      this.Name = "Form1";
      this.Text = "tCapture";
      this.Closed += new System.EventHandler(this.buttonExit_Click);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.MainMenu mainMenu1;
    private System.Windows.Forms.Button buttonPreviewCapture;
    private System.Windows.Forms.Button buttonExit;
  }
}
