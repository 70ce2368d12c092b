/*
 * Shared test helpers. They reach a form's private members by reflection, write pass files, pump
 * or wait on the UI thread, close modal dialogs, and run the program's real entry point. StandIn
 * runs the mount app on the program's port and captures everything it prints.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using MITEVEX.SatelliteTracker;
using MountAppStandIn;
using Xunit;

// The tests share the settings, the mount app's port and the UI, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SatelliteTracker.Tests
{
    static class Helpers
    {
        /// <summary>
        /// Members are looked up on the object's runtime type, so private members declared on a
        /// base class are not found.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>A pass file as SatFileLoader reads it: header, then time, unused, RA, Dec.</summary>
        public static string WriteSatFile(DateTime firstUtc, int count, int intervalMs)
        {
            var lines = new List<string> { "Time (UTC),Range (km),RA (deg),Dec (deg)" };
            for (var i = 0; i < count; i++)
            {
                // Point i has RA 10 + 0.5i and Dec 20 + 0.25i, with a fixed range of 500. With 3
                // points it runs from (10, 20) to (11, 20.5). The hour is written without a
                // leading zero.
                lines.Add(string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd H:mm:ss.fff},500,{1},{2}",
                    firstUtc.AddMilliseconds(i * intervalMs), 10 + i * 0.5, 20 + i * 0.25));
            }
            var path = Path.GetTempFileName();
            File.WriteAllLines(path, lines);
            return path;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Private).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, Private).Invoke(owner, args);
        }

        public static void Click(Form form, string button)
        {
            Field<Button>(form, button).PerformClick();
        }

        public static FmMain ShowMain()
        {
            var fm = new FmMain();
            // Show returns at once, with no message loop of its own; tests pump messages through
            // WaitFor or a modal dialog's loop.
            fm.Show();
            return fm;
        }

        /// <summary>Loads the file into the window the way BtnOpenFile_Click does after the dialog, with Override unticked.</summary>
        public static SatFile LoadFile(FmMain fm, string path)
        {
            var satFile = SatFileLoader.Load(path);
            // The private satFile field is set and RefreshUI is called, so the labels update
            // without the open-file dialog.
            typeof(FmMain).GetField("satFile", Private).SetValue(fm, satFile);
            Call(fm, "RefreshUI");
            return satFile;
        }

        /// <summary>Pumps the UI thread's messages until the condition holds.</summary>
        public static void WaitFor(Func<bool> condition, int timeoutMs = 10000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < end, "timed out");
                // DoEvents runs queued UI messages, such as Invoke calls from background work, so
                // the condition can change while the test waits. Once the timeout passes, the
                // Assert above fails the test.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Runs open, which shows a modal dialog, then checks and closes that dialog.</summary>
        public static void WithDialog<TForm>(Action open, Action<TForm> check) where TForm : Form
        {
            Exception failure = null;
            var seen = false;
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // A WinForms timer ticks on the UI thread. While open() blocks in ShowDialog, the
                // dialog's own message loop keeps it ticking, so the check runs inside that loop.
                // Filtering on Modal skips the non-modal main window. Closing the dialog lets
                // open() return.
                timer.Tick += (s, e) => {
                    var dialog = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Modal);
                    if (dialog == null)
                        return;
                    timer.Stop();
                    seen = true;
                    // A failed check must not stop the dialog closing, so the exception is kept
                    // and rethrown afterwards with its original stack trace.
                    try { check(dialog); } catch (Exception ex) { failure = ex; }
                    dialog.Close();
                };
                timer.Start();
                open();
            }
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
            // If open() shows no modal dialog it returns at once, the timer never finds one, and
            // seen stays false.
            Assert.True(seen, "no dialog");
        }

        /// <summary>Starts the program as its Main does, checks its window, then closes it.</summary>
        public static void RunProgram(Action<FmMain> check)
        {
            Exception failure = null;
            var thread = new Thread(() => typeof(FmMain).Assembly.EntryPoint.Invoke(null, null));
            // WinForms needs an STA thread, and the entry point blocks in its message loop, so the
            // program runs on its own thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            FmMain fm = null;
            // Invoke needs the window's handle, so the wait lasts until the form exists and its
            // handle is created, for up to 20 s.
            Assert.True(SpinWait.SpinUntil(() => (fm = Application.OpenForms.OfType<FmMain>().FirstOrDefault()) != null && fm.IsHandleCreated, 20000));
            // The check and Close run on the program's UI thread. Join then waits up to 20 s for
            // the entry point to return.
            fm.Invoke((Action)(() => {
                try { check(fm); } catch (Exception ex) { failure = ex; }
                fm.Close();
            }));
            Assert.True(thread.Join(20000));
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }
    }

    /// <summary>The mount app's stand-in on the port SwMount uses, with what it prints.</summary>
    sealed class StandIn : IDisposable
    {
        readonly StringWriter output = new StringWriter();
        readonly TextWriter savedOut = Console.Out;
        readonly MountApp app;

        public StandIn(double clockOffsetSec = 0)
        {
            // MountApp prints from both of its server threads, so the capture writer is
            // synchronized.
            Console.SetOut(TextWriter.Synchronized(output));
            // SwMount.Port is the port the program's mount code talks to, so the program reaches
            // this app.
            app = new MountApp(SwMount.Port, TimeSpan.FromSeconds(clockOffsetSec));
        }

        public string Output { get { return output.ToString(); } }

        /// <summary>
        /// Stop closes the sockets but keeps capturing, so a test can see how the program reacts to
        /// a lost app and still read Output. Dispose also puts the console back.
        /// </summary>
        public void Stop()
        {
            app.Dispose();
        }

        public void Dispose()
        {
            app.Dispose();
            Console.SetOut(savedOut);
        }
    }
}
