using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Lorvolin.Dormenex.Tests
{
    /// <summary>
    /// Reaches a sample form's controls and lets its message loop run, as a user's clicks would.
    /// </summary>
    internal static class FormHelper
    {
        internal static T Control<T>(Form form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>Runs an event handler of the form, as a user's drag of a track bar does.</summary>
        internal static void Raise(Form form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty });
        }

        /// <summary>Pumps messages until the condition holds or five seconds pass.</summary>
        internal static bool WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return condition();
        }
    }
}
