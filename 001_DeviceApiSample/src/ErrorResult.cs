using System;
using System.Windows.Forms;

namespace DeviceApiSample
{
	/// <summary>
	/// Tells the user which panel's device call failed. Both calls show a modal message box and
	/// return when it is closed.
	/// </summary>
	internal static class ErrorResult
	{
		public static void ParamError(string name)
		{
			MessageBox.Show(name + " : parameter error", "DeviceApiSample", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
		}

		public static void FuncError(string name)
		{
			MessageBox.Show(name + " : function failed", "DeviceApiSample", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
		}
	}
}
