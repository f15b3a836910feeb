// Stand-in for MessageWindow and Message of the .NET Compact Framework's Microsoft.WindowsCE.Forms:
// a window known by its Hwnd, whose WndProc receives the messages posted to it, on the thread that
// created the window.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
	public struct Message
	{
		public IntPtr HWnd { get; set; }
		public int Msg { get; set; }
		public IntPtr WParam { get; set; }
		public IntPtr LParam { get; set; }
		public IntPtr Result { get; set; }

		public static Message Create(IntPtr hWnd, int msg, IntPtr wparam, IntPtr lparam)
		{
			return new Message { HWnd = hWnd, Msg = msg, WParam = wparam, LParam = lparam };
		}
	}

	public class MessageWindow : IDisposable
	{
		static readonly Dictionary<IntPtr, MessageWindow> windows = new Dictionary<IntPtr, MessageWindow>();

		// A hidden control made on the creating thread; posted messages are queued onto that thread.
		readonly Control queue = new Control();
		readonly IntPtr hwnd;

		public MessageWindow()
		{
			queue.Visible = false;
			hwnd = queue.Handle;
			lock (windows)
				windows[hwnd] = this;
		}

		public IntPtr Hwnd
		{
			get { return hwnd; }
		}

		protected virtual void WndProc(ref Message m)
		{
		}

		// Like PostMessage: queues the message and returns; a message for no live window is dropped.
		public static void PostMessage(ref Message m)
		{
			MessageWindow w;
			lock (windows)
				windows.TryGetValue(m.HWnd, out w);
			if (w == null)
				return;
			Message posted = m;
			try
			{
				w.queue.BeginInvoke((MethodInvoker)delegate { w.WndProc(ref posted); });
			}
			catch (InvalidOperationException)
			{
				// the window's thread is gone
			}
		}

		public void Dispose()
		{
			lock (windows)
				windows.Remove(hwnd);
			queue.Dispose();
		}
	}
}
