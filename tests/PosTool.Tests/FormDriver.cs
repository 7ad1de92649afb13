using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using serial;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PosTool.Tests
{
    // Reaches Form1's controls and handlers as the designer wires them, and waits for the worker.
    static class FormDriver
    {
        public static T Get<T>(Form1 form, string name)
        {
            return (T)typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        public static object Call(Form1 form, string name, params object[] args)
        {
            return typeof(Form1).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(form, args);
        }

        public static string Status(Form1 form)
        {
            return Get<Label>(form, "labelDnStatus").Text;
        }

        // Pumps the UI thread, which Form1's worker needs for Invoke, until done() holds.
        public static void WaitFor(Func<bool> done, string what, int seconds = 60)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out waiting for " + what);
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        // Adds a file to the list as Browse does after the dialog.
        public static void AddFile(Form1 form, string path)
        {
            Get<System.Collections.Generic.Dictionary<string, string>>(form, "dic")[Path.GetFileName(path)] = path;
            Get<myCheckedListBox>(form, "checkedlistboxFileList").Items.Add(Path.GetFileName(path), true);
        }
    }
}
