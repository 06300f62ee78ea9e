/*
 * Runs every Windows Forms call of a test on one STA thread, answers the modal dialogs a job
 * opens, and builds a Host: cleared registry settings, a fresh temp folder, a copied deck, and a
 * PptApplication with the add-in connected and the deck open. Each test body goes through Ui.Run
 * and creates a Host in a using block. Ui.Wait and Ui.Pump keep messages flowing while the add-in
 * works, and a Dialogs timer on that same thread closes new modal forms. Host.Dispose ends any
 * show, waits for recording to stop, quits and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using PowerPointStub;

namespace PowerCamPPT.Tests
{
    // Every Windows Forms call of the tests runs on one UI thread, as in the host, one test at a time.
    public static class Ui
    {
        /// <summary>
        /// A form created on the UI thread that is never shown; its window handle is what Invoke
        /// uses to marshal test bodies onto that thread.
        /// </summary>
        private static Form context;
        /// <summary>
        /// Serialises Run, so only one test body is inside Invoke at any time even if the test
        /// runner calls from several threads.
        /// </summary>
        private static readonly object gate = new object();

        static Ui()
        {
            // The thread must not touch this class's fields while its static constructor runs.
            ManualResetEvent ready = new ManualResetEvent(false);
            // Assigned on the new thread and read only after ready.WaitOne, so the constructor
            // sees the created form.
            Form form = null;
            Thread thread = new Thread(() =>
            {
                form = new Form();
                // Reading Handle forces the window to be created; Invoke throws on a control whose
                // handle does not exist yet.
                IntPtr handle = form.Handle;
                ready.Set();
                // Runs a message loop with no main form, so closing any form never ends it.
                Application.Run();
            });
            // Windows Forms needs a single-threaded apartment for dialogs and other COM-based
            // calls.
            thread.SetApartmentState(ApartmentState.STA);
            // A background thread does not keep the test process alive after the tests finish.
            thread.IsBackground = true;
            thread.Start();
            // Blocks until the handle exists, so Run never calls Invoke on a form without a
            // window.
            ready.WaitOne();
            context = form;
        }

        /// <summary>
        /// Invoke blocks until body returns; the exception is caught inside and rethrown on the
        /// caller, so an assertion failure reaches the test framework unwrapped.
        /// </summary>
        public static void Run(Action body)
        {
            lock (gate)
            {
                Exception error = null;
                context.Invoke((MethodInvoker)(() =>
                {
                    try
                    {
                        body();
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }));
                if (error != null)
                {
                    // Rethrowing through ExceptionDispatchInfo keeps the stack trace from inside
                    // body.
                    ExceptionDispatchInfo.Capture(error).Throw();
                }
            }
        }

        // Pumps messages until done() or the time is up.
        public static bool Wait(Func<bool> done, int ms = 15000)
        {
            // Bodies run inside Invoke on the UI thread, so this loop is the only thing
            // dispatching messages there; DoEvents lets timers, dialogs and add-in callbacks run
            // between checks.
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                // done is checked before the clock, so a condition that is already true returns
                // true even with ms at 0; otherwise false is returned once ms has passed.
                if (watch.ElapsedMilliseconds > ms)
                {
                    return false;
                }
                Application.DoEvents();
                // The 20 ms sleep keeps the loop from spinning, so the timeout can overshoot by
                // about one pass.
                Thread.Sleep(20);
            }
            return true;
        }

        public static void Pump(int ms)
        {
            // The condition is never true, so this always runs for the full ms and handles
            // messages the whole time.
            Wait(() => false, ms);
        }
    }

    // Answers the modal dialogs a job opens, as a user would, and keeps what each one said.
    public sealed class Dialogs : IDisposable
    {
        /// <summary>
        /// The TextOf string of each answered form, in the order the timer found them.
        /// </summary>
        public readonly List<string> Seen = new List<string>();
        private readonly Func<Form, DialogResult> answer;
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread; ShowDialog runs its own message loop, so
        /// ticks still fire while a modal dialog blocks the code that opened it.
        /// </summary>
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// A form stays in OpenForms for a moment after its DialogResult is set; this set keeps it
        /// from being answered or recorded twice.
        /// </summary>
        private readonly HashSet<Form> answered = new HashSet<Form>();

        public Dialogs(Func<Form, DialogResult> answer)
        {
            this.answer = answer;
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                // ToList takes a snapshot because closing forms changes OpenForms during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !answered.Contains(f)).ToList())
                {
                    answered.Add(form);
                    Seen.Add(TextOf(form));
                    // Setting DialogResult on a modal form closes it and makes ShowDialog return
                    // that value.
                    form.DialogResult = this.answer(form);
                }
            };
            timer.Start();
        }

        // OK (or Yes) to everything.
        public static Dialogs Accept()
        {
            // Answers Yes only to forms of type MessageBoxForm that have a caption and a question
            // mark in their text; a prompt asking "Continue?" gets Yes, and every other form gets
            // OK.
            return new Dialogs(f => f.GetType().Name == "MessageBoxForm" && f.Text != "" && TextOf(f).Contains("?") ? DialogResult.Yes : DialogResult.OK);
        }

        public bool Saw(string text)
        {
            // Substring match over every recorded text, so a short phrase finds the form whose
            // message contains it.
            return Seen.Any(s => s.Contains(text));
        }

        // The caption, a message box's message, and every control's text.
        public static string TextOf(Form form)
        {
            // The private msgbox_text field exists only on some form types; for others it is null
            // and the message part is left empty.
            FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            string text = form.GetType().Name + "|" + form.Text + "|" + (message == null ? "" : (string)message.GetValue(form));
            // The result looks like "TypeName|Caption|Message|text1|text2", with the control texts
            // in depth-first order.
            return text + "|" + string.Join("|", Controls(form).Select(c => c.Text));
        }

        /// <summary>
        /// Depth-first, each control before its own children.
        /// </summary>
        public static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in Controls(c))
                {
                    yield return child;
                }
            }
        }

        public void Dispose()
        {
            // Stopping the timer ends the answering; Seen keeps what was recorded.
            timer.Stop();
            timer.Dispose();
        }
    }

    // The host stand-in with the add-in loaded and a copy of a deck open, in a folder of its own whose name has a space.
    public sealed class Host : IDisposable
    {
        /// <summary>
        /// The folder of the test assembly, where sample.pptx and tools.log are looked for.
        /// </summary>
        public static readonly string Bin = Path.GetDirectoryName(typeof(Host).Assembly.Location);
        /// <summary>
        /// Deleted each time a Host is built, so Tools returns only what was written during the
        /// current test.
        /// </summary>
        public static readonly string ToolsLog = Path.Combine(Bin, "tools.log");
        public static readonly string QatFile;
        public readonly PptApplication App;
        public readonly string Dir;
        public readonly string Deck;

        static Host()
        {
            // The per-user folder that holds PowerPoint.officeUI is one of the tests' own.
            string data = Path.Combine(Path.GetTempPath(), "pcppt-data");
            // XDG_DATA_HOME is set once, before any Host exists, so every test reads the same
            // folder under the temp directory.
            Directory.CreateDirectory(data);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
            QatFile = Path.Combine(data, "Microsoft", "Office", "PowerPoint.officeUI");
        }

        // Settings of earlier tests are cleared; "settings" are the configure values this test uses.
        public Host(params string[] settings)
        {
            // Passing false to DeleteSubKeyTree means a missing section is not an error.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\SymeRex\\EverCam"))
            {
                foreach (string section in new[] { "configure", "tokens" })
                {
                    key.DeleteSubKeyTree(section, false);
                }
            }
            // settings are read as name, value pairs; ("chkSetVolBefRec", "0") saves one value,
            // and an unpaired last name is ignored.
            for (int i = 0; i + 1 < settings.Length; i += 2)
            {
                PowerCam.FsRegistry.SaveSetting("configure", settings[i], settings[i + 1]);
            }
            File.Delete(ToolsLog);
            // The GUID in "N" format is 32 hex digits with no hyphens, so each Host gets its own
            // folder.
            Dir = Path.Combine(Path.GetTempPath(), "pcppt " + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            Deck = Path.Combine(Dir, "deck.pptx");
            // File.Copy throws if the target exists; the new folder means it never does.
            File.Copy(Path.Combine(Bin, "sample.pptx"), Deck);
            App = new PptApplication();
            // The add-in is connected before the deck opens.
            App.Connect();
            App.Open(Deck);
            App.MainForm.Show();
        }

        public Connect AddIn { get { return (Connect)App.AddIn; } }
        /// <summary>
        /// The deck path with its extension changed to fsp, a folder next to deck.pptx that holds
        /// media.fs and project.fsp.
        /// </summary>
        public string Folder { get { return Path.ChangeExtension(Deck, "fsp"); } }
        public string Media { get { return Path.Combine(Folder, "media.fs"); } }
        public string Project { get { return Path.Combine(Folder, "project.fsp"); } }

        public static string Tools()
        {
            return File.Exists(ToolsLog) ? File.ReadAllText(ToolsLog) : "";
        }

        /// <summary>
        /// Slide numbers are 1-based and list indices 0-based: Select(1, 2) selects indices 0 and
        /// 1, and Select() leaves nothing selected.
        /// </summary>
        public void Select(params int[] slides)
        {
            App.MainForm.SlideList.ClearSelected();
            foreach (int i in slides)
            {
                App.MainForm.SlideList.SetSelected(i - 1, true);
            }
        }

        public void Click(string id)
        {
            App.ClickControl(id);
        }

        // Record from the selected slide until the encoder runs; the dialogs are answered OK.
        public void StartRecording(int slide = 1)
        {
            Select(slide);
            using (Dialogs.Accept())
            {
                Click("rec");
                // The wait is inside the using block, so dialogs that appear after the click are
                // still answered.
                if (!Ui.Wait(() => PowerCam.Global.IsRecording))
                {
                    throw new TimeoutException("The recording did not start.");
                }
            }
        }

        // The show ends (Esc) and the recording is written.
        public void StopRecording()
        {
            App.Show.Key(Keys.Escape);
            // The result of Wait is ignored; callers assert on the recording state themselves.
            Ui.Wait(() => !PowerCam.Global.IsRecording);
        }

        public void Dispose()
        {
            // The show is ended first, then recording gets up to 5 seconds to finish before the
            // application quits.
            if (App.Show != null && !App.Show.Ended)
            {
                App.Show.Exit();
            }
            Ui.Wait(() => !PowerCam.Global.IsRecording, 5000);
            App.Quit();
            App.MainForm.Close();
            // Only visible forms with a caption are closed; ToList is needed because closing
            // changes OpenForms.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !(f is MainForm) && f.Visible && f.Text != "").ToList())
            {
                form.Close();
            }
            try
            {
                // An IOException is ignored, so a file still in use leaves the folder behind
                // without failing the test.
                Directory.Delete(Dir, true);
            }
            catch (IOException)
            {
            }
        }

        // A media file of the SDK stand-in's format (stubs/win32/fsencoder.c) with one key frame.
        public void WriteMedia(int lengthMs, int width, int height, int freeTag = 0)
        {
            Directory.CreateDirectory(Folder);
            // File.Create overwrites an existing media.fs.
            using (BinaryWriter w = new BinaryWriter(File.Create(Media)))
            {
                w.Write(new byte[] { (byte)'F', (byte)'S', (byte)'S', (byte)'T' });
                // BinaryWriter writes each int as four little-endian bytes, so the file is 4 + 13
                // × 4 = 56 bytes, with the length, width, height and tag in the second to fifth
                // values.
                foreach (int v in new[] { 1, lengthMs, width, height, freeTag, 1, 0, width, height, -1, -1, -1, -1 })
                {
                    w.Write(v);
                }
            }
        }

        /// <summary>
        /// Native entry points in libwin32stub.so that set the screen mode, read the drawing state
        /// and set the encoder state; these settings last for the whole process.
        /// </summary>
        [DllImport("libwin32stub.so")]
        public static extern void StubSetScreen(int width, int height, int bitsPerPixel);

        [DllImport("libwin32stub.so")]
        public static extern int StubDrawing();

        [DllImport("libwin32stub.so")]
        public static extern void StubSetEncoderState(int state);
    }
}
