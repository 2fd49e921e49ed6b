/*
 * Gives every test one long-lived STA thread for its windows, plus a way to answer the modal
 * dialogs they open from inside each dialog's own message loop. Run queues a test body to that
 * thread and blocks the test thread until the body finishes, then rethrows any failure on the test
 * thread. Around the body it arms a default answerer and afterwards disposes all open forms.
 * Answer, DialogsAnswered and MessageBoxHelper.BeforeShow are static and shared, which is why the
 * assembly turns off parallel test runs.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using App.Notifications;
using FileBrowser;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace FileBrowser.Tests
{
    /// <summary>
    /// Runs the tests' windows on one UI thread, and answers the dialogs they open.
    /// </summary>
    static class Ui
    {
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        /// <summary>The MessageDialog button that answers the dialogs the program opens.</summary>
        public static string Answer = "okButton";
        public static int DialogsAnswered;

        static Ui()
        {
            Thread thread = new Thread(() =>
            {
                // Set before any window is created on this thread. An exception in an event
                // handler, such as a failed assertion, is then thrown out of ShowDialog into Run's
                // catch instead of showing the WinForms error dialog.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
                foreach (Action action in queue.GetConsumingEnumerable())
                    action();
            });
            thread.SetApartmentState(ApartmentState.STA);
            // A background thread, so the process can exit while this thread waits on the empty
            // queue.
            thread.IsBackground = true;
            thread.Start();
        }

        public static void Run(Action action)
        {
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            queue.Add(() =>
            {
                // Each call of BeforeShow arms WhenShown for the next MessageDialog. That handler
                // clicks the button named by Answer and adds one to DialogsAnswered.
                MessageBoxHelper.BeforeShow = (s, e) => WhenShown<MessageDialog>(d => { DialogsAnswered++; Click(d, Answer); });
                try { action(); }
                catch (Exception e) { error = e; }
                finally
                {
                    MessageBoxHelper.BeforeShow = null;
                    // A copy is enumerated because disposing a form removes it from
                    // Application.OpenForms.
                    foreach (Form form in new FormCollectionCopy())
                        form.Dispose();
                    done.Set();
                }
            });
            done.Wait();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>Calls act on the next window of type T once it is shown.</summary>
        public static void WhenShown<T>(Action<T> act) where T : Form
        {
            // A WinForms timer ticks only while this thread pumps messages. The handler must
            // therefore be armed before the ShowDialog call, whose modal loop then runs it.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    // Modal leaves out windows that were opened without ShowDialog, such as the
                    // main window.
                    if (form is T && form.Visible && form.Modal)
                    {
                        // Disposed before act runs, so a tick during a nested loop inside act
                        // cannot answer a second window.
                        timer.Dispose();
                        act((T)form);
                        return;
                    }
                }
            };
            timer.Start();
        }

        /// <summary>Lets the window's timers and messages run for a while.</summary>
        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static T Field<T>(object owner, string name)
        {
            // GetField returns null for an unknown name, which shows up here as a
            // NullReferenceException. Private fields declared on a base class are not found.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        public static void Click(object owner, string buttonName)
        {
            Field<Button>(owner, buttonName).PerformClick();
        }

        /// <summary>Raises a control's event through its protected On... method, as a user's action does.</summary>
        public static void Raise(object control, string method, EventArgs e)
        {
            // Looks up the non-public instance method whose single parameter has e's exact runtime
            // type.
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        class FormCollectionCopy : System.Collections.Generic.List<Form>
        {
            public FormCollectionCopy()
            {
                foreach (Form form in Application.OpenForms)
                    Add(form);
            }
        }
    }
}
