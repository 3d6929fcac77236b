/*
 * Runs the library's forms from tests through reflection and a Windows Forms timer. The timer
 * ticks only while a message loop runs, which on the test thread means inside a modal window's own
 * loop. Each tick records every newly shown modal window and posts the next queued answer to it. A
 * click that opens a modal window therefore returns after its answer has closed it, so answers
 * must be queued before that click.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Works the forms as a user would: reads and clicks their controls, and answers the modal
    /// windows they open (message boxes, dialogs) in order, from a timer on the test's thread.
    /// </summary>
    sealed class Ui : IDisposable
    {
        /// <summary>
        /// One entry per modal window, in the order they appeared. A message box gives its text,
        /// and any other form gives its Name, such as "TourokuForm".
        /// </summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// A random folder under the temp path, created in the constructor and deleted with its
        /// contents in Dispose.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
        /// <summary>
        /// A modal window stays open across ticks until its answer runs, and this set makes sure it
        /// gets only one answer.
        /// </summary>
        readonly HashSet<Form> seen = new HashSet<Form>();
        readonly Timer timer = new Timer { Interval = 50 };

        public Ui()
        {
            Directory.CreateDirectory(Dir);
            timer.Tick += Tick;
            timer.Start();
        }

        /// <summary>Queues the answers to the next modal windows.</summary>
        public Ui Then(params Action<Form>[] next)
        {
            foreach (Action<Form> a in next)
            {
                answers.Enqueue(a);
            }
            return this;
        }

        /// <summary>Copies a file of tests/data into Dir.</summary>
        public string Copy(string name)
        {
            string path = Path.Combine(Dir, name);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name), path, true);
            return path;
        }

        public static Action<Form> Press(DialogResult r)
        {
            return f => f.DialogResult = r;
        }

        void Tick(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f.Modal && f.Visible && seen.Add(f))
                {
                    // A window that has a private msgbox_text field is recorded by that text, and
                    // any other form by its Name.
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Messages.Add(text != null ? (string)text.GetValue(f) : f.Name);
                    // A window with no answer queued gets OK.
                    Action<Form> answer = answers.Count > 0 ? answers.Dequeue() : Press(DialogResult.OK);
                    // BeginInvoke runs the answer after this tick returns, inside the window's
                    // loop. An answer may open more modal windows, which later ticks handle.
                    f.BeginInvoke(answer, f);
                }
            }
        }

        public static T Get<T>(object o, string name)
        {
            // Reads a public or private instance field by name. If the type lacks the name,
            // GetField returns null and GetValue then throws.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        public static void Click(object o, string name)
        {
            object c = Get<object>(o, name);
            // Toolbar items and buttons both take PerformClick, but through different types.
            if (c is ToolStripItem)
            {
                ((ToolStripItem)c).PerformClick();
            }
            else
            {
                ((Button)c).PerformClick();
            }
        }

        public static void Call(object o, string method, params object[] args)
        {
            // Only private instance methods are found, and args must match the method's
            // parameters.
            o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        public void Dispose()
        {
            timer.Dispose();
            // Disposing the forms still open keeps one test's windows out of the next.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                f.Dispose();
            }
            Directory.Delete(Dir, true);
        }
    }
}
