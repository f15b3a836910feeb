/*
 * Entry point that runs the capture form until the application exits.
 */
using System;
using System.Windows.Forms;

namespace tCapture
{
  static class Program
  {
    [STAThread]
    static void Main()
    {
      Application.Run(new Form1());
    }
  }
}
