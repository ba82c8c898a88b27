using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Lanvoza.Tests
{
    /// <summary>
    /// Driving the program's windows as a user does: controls found by name, clicks, and the modal
    /// dialogs a click opens answered from a timer while their own message loop runs.
    /// </summary>
    internal static class Ui
    {
        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        // A private field of a window or screen.
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Hidden).GetValue(owner);
        }

        // Control.OnClick (protected) of a list cell or field, as a mouse click raises it.
        public static void Click(Control c)
        {
            typeof(Control).GetMethod("OnClick", Hidden).Invoke(c, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        public static void Press(Control parent, string button)
        {
            Find<Button>(parent, button).PerformClick();
            Application.DoEvents();
        }

        // Runs the message loop (where a sync ends) until done holds.
        public static void Until(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.ElapsedMilliseconds < 30000);
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Runs open and answers, in turn, each modal dialog that comes to the top with the next step.
        /// </summary>
        public static void Answer(Action open, params Action<Form>[] steps)
        {
            int done = 0;
            Form last = null;
            using (var timer = new System.Windows.Forms.Timer { Interval = 150 })
            {
                timer.Tick += (s, e) =>
                {
                    Form top = Application.OpenForms[Application.OpenForms.Count - 1];
                    if (top == last || !top.Modal || done == steps.Length)
                        return;
                    last = top;
                    steps[done++](top);
                };
                timer.Start();
                open();
            }
            Assert.Equal(steps.Length, done);
        }

        // A disabled button cannot be clicked: the dialog is closed without it, and the test fails.
        public static Action<Form> CloseWith(string button = "btnDone")
        {
            return f =>
            {
                var b = Find<Button>(f, button);
                if (b.Enabled)
                    b.PerformClick();
                else
                    f.Close();
            };
        }

        public static Action<Form> Type(string name, string text, string button = "btnDone")
        {
            return f =>
            {
                Find<Control>(f, name).Text = text;
                CloseWith(button)(f);
            };
        }

        // A click that opens a further dialog runs once this tick is over.
        public static Action<Form> Open(string name)
        {
            return f => f.BeginInvoke((Action)(() => Click(Find<Control>(f, name))));
        }
    }
}
