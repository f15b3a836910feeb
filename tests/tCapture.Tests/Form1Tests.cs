using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DecodeApi.net;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tCapture.Tests
{
  public class Form1Tests : IDisposable
  {
    // Form1 saves to "\Captured.jpg": under Mono a file of that name in the current folder.
    const string Saved = "\\Captured.jpg";
    Form1 form;

    CDecodeApi Start(uint moduleType)
    {
      CDecodeApi.ModuleType = moduleType;
      form = new Form1();
      if (moduleType != 1)
      {
        form.Show();
        Application.DoEvents();
      }
      return form.DecodeApi;
    }

    void Click(string handler)
    {
      typeof(Form1).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
        .Invoke(form, new object[] { form, EventArgs.Empty });
      Application.DoEvents();
    }

    // One row across the preview area, as the screen shows it.
    int[] PreviewRow()
    {
      using (Bitmap shot = new Bitmap(238, 1))
      {
        using (Graphics g = Graphics.FromImage(shot))
          g.CopyFromScreen(form.PointToScreen(new Point(0, 100)), Point.Empty, shot.Size);
        return Enumerable.Range(0, shot.Width).Select(x => shot.GetPixel(x, 0).ToArgb()).ToArray();
      }
    }

    public void Dispose()
    {
      CDecodeApi.ModuleType = 8;
      File.Delete(Saved);
      form.Dispose();
    }

    [Fact]
    public void StartSetsUpTheImager()
    {
      CDecodeApi api = Start(8);
      Assert.Equal(new uint[] { 1, 1, 3 }, new[] { api.DecodeEnable, api.ScanImageMode, api.LightMode });
      Assert.False(api.Closed);
      Assert.True(form.Visible);
    }

    [Theory, InlineData(8u), InlineData(7u)]
    public void CaptureDrawsANewFrameEachTime(uint moduleType)
    {
      CDecodeApi api = Start(moduleType);
      int[] background = PreviewRow();
      Click("buttonPreviewCapture_Click");
      int[] first = PreviewRow();
      Click("buttonPreviewCapture_Click");
      int[] second = PreviewRow();

      Assert.True(first.Distinct().Count() > 50 && second.Distinct().Count() > 50);
      Assert.NotEqual(background, first);
      Assert.NotEqual(first, second);
      Assert.Equal(2, api.Frames);
      // Only type 8 saves the picture.
      Assert.Equal(moduleType == 8, File.Exists(Saved));
      if (moduleType == 8)
        using (Bitmap saved = new Bitmap(Saved))
        {
          Assert.Equal(new Size(752, 480), saved.Size);
          // The second frame's grey at (x, y) is (x + y) * 3: kept in place, not garbled or skewed.
          foreach (Point p in new[] { new Point(40, 5), new Point(100, 200), new Point(700, 400) })
            Assert.InRange(saved.GetPixel(p.X, p.Y).G, (p.X + p.Y) * 3 % 256 - 8, (p.X + p.Y) * 3 % 256 + 8);
        }
    }

    [Fact]
    public void CapturesOnType7HoldNoMemory()
    {
      Start(7);
      Click("buttonPreviewCapture_Click");
      Process self = Process.GetCurrentProcess();
      long before = self.PrivateMemorySize64;
      for (int i = 0; i < 40; i++)
        Click("buttonPreviewCapture_Click");
      self.Refresh();
      // A bitmap kept from each capture would hold 1.4 MB: 55 MB for these 40.
      Assert.InRange(self.PrivateMemorySize64 - before, long.MinValue, 20L << 20);
    }

    [Fact]
    public void ExitResetsTheImagerAndCloses()
    {
      CDecodeApi api = Start(8);
      Click("buttonExit_Click");
      Assert.Equal(0u, api.ScanImageMode);
      Assert.True(api.Closed);
      Assert.True(form.IsDisposed);
    }

    [Fact]
    public void ModuleWithout2DEndsTheProgramAtStart()
    {
      CDecodeApi api = Start(1);
      Assert.True(api.Closed);
      // The exit asked for in the constructor ends the message loop at once.
      Timer watchdog = new Timer { Interval = 3000 };
      watchdog.Tick += delegate { form.Close(); };
      watchdog.Start();
      DateTime begun = DateTime.Now;
      Application.Run(form);
      watchdog.Dispose();
      Assert.True(DateTime.Now - begun < TimeSpan.FromSeconds(2));
      // Nothing more was asked of the library once it was closed.
      Assert.Equal(0u, api.DecodeEnable);
    }
  }
}
