using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using DeviceApiSample;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DeviceApiSample.Tests
{
    /// <summary>
    /// Runs all WinForms work on one thread (Mono keeps each window's messages on the thread that
    /// made it) and drives the program's own main window and panels.
    /// </summary>
    static class Gui
    {
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        static Gui()
        {
            var t = new Thread(() => { foreach (var a in queue.GetConsumingEnumerable()) a(); }) { IsBackground = true };
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }

        /// <summary>
        /// Runs the action on the UI thread while a timer closes every message box it opens; a
        /// test that expects one takes its text with TakeShown, any other fails the test.
        /// </summary>
        public static void Run(Action action)
        {
            Exception error = null;
            var done = new ManualResetEventSlim();
            queue.Add(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                    {
                        shown.Add(Get<string>(f, "msgbox_text"));
                        f.Close();
                    }
                };
                timer.Start();
                try { action(); Assert.Empty(TakeShown()); }
                catch (Exception e) { error = e; }
                finally
                {
                    timer.Dispose();
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Dispose();
                    done.Set();
                }
            });
            Assert.True(done.Wait(30000), "UI thread did not finish");
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        static readonly List<string> shown = new List<string>();

        public static string[] TakeShown()
        {
            var texts = shown.ToArray();
            shown.Clear();
            return texts;
        }

        public static T Get<T>(object o, string field) =>
            (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);

        public static void Call(object o, string method) =>
            o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                .Invoke(o, new object[] { o, EventArgs.Empty });

        /// <summary>Shows the main window and picks the panel by name, as the user does.</summary>
        public static UserControl Open(string name, out MainForm form)
        {
            form = new MainForm();
            form.Show();
            Get<ComboBox>(form, "comboBox").SelectedItem = name;
            Application.DoEvents();
            return (UserControl)Get<Panel>(form, "panelArea").Controls[0];
        }

        public static UserControl Open(string name) => Open(name, out _);
    }
}
