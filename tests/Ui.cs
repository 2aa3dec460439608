using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace cbTests
{
    //Raises a control's protected On... method, as the framework does when the mouse or a key reaches it.
    static class Ui
    {
        public static void Raise(Control c, string onEvent, EventArgs e)
        {
            // The method is looked up on Control because On... methods are protected there; Invoke
            // still reaches the control's own override.
            typeof(Control).GetMethod(onEvent, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { e });
        }

        /// <summary>
        /// One left or right press at (5, 5), no wheel.
        /// </summary>
        public static MouseEventArgs Mouse(MouseButtons b) { return new MouseEventArgs(b, 1, 5, 5, 0); }

        //Runs the message loop for ms milliseconds, or until done says so.
        public static void Pump(int ms, Func<bool> done = null)
        {
            Stopwatch w = Stopwatch.StartNew();
            // Sleeping 5 ms keeps the loop from spinning; done is checked before each pass.
            while (w.ElapsedMilliseconds < ms && (done == null || !done())) { Application.DoEvents(); System.Threading.Thread.Sleep(5); }
        }
    }
}
