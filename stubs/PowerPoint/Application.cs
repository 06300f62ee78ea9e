// Stand-in for the presentation host's Application object (and for its installer and COM
// add-in loading): it loads the add-in by ProgId, hands itself to OnConnection and raises
// the host's application events. The host program itself can't run here.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Win32;

namespace PowerPointStub
{
    public class PptApplication : Microsoft.Office.Interop.PowerPoint.Application, DocumentWindow, Selection, SlideRange
    {
        public const string ProgId = "PowerCamPPT.Connect";
        public object AddIn;
        public PptPresentation Pres;
        public SlideShow Show;
        public readonly MainForm MainForm;
        private Array custom = new object[0];

        // Raised by name through Raise, which the compiler does not see.
#pragma warning disable 67
        public event EApplication_PresentationCloseEventHandler PresentationClose;
        public event EApplication_PresentationOpenEventHandler PresentationOpen;
        public event EApplication_WindowActivateEventHandler WindowActivate;
        public event EApplication_SlideShowBeginEventHandler SlideShowBegin;
        public event EApplication_SlideShowNextSlideEventHandler SlideShowNextSlide;
        public event EApplication_SlideShowEndEventHandler SlideShowEnd;
#pragma warning restore 67

        public PptApplication()
        {
            MainForm = new MainForm(this);
        }

        /// <summary>
        /// With no deck open this gives null, whereas PowerPoint throws a COM error when there is
        /// no active presentation, so the add-in's own handling of that error is never reached
        /// here.
        /// </summary>
        public Presentation ActivePresentation { get { return Pres; } }
        /// <summary>
        /// The same object stands for the window whether or not a deck is open, so this never
        /// fails; PowerPoint throws when no document window is active.
        /// </summary>
        public DocumentWindow ActiveWindow { get { return this; } }
        public SlideShowWindows SlideShowWindows { get { return new ShowWindows(Show); } }
        /// <summary>
        /// A fixed version string: the add-in sees the same value here on every run, while
        /// PowerPoint reports the version of the host that is actually running.
        /// </summary>
        public string Version { get { return "16.0"; } }
        public int HWND { get { return MainForm.Handle.ToInt32(); } }

        // The document window's selection is the slide list's selection.
        Selection DocumentWindow.Selection { get { return this; } }
        SlideRange Selection.SlideRange { get { return this; } }
        int SlideRange.Count { get { return MainForm.SlideList.SelectedIndices.Count; } }
        int SlideRange.SlideIndex { get { return MainForm.SlideList.SelectedIndices[0] + 1; } }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return MainForm.SlideList.SelectedIndices.Cast<int>().Select(i => Pres.SlideList[i]).GetEnumerator();
        }

        // What the installer and Windows give the add-in before it loads.
        public static void Install()
        {
            if (Environment.GetEnvironmentVariable("Temp") == null)
            {
                Environment.SetEnvironmentVariable("Temp", Path.GetTempPath().TrimEnd('/'));
            }
            string dir = Path.GetDirectoryName(typeof(PptApplication).Assembly.Location);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Wow6432Node\\SymeRex\\EverCam"))
            {
                key.SetValue("Install_Dir", dir.TrimEnd('/'));
            }
            Native.StubSetScreen(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height, 32);
        }

        // No COM here: the add-in is the class of the host's folder whose ProgId fits.
        public static Type FindProgId(string progId)
        {
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(typeof(PptApplication).Assembly.Location), "*.dll"))
            {
                try
                {
                    Type t = Assembly.LoadFrom(file).GetTypes().FirstOrDefault(x => x.GetCustomAttributes(typeof(ProgIdAttribute), false).Cast<ProgIdAttribute>().Any(p => p.Value == progId));
                    if (t != null)
                    {
                        return t;
                    }
                }
                catch (Exception)
                {
                }
            }
            return null;
        }

        public void Connect()
        {
            Install();
            Type t = FindProgId(ProgId);
            if (t == null)
            {
                Report("Load " + ProgId, new TypeLoadException(ProgId + " is not installed."), true);
                return;
            }
            // A plain CLR instance made from the found type; PowerPoint instead creates the add-in
            // through COM from the ProgId's registration, so nothing about the add-in's COM
            // registration is tested here.
            AddIn = Activator.CreateInstance(t);
            Call("OnConnection", this, 1, null, custom);
            MainForm.BuildRibbon();
        }

        public void Disconnect()
        {
            if (AddIn != null)
            {
                Call("OnDisconnection", 0, custom);
                AddIn = null;
            }
        }

        // IDTExtensibility2 called by name, as through IDispatch; 1 = ext_cm_Startup, 0 = ext_dm_HostShutdown.
        private void Call(string name, params object[] args)
        {
            // Every add-in error is caught, unwrapped from TargetInvocationException and shown in
            // a message box, which is the stub's own reporting and not PowerPoint's handling of a
            // failing add-in.
            Guard(name, true, () =>
            {
                MethodInfo method = AddIn.GetType().GetMethod(name);
                ParameterInfo[] ps = method.GetParameters();
                for (int i = 0; i < args.Length; i++)
                {
                    if (ps[i].ParameterType.IsEnum)
                    {
                        args[i] = Enum.ToObject(ps[i].ParameterType, args[i]);
                    }
                }
                method.Invoke(AddIn, args);
            });
        }

        public PptPresentation Open(string path)
        {
            Close();
            Pres = new PptPresentation(this, Path.GetFullPath(path));
            MainForm.ShowPresentation();
            Raise("PresentationOpen", Pres);
            return Pres;
        }

        public void Close()
        {
            if (Pres == null)
            {
                return;
            }
            Raise("PresentationClose", Pres);
            if (Show != null)
            {
                Show.Exit();
            }
            Pres = null;
            MainForm.ShowPresentation();
        }

        // The host closing: the presentation first, then the add-in.
        public void Quit()
        {
            Close();
            Disconnect();
        }

        // The host's own Slide Show command (F5): from the first slide.
        public SlideShow StartShow()
        {
            Pres.Run();
            return Show;
        }

        public void ClickControl(string id)
        {
            MainForm.ClickControl(id);
        }

        // Raises one of the host's events, by name as through its connection point.
        internal void Raise(string name, params object[] args)
        {
            Delegate handler = (Delegate)typeof(PptApplication).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
            Guard(name, true, () => { if (handler != null) handler.DynamicInvoke(args); });
        }

        // The host catches whatever the add-in throws; "show" says whether the user sees it.
        public bool Guard(string where, bool show, Action call)
        {
            try
            {
                call();
                return true;
            }
            catch (Exception ex)
            {
                Report(where, ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex, show);
                return false;
            }
        }

        public static void Report(string where, Exception ex, bool show)
        {
            Console.Error.WriteLine("Add-in error in " + where + ": " + ex);
            if (show)
            {
                MessageBox.Show(where + ": " + ex.Message, ProgId, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // A receiver that the maker's main program would be: prints each WM_COPYDATA text.
        private static Native.WndProc powerCamWinProc;

        public static void RegisterPowerCamWin(Action<string> onText)
        {
            powerCamWinProc = (hWnd, msg, wParam, lParam) =>
            {
                if (msg == 0x4A)
                {
                    int cbData = Marshal.ReadInt32(lParam, IntPtr.Size);
                    IntPtr lpData = Marshal.ReadIntPtr(lParam, IntPtr.Size * 2);
                    onText(Marshal.PtrToStringUni(lpData, cbData / 2));
                    return new IntPtr(1);
                }
                return IntPtr.Zero;
            };
            Native.StubRegisterWindow("PowerCamWin", "PowerCamWin", powerCamWinProc);
        }

        // The running shows: none or this presentation's one.
        private class ShowWindows : SlideShowWindows
        {
            private SlideShowWindow[] shows;

            public ShowWindows(SlideShow show)
            {
                shows = show == null ? new SlideShowWindow[0] : new SlideShowWindow[] { show };
            }

            public int Count { get { return shows.Length; } }
            public SlideShowWindow this[int Index] { get { return shows[Index - 1]; } }
            public IEnumerator GetEnumerator() { return shows.GetEnumerator(); }
        }
    }

    // Windows as the stand-in of stubs/win32 gives it: the host hands it input and pumps it.
    internal static class Native
    {
        public delegate IntPtr WndProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        [DllImport("libwin32stub.so")]
        public static extern void StubSetScreen(int width, int height, int bitsPerPixel);
        [DllImport("libwin32stub.so")]
        public static extern int StubKey(int vk, int down);
        [DllImport("libwin32stub.so")]
        public static extern int StubMouse(int button, int down);
        [DllImport("libwin32stub.so")]
        public static extern IntPtr StubRegisterWindow(string className, string title, WndProc proc);
        [DllImport("libwin32stub.so")]
        public static extern void StubPump();
    }
}
