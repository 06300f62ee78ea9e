/*
 * Records a PowerPoint slide show into a project folder beside the presentation and offers ribbon
 * commands that pass that folder to external tools. OnConnection subscribes to application events,
 * creates four Windows Forms timers and a keyboard hook, and registers callbacks in
 * PowerCam.Global. A recording starts from Record or, when chkAutoRecord is set, from any show:
 * SlideShowBegin resets state, SlideShowNextSlide arms tmrPrepareAndRecord, and its tick runs
 * BeforeRecord then StartPowerPointRecord. After that, each slide change adds a key frame and an
 * index entry. SlideShowEnd puts back transitions and the Saved flag, then finishes through
 * DoSlideShowEnd. Registry tokens, read together with IsAppTouching, make handlers and commands
 * step aside while another process reports a recording or an open project.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Drawing;
using System.Text;
using System.IO;
using System.Data;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Reflection.Emit;
using System.Xml;
using System.Threading;

using Extensibility;
using Microsoft.Office.Core;
using Office = Microsoft.Office.Core;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace PowerCamPPT
{
    [ProgIdAttribute("PowerCamPPT.Connect")]
    [GuidAttribute("62C71832-1E79-4D6B-BF9D-5C2315371529")]
    public partial class Connect : IDTExtensibility2, IRibbonExtensibility
    {
        /// <summary>
        /// Title of the slide that was last indexed. StartPowerPointRecord sets it for the first
        /// slide and SlideShowNextSlide resets it on every change, and it becomes the name of the
        /// index entry.
        /// </summary>
        private string CurrSldTitle = "";
        /// <summary>
        /// Kept from Ribbon_onLoad so NotesButton can invalidate the register control once
        /// registration has run, which makes the ribbon query GetRegisterVisible again.
        /// </summary>
        private Office.IRibbonUI MoRibbon;

        /// <summary>
        /// Host application cast in OnConnection. Every handler and command reaches the active
        /// presentation, its window and its selection through it.
        /// </summary>
        private PowerPoint.Application PptApp;

        /// <summary>
        /// Presentation captured by BeforeRecord just before recording starts.
        /// StartPowerPointRecord clears its transitions, and SlideShowEnd writes them back to this
        /// same object rather than to whichever presentation is active then.
        /// </summary>
        private PowerPoint.Presentation PresCtrl = null;
        /// <summary>
        /// Slide show window stored by SlideShowBegin. BeforeRecord passes its Left and Top to
        /// InitEncoder, IsSlideShowRunning probes it, and the prepare tick activates it once
        /// recording runs.
        /// </summary>
        private PowerPoint.SlideShowWindow PresWn = null;
        /// <summary>
        /// View set only by StartPowerPointRecord. F12Stop exits it and LMB_Drawing reads its
        /// pointer type, so both depend on a recording having started.
        /// </summary>
        private PowerPoint.SlideShowView CurrView = null;

        /// <summary>
        /// True from a Record click until SlideShowEnd, or until Record fails. Together with
        /// chkAutoRecord it decides whether a show gets recorded, whether Saved is restored, and
        /// whether failures exit the show.
        /// </summary>
        private bool IsManualRecord = false;
        /// <summary>
        /// Saved state of the presentation taken before a recorded show. It is captured by Record,
        /// or by SlideShowBegin under auto-record. It is written back at the end or on a failed
        /// start, so that turning transitions off and on does not leave the presentation looking
        /// edited.
        /// </summary>
        private Office.MsoTriState PresSaved;
        /// <summary>
        /// Entry effects of each slide, indexed from 1 like Slides. It is non-null only from
        /// StartPowerPointRecord until SlideShowEnd restores and clears it.
        /// </summary>
        private PowerPoint.PpEntryEffect[] PresEffects = null;

        /// <summary>
        /// Prepare is one-shot, armed by SlideShowNextSlide. Pen colour is one-shot, armed by F8.
        /// Low volume runs while recording. Touch runs for the whole session.
        /// </summary>
        private System.Windows.Forms.Timer tmrPrepareAndRecord;
        private System.Windows.Forms.Timer tmrSwitchPenColor;
        private System.Windows.Forms.Timer tmrLowVolTest;
        private System.Windows.Forms.Timer tmrTouch;

        /// <summary>
        /// Form shown by Record while the show starts. It is closed by the prepare tick, by
        /// Record's catch, or by SlideShowEnd, whichever comes first.
        /// </summary>
        private SymeRex.frmTopmost frmTopmostObj = null;
        /// <summary>
        /// Status form shown during recording only when chkShowRecStatus is "1". It is replaced on
        /// each start and closed by AfterRecord.
        /// </summary>
        private SymeRex.frmRecStatus frmRecStatusObj = null;

        /// <summary>
        /// Show position of the last indexed slide. SlideShowNextSlide returns early when the
        /// position is unchanged, so a repeated event for the same slide adds no key frame.
        /// </summary>
        private int CurrSldIndex = 0;
        /// <summary>
        /// Copied from chkSkipPres at recording start. When true, slide changes less than 2000 ms
        /// apart overwrite the last index entry instead of adding one.
        /// </summary>
        private bool DoSkipIndex = false;
        /// <summary>
        /// Environment.TickCount at the last handled slide change, compared with the current tick
        /// count to apply the 2000 ms rule.
        /// </summary>
        private int tSkipIndex = 0;

        /// <summary>
        /// False from SlideShowBegin until the prepare timer first ticks. While it is false, each
        /// slide event in a show that should record enables that timer again.
        /// </summary>
        private bool InitSlideFinished = false;

        /// <summary>
        /// Lets Record show the evaluation notice at most once per session. Record clears it the
        /// first time the ExpireDate test passes.
        /// </summary>
        private bool ShowExpire = false;
        /// <summary>
        /// Result of Register.CheckExpireDate. Record warns for 0 through 7 and offers the trial
        /// dialog for -1, and GetRegisterVisible hides the register button for 9999.
        /// </summary>
        private int ExpireDate;

        /// <summary>
        /// Global keyboard hook whose KeyUp arms the pen colour timer on F8. It is started in
        /// OnConnection.
        /// </summary>
        private PowerCam.KeyboardHook KeyHook;

        /// <summary>
        /// Does no setup. Everything is wired in OnConnection, which the host calls after
        /// construction.
        /// </summary>
        public Connect()
        {
        }

        /// <summary>
        /// When a presentation closes during a recording while a show window for the active
        /// presentation still exists, the show is exited so the end-of-show handler can finish the
        /// recording.
        /// </summary>
        private void PptApp_PresentationClose(PowerPoint.Presentation Pres)
        {
            LogAppend("PptApp_PresentationClose");
            // SlideShowWndExists matches the active presentation, not the closing one, by full
            // name.
            if (PowerCam.Global.IsRecording && SlideShowWndExists())
            {
                DoSlideShowExit();
            }
        }

        /// <summary>
        /// Undoes what a recorded show changed, in order: transitions, then Saved, then timers and
        /// forms, then either notifying an outside window or finishing the recording. Non-recorded
        /// shows still pass through the cleanup, which does nothing when there is nothing to undo.
        /// </summary>
        private void PptApp_SlideShowEnd(PowerPoint.Presentation Pres)
        {
            LogAppend("PptApp_SlideShowEnd " + Pres.FullName);

            // While a fresh PowerPoint recording token exists, only the show whose presentation
            // maps to the token's project goes on. For example, C:\talks\intro.pptx maps to
            // C:\talks\intro.fsp; any other presentation returns here untouched.
            if (PowerCam.FsRegistry.GetSetting("tokens\\PowerPoint", "recording", "0") == "1" && PowerCam.Global.IsAppTouching("PowerPoint"))
            {
                string projfile;
                projfile = Path.ChangeExtension(Pres.FullName, "fsp");
                if (PowerCam.FsRegistry.GetSetting("tokens\\PowerPoint", "project", "") != projfile)
                {
                    return;
                }
            }

            // The transitions that recording turned off come back before the Saved flag is restored.
            if (PresEffects != null)
            {
                // PresEffects was sized Slides.Count + 1, so this loop covers slides 1 through
                // Count as they were captured. Slot 0 was never filled.
                for (int i = 1; i < PresEffects.Length; i++)
                {
                    PresCtrl.Slides[i].SlideShowTransition.EntryEffect = PresEffects[i];
                }
                PresEffects = null;
            }

            // Saved is written back only where a value was captured: by Record for manual
            // recordings, or by SlideShowBegin when auto-record is on.
            if (IsManualRecord || PowerCam.FsRegistry.GetSetting("configure", "chkAutoRecord", "0") == "1")
            {
                PptApp.ActivePresentation.Saved = PresSaved;
            }

            IsManualRecord = false;

            // Disabling the prepare timer stops a pending tick from starting a recording after the
            // show has already ended.
            if (tmrPrepareAndRecord.Enabled)
            {
                tmrPrepareAndRecord.Enabled = false;
            }
            if (tmrLowVolTest.Enabled)
            {
                tmrLowVolTest.Enabled = false;
            }

            if (frmTopmostObj != null)
            {
                frmTopmostObj.Close();
                frmTopmostObj = null;
            }
            // The two mask forms in Global.frmMaskObj are hidden if shown. The same pair of checks
            // recurs on every failure path below.
            if (PowerCam.Global.frmMaskObj[0].Visible)
            {
                PowerCam.Global.frmMaskObj[0].Hide();
            }
            if (PowerCam.Global.frmMaskObj[1].Visible)
            {
                PowerCam.Global.frmMaskObj[1].Hide();
            }

            // Outside a recording, the window found by FindPowerCamWindow gets "** after " plus
            // the presentation's file name, through the same copy-data message used for slide
            // titles.
            if (!PowerCam.Global.IsRecording)
            {
                IntPtr hWndRecv;
                hWndRecv = FindPowerCamWindow();
                if (hWndRecv != IntPtr.Zero)
                {
                    SendEventToPowerCam(hWndRecv, "** after " + Path.GetFileName(Pres.FullName));
                }
            }
            else
            {
                DoSlideShowEnd();
            }
        }

        /// <summary>
        /// Finishes an active recording. It stops the hook on the PowerPoint window and the encoder
        /// if one was started, then reads the media file's length and frame size into the project.
        /// For example, a width of 1920 and a height of 1080 become "1920x1080". It then saves the
        /// project and closes the status form. IsRecording is cleared last, so callbacks during
        /// these steps still see a recording.
        /// </summary>
        private void DoSlideShowEnd()
        {
            if (PowerCam.Global.IsRecording)
            {
                PowerCam.Global.StopHook((IntPtr)PptApp.HWND);
                if (PowerCam.Global.DoEncoding)
                {
                    PowerCam.Global.StopEncoder();
                }
                //updata project file duration attribute
                PowerCam.Global.Fsp.Duration = PowerCam.FsApi.GetLength(PowerCam.Global.ProjectFolder + "\\media.fs");
                int w = 0, h = 0;
                PowerCam.FsApi.GetFileHeaderDim(PowerCam.Global.ProjectFolder + "\\media.fs", ref w, ref h);
                PowerCam.Global.Fsp.MaxScreenSize = w.ToString() + "x" + h.ToString();
                WriteAbstractAndSave();
                AfterRecord();

                PowerCam.Global.IsRecording = false;
            }
        }

        /// <summary>
        /// Closes the recording status form if it is open and deletes the canvas and whiteboard
        /// created for drawing during the recording.
        /// </summary>
        private void AfterRecord()
        {
            if (frmRecStatusObj != null)
            {
                frmRecStatusObj.Close();
                frmRecStatusObj = null;
            }

            PowerCam.FsApi.DeleteCanvas();
            PowerCam.FsApi.DeleteWhiteboard();
        }

        /// <summary>
        /// Copies seven built-in document properties into the project. A property that PowerPoint
        /// cannot return becomes "" through GetSldAbstract. It is called at the end of a recording
        /// and before Preview.
        /// </summary>
        private void WriteAbstractAndSave()
        {
            PowerCam.Global.Fsp.Title = GetSldAbstract("title");
            PowerCam.Global.Fsp.Author = GetSldAbstract("author");
            PowerCam.Global.Fsp.Manager = GetSldAbstract("manager");
            PowerCam.Global.Fsp.Company = GetSldAbstract("company");
            PowerCam.Global.Fsp.Category = GetSldAbstract("category");
            PowerCam.Global.Fsp.Comments = GetSldAbstract("comments");
            PowerCam.Global.Fsp.Keywords = GetSldAbstract("keywords");

            // The media file carries its own copy of the project, which the next command reads
            // back, so the copy is renewed with the saved project.
            PowerCam.Global.FspSaveInSingleProj();
        }

        /// <summary>
        /// Handles every slide change in two roles. Outside a recording it forwards the slide title
        /// to an outside window. In a show that should record, it arms the prepare timer until that
        /// first tick and, once recording runs, adds one key frame and one index entry per new
        /// slide.
        /// </summary>
        private void PptApp_SlideShowNextSlide(PowerPoint.SlideShowWindow Wn)
        {
            LogAppend("PptApp_SlideShowNextSlide: " + Wn.View.CurrentShowPosition);

            if (PowerCam.FsRegistry.GetSetting("tokens\\PowerPoint", "recording", "0") == "1" && PowerCam.Global.IsAppTouching("PowerPoint"))
            {
				string projfile;
                projfile = Path.ChangeExtension(Wn.Presentation.FullName, "fsp");
                if (PowerCam.FsRegistry.GetSetting("tokens\\PowerPoint", "project", "") != projfile)
                {
                    return;
                }
            }

            // The 150 ms pause comes before the title is read and sent. The fallback title is
            // "Slide " plus the show position, for example "Slide 3".
            IntPtr hWndRecv = IntPtr.Zero;
            if (!PowerCam.Global.IsRecording)
            {
                hWndRecv = FindPowerCamWindow();
                if (hWndRecv != IntPtr.Zero)
                {
                    System.Threading.Thread.Sleep(150);
                    SendEventToPowerCam(hWndRecv, GetSldTitle(Wn.View.Slide, "Slide " + Wn.View.CurrentShowPosition));
                }
            }

            // A show records only when Record started it or chkAutoRecord is "1". Otherwise
            // nothing below runs.
            if (!IsManualRecord && PowerCam.FsRegistry.GetSetting("configure", "chkAutoRecord", "0") == "0")
            {
                return;
            }

            if (!InitSlideFinished)
            {
                tmrPrepareAndRecord.Enabled = true;
            }

            if (!PowerCam.Global.IsRecording)
            {
                return;
            }

            // PowerPoint can raise this event more than once for the same position, for example on
            // animation steps. Only a change of position indexes.
            if (CurrSldIndex == Wn.View.CurrentShowPosition)
            {
                return;
            }

            string[] versionParts;
            string vers;
            vers = PptApp.Version;
            versionParts = vers.Split('.');
            // When the major part of PptApp.Version is "14", the window of class screenClass is
            // invalidated and repainted at once before the 150 ms pause and the key frame.
            if (versionParts.Length > 0)
            {
                if (versionParts[0] == "14")
                {
                    IntPtr slideHndMain;
                    slideHndMain = PowerCam.WinApi.FindWindow("screenClass", null);
                    if (slideHndMain != IntPtr.Zero)
                    {
                        PowerCam.WinApi.InvalidateRect(slideHndMain, IntPtr.Zero, false);
                        PowerCam.WinApi.UpdateWindow(slideHndMain);
                    }
                }
            }
            System.Threading.Thread.Sleep(150);

            CurrSldIndex = Wn.View.CurrentShowPosition;
            CurrSldTitle = GetSldTitle(Wn.View.Slide, "Slide " + CurrSldIndex);
            int keyFramePos;
            // AddKeyFrame returns the media position of the new frame. Only a positive position is
            // indexed; otherwise the slide's title is kept but no entry is made.
            keyFramePos = PowerCam.FsApi.AddKeyFrame();
            if (keyFramePos > 0)
            {
                // Skip rule example: the last change was at tick 9000 and this one is at 10000.
                // The gap of 1000 is under 2000, so the last entry takes this title and position.
                // A 2500 ms gap, or DoSkipIndex false, saves the project with Duration set to this
                // position first and then adds a new entry.
                if (DoSkipIndex && (System.Environment.TickCount - tSkipIndex < 2000))
                {
                    PowerCam.Global.Fsp.SetLastItem(CurrSldTitle, keyFramePos, DateTime.Now.ToString(), "");
                }
                else
                {
                    PowerCam.Global.Fsp.Duration = keyFramePos;
                    PowerCam.Global.Fsp.Save("");
                    PowerCam.Global.Fsp.IndexList.Add(new PowerCam.FspIndex(CurrSldTitle, keyFramePos, DateTime.Now.ToString(), "", ""));
                }
            }
            // Updated on every change that reaches here, even when no key frame was added, so the
            // skip window always measures from the latest change.
            tSkipIndex = System.Environment.TickCount;
        }

        /// <summary>
        /// Resets per-show state as a show begins. Unlike the other handlers, it leaves on any
        /// fresh PowerPoint recording token without comparing projects. It stores the show window
        /// and the slide size in points, cut to whole numbers, for Global to use.
        /// </summary>
        private void PptApp_SlideShowBegin(PowerPoint.SlideShowWindow Wn)
        {
            LogAppend("PptApp_SlideShowBegin");
            if (PowerCam.FsRegistry.GetSetting("tokens\\PowerPoint", "recording", "0") == "1" && PowerCam.Global.IsAppTouching("PowerPoint"))
            {
                return;
            }

            InitSlideFinished = false;
            PowerCam.Global.DoEncoding = false;
            // Record already captured Saved before starting the show and set IsManualRecord, so
            // this capture happens only for shows that auto-record picks up.
            if (!IsManualRecord && PowerCam.FsRegistry.GetSetting("configure", "chkAutoRecord", "0") == "1")
            {
                this.PresSaved = PptApp.ActivePresentation.Saved;
            }
            this.PresWn = Wn;
            PowerCam.Global.PresWidth = (int)PptApp.ActivePresentation.PageSetup.SlideWidth;
            PowerCam.Global.PresHeight = (int)PptApp.ActivePresentation.PageSetup.SlideHeight;
        }

        /// <summary>
        /// Reading View.State throws once the show window is gone, and a null PresWn throws too.
        /// Either way the result is false, and any successful read gives true whatever the state.
        /// </summary>
        private bool IsSlideShowRunning()
        {
            try
            {
                PowerPoint.PpSlideShowState state;
                state = PresWn.View.State;
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void PptApp_PresentationOpen(PowerPoint.Presentation Pres)
        {
            LogAppend("PptApp_PresentationOpen " + Pres.FullName);
        }

        private void PptApp_WindowActivateEventHandler(PowerPoint.Presentation Pres, PowerPoint.DocumentWindow Wn)
        {
            LogAppend("PptApp_WindowActivateEventHandler " + Pres.FullName);
        }

        /// <summary>
        /// F8 does not switch the pen here. It arms a 100 ms one-shot timer, so the switch runs
        /// later from the message loop and not inside the hook callback.
        /// </summary>
        private void KeyHook_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.F8)
            {
                this.tmrSwitchPenColor.Enabled = true;
            }
        }

        /// <summary>
        /// The timer is disabled before the switch so that each F8 release leads to exactly one
        /// switch.
        /// </summary>
        private void tmrSwitchPenColor_Tick(object sender, EventArgs e)
        {
            this.tmrSwitchPenColor.Enabled = false;
            F8SwitchPenColor();
        }

        /// <summary>
        /// Also registered with Global as a hotkey action. Without a show window for the active
        /// presentation it does nothing. If the pointer is not the pen, it only turns the pen on.
        /// Otherwise it moves the pen colour one step through red, green, blue and yellow, back to
        /// red, with the arrow pointer set while the colour is changed and the pen restored after.
        /// </summary>
        private void F8SwitchPenColor()
        {
            if (!SlideShowWndExists())
            {
                return;
            }

            PowerPoint.Presentation pres;
            pres = PptApp.ActivePresentation;

            int theColor;
            if (pres.SlideShowSettings.Run().View.PointerType != Microsoft.Office.Interop.PowerPoint.PpSlideShowPointerType.ppSlideShowPointerPen)
            {
                pres.SlideShowSettings.Run().View.PointerType = Microsoft.Office.Interop.PowerPoint.PpSlideShowPointerType.ppSlideShowPointerPen;
                return;
            }
            pres.SlideShowSettings.Run().View.PointerType = Microsoft.Office.Interop.PowerPoint.PpSlideShowPointerType.ppSlideShowPointerArrow;
            theColor = pres.SlideShowSettings.Run().View.PointerColor.RGB;
            // Colours are compared as packed ints from RgbToInt: red is 255, green 65280, blue
            // 16711680 and yellow 65535. Any colour outside the cycle goes to red.
            if (theColor == RgbToInt(255, 0, 0))
            {
                pres.SlideShowSettings.Run().View.PointerColor.RGB = RgbToInt(0, 255, 0);
            }
            else if (theColor == RgbToInt(0, 255, 0))
            {
                pres.SlideShowSettings.Run().View.PointerColor.RGB = RgbToInt(0, 0, 255);
            }
            else if (theColor == RgbToInt(0, 0, 255))
            {
                pres.SlideShowSettings.Run().View.PointerColor.RGB = RgbToInt(255, 255, 0);
            }
            else if (theColor == RgbToInt(255, 255, 0))
            {
                pres.SlideShowSettings.Run().View.PointerColor.RGB = RgbToInt(255, 0, 0);
            }
            else
            {
                pres.SlideShowSettings.Run().View.PointerColor.RGB = RgbToInt(255, 0, 0);
            }
            pres.SlideShowSettings.Run().View.PointerType = Microsoft.Office.Interop.PowerPoint.PpSlideShowPointerType.ppSlideShowPointerPen;
        }

        /// <summary>
        /// Walks the 1-based SlideShowWindows collection and matches each window's presentation to
        /// the active one by full name. Any COM failure, such as having no active presentation,
        /// counts as no window.
        /// </summary>
        private bool SlideShowWndExists()
        {
            try
            {
                PowerPoint.Presentation pres;
                pres = PptApp.ActivePresentation;
                PowerPoint.SlideShowWindows wns;
                wns = PptApp.SlideShowWindows;
                for (int i = 1; i <= wns.Count; i++)
                {
                    if (wns[i].Presentation.FullName == pres.FullName)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Called through Global.LMB_Drawing. Drawing starts only when the recording's view has the
        /// pen pointer, so arrow clicks draw nothing.
        /// </summary>
        private void LMB_Drawing()
        {
            if (CurrView.PointerType == PowerPoint.PpSlideShowPointerType.ppSlideShowPointerPen)
            {
                // mouse left button down
                PowerCam.FsApi.StartDraw();
            }
        }

        /// <summary>
        /// Polls Global.LowVolDetect every 100 ms while recording and turns itself off the first
        /// time it returns false.
        /// </summary>
        private void tmrLowVolTest_Tick(object sender, EventArgs e)
        {
            if (!PowerCam.Global.LowVolDetect())
            {
                tmrLowVolTest.Enabled = false;
            }
        }

        /// <summary>
        /// Every 5 seconds during a recording, writes the current Environment.TickCount as
        /// touchtime under tokens\PowerPoint. Nothing is written between recordings.
        /// </summary>
        private void tmrTouch_Tick(object sender, EventArgs e)
        {
            if (PowerCam.Global.IsRecording)
            {
                PowerCam.FsRegistry.SaveSetting("tokens\\PowerPoint", "touchtime", System.Environment.TickCount.ToString());
            }
        }

        //Implementation of the required methods for IDTExtensibility2
        public void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref System.Array custom)
        {
            LogAppend("OnConnection Add-in is loading.");
            // The host passes the PowerPoint application object. All six handlers are attached to
            // that object for the life of the add-in.
            PptApp = (PowerPoint.Application)application;
            PptApp.SlideShowBegin += new PowerPoint.EApplication_SlideShowBeginEventHandler(PptApp_SlideShowBegin);
            PptApp.SlideShowNextSlide += new PowerPoint.EApplication_SlideShowNextSlideEventHandler(PptApp_SlideShowNextSlide);
            PptApp.SlideShowEnd += new PowerPoint.EApplication_SlideShowEndEventHandler(PptApp_SlideShowEnd);
            PptApp.PresentationOpen += new PowerPoint.EApplication_PresentationOpenEventHandler(PptApp_PresentationOpen);
            PptApp.PresentationClose += new PowerPoint.EApplication_PresentationCloseEventHandler(PptApp_PresentationClose);
            PptApp.WindowActivate += new PowerPoint.EApplication_WindowActivateEventHandler(PptApp_WindowActivateEventHandler);

            // The prepare timer gives the first slide time to show before recording starts; the
            // low-volume timer samples about ten times a second; the touch timer refreshes the
            // recording heartbeat well inside IsAppTouching's 60 seconds.
            tmrPrepareAndRecord = new System.Windows.Forms.Timer();
            tmrPrepareAndRecord.Interval = 1000;
            tmrPrepareAndRecord.Tick += new EventHandler(tmrPrepareAndRecord_Tick);
            tmrSwitchPenColor = new System.Windows.Forms.Timer();
            tmrSwitchPenColor.Interval = 100;
            tmrSwitchPenColor.Tick += new EventHandler(tmrSwitchPenColor_Tick);
            tmrLowVolTest = new System.Windows.Forms.Timer();
            tmrLowVolTest.Interval = 100;
            tmrLowVolTest.Tick += new EventHandler(tmrLowVolTest_Tick);
            tmrTouch = new System.Windows.Forms.Timer();
            tmrTouch.Interval = 5000;
            tmrTouch.Tick += new EventHandler(tmrTouch_Tick);
            // Only the touch timer starts enabled. The other three are switched on by slide
            // events, F8 and a started recording.
            tmrTouch.Enabled = true;

            // Recorder is set before PowerCamInit. The four delegates let Global call back into
            // this instance for F12 stop, F8, mouse drawing and the slide-show test.
            PowerCam.Global.Recorder = "PPT";
            PowerCam.Global.PowerCamInit();
            PowerCam.Global.F12Stop = new PowerCam.HotkeyAction(F12Stop);
            PowerCam.Global.F8SwitchPenColor = new PowerCam.HotkeyAction(F8SwitchPenColor);
            PowerCam.Global.LMB_Drawing = new PowerCam.HotkeyAction(LMB_Drawing);
            PowerCam.Global.IsSlideShowRunning = new PowerCam.JudgingDelegate(IsSlideShowRunning);
            // GetChangeResVisible compares against the monitor's maximum and recommended sizes.
            PowerCam.Global.GetScrnInfo(IntPtr.Zero);

            // The hook is started once per connection, and its KeyUp handler only reacts to F8.
            KeyHook = new PowerCam.KeyboardHook();
            KeyHook.KeyUp += new KeyEventHandler(KeyHook_KeyUp);
            KeyHook.Start();

            // The evaluation notice in Record() is shown once per session, in its last days;
            // CheckExpireDate also sets Global.IsExpired.
            this.ExpireDate = PowerCam.Register.CheckExpireDate();
            this.ShowExpire = true;

            string conPath;
            // Path of PowerPoint's per-user ribbon and Quick Access Toolbar file. It is changed
            // only if it already exists, and OnDisconnection removes the same entries from the
            // same path.
            conPath = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "\\Microsoft\\Office\\PowerPoint.officeUI";
            if (System.IO.File.Exists(conPath))
            {
                SymeRex.AddIn.SetPowerPointQat(conPath);
            }

            // Keeps the system and the display awake while the add-in is loaded; OnDisconnection
            // releases it.
            PowerCam.WinApi.SetThreadExecutionState(PowerCam.EXECUTION_STATE.ES_CONTINUOUS | PowerCam.EXECUTION_STATE.ES_SYSTEM_REQUIRED | PowerCam.EXECUTION_STATE.ES_DISPLAY_REQUIRED);
        }

        /// <summary>
        /// Reverses two setup steps: the Quick Access Toolbar entries, and the keep-awake request.
        /// Passing ES_CONTINUOUS alone clears the system and display flags set in OnConnection.
        /// </summary>
        public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref System.Array custom)
        {
            LogAppend("OnDisconnection Add-in is shutting down.");

            string conPath;
            conPath = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "\\Microsoft\\Office\\PowerPoint.officeUI";
            if (System.IO.File.Exists(conPath))
            {
                SymeRex.AddIn.RemovePowerPointQat(conPath);
            }

            PowerCam.WinApi.SetThreadExecutionState(PowerCam.EXECUTION_STATE.ES_CONTINUOUS);
        }

        /// <summary>
        /// Part of IDTExtensibility2 and left empty, like the two methods that follow. Nothing here
        /// depends on add-in updates, startup completion or shutdown start.
        /// </summary>
        public void OnAddInsUpdate(ref System.Array custom)
        {

        }

        public void OnStartupComplete(ref System.Array custom)
        {
        } 

        public void OnBeginShutdown(ref System.Array custom)
        {
        }        

        /// <summary>
        /// Returns ribbon XML read from ribbon2010.xml in the application folder for any RibbonID.
        /// The XmlResolver is null, so no external entity or DTD is fetched. The first child of the
        /// first child of the root's first child is taken as the tab, and the tab's first child as
        /// the group. Both must carry a label attribute, which is overwritten with a fixed text.
        /// </summary>
        public string GetCustomUI(string RibbonID)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(PowerCam.Global.AppPath + "\\ribbon2010.xml");
            XmlNode tabNode = xmlDoc.DocumentElement.FirstChild.FirstChild.FirstChild;
            tabNode.Attributes["label"].InnerText = "EverCam";
            XmlNode groupNode = tabNode.FirstChild;
            groupNode.Attributes["label"].InnerText = "EverCam";
            return xmlDoc.InnerXml;
        }

        /// <summary>
        /// Every control that asks gets the same image, the Rec icon from resources converted to an
        /// IPictureDisp.
        /// </summary>
        public stdole.IPictureDisp GetImage(IRibbonControl control)
        {
            return PictureConverter.ImageToIPicture(SymeRex.Properties.Resources.Rec.ToBitmap());
        }

        public void Ribbon_onLoad(Office.IRibbonUI ribbon)
        {
            this.MoRibbon = ribbon;
        }
        
        /// <summary>
        /// The register button is hidden only when ExpireDate is 9999. Any other value, including
        /// -1, shows it.
        /// </summary>
        public bool GetRegisterVisible(IRibbonControl control)
        {
            if (this.ExpireDate == 9999)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The resolution button is hidden only when the monitor's maximum size equals its
        /// recommended size and also the current size, on both axes. For example, a maximum and
        /// recommended size of 1920x1080 with a current size of 1920x1080 hides it, while a current
        /// size of 1280x720 shows it.
        /// </summary>
        public bool GetChangeResVisible(IRibbonControl control)
        {
            if ((PowerCam.Global.ScrnInfo.maxWidth == PowerCam.Global.ScrnInfo.rcmdWidth) && (PowerCam.Global.ScrnInfo.maxWidth == PowerCam.Global.GetScrnWidth(IntPtr.Zero)) && (PowerCam.Global.ScrnInfo.maxHeight == PowerCam.Global.ScrnInfo.rcmdHeight) && (PowerCam.Global.ScrnInfo.maxHeight == PowerCam.Global.GetScrnHeight(IntPtr.Zero)))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Single callback for every ribbon button, dispatched on control.Id after three guards.
        /// Any command is refused during a live PowerPoint recording. Any command is refused while
        /// the other app has this presentation's project open. Configure and Device are refused
        /// during the other app's recording.
        /// </summary>
        public void NotesButton(IRibbonControl control)
        {
            if (PowerCam.FsRegistry.GetSetting("tokens\\PowerPoint", "recording", "0") == "1" && PowerCam.Global.IsAppTouching("PowerPoint"))
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmPPT", "msgRecording", "").Replace("%s", "PowerPoint"), PowerCam.Global.MsgTitle);
                return;
            }

            string projectFile;
            // The project compared against the token is the active presentation's path with the
            // extension changed to fsp, the same mapping SetProjectPath uses.
            projectFile = Path.ChangeExtension(PptApp.ActivePresentation.FullName, "fsp");
            if ((PowerCam.FsRegistry.GetSetting("tokens\\PowerCam", "project", "") == projectFile) && PowerCam.Global.IsAppTouching("PowerCam"))
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmPPT", "msgProjectIsOpen", ""), PowerCam.Global.MsgTitle);
                return;
            }
            if (PowerCam.FsRegistry.GetSetting("tokens\\PowerCam", "recording", "0") == "1" && PowerCam.Global.IsAppTouching("PowerCam"))
            {
                if ((control.Id.ToString() == "mnuConfigure") || (control.Id.ToString() == "mnuDevice"))
                {
                    MessageBox.Show(PowerCam.Lang.GetResource("frmPPT", "msgRecording", "").Replace("%s", "EverCam"), PowerCam.Global.MsgTitle);
                    return;
                }
            }

            // Ids not listed fall through and do nothing.
            switch (control.Id.ToString())
            {
                case "rec":             Record();                           break;
                case "mnuEdit":         Edit();                             break;
                case "mnuUpload":       Upload();                           break;
                case "mnuCompress":     Compress();                         break;
                case "mnuPreview":      Preview();                          break;
                case "mnuConfigure":    Configure();                        break;
                case "mnuAudio":        Publish2Mp3();                      break;
                case "mnuflash":        Publish2Flash();                    break;
                case "mnuWMV":          Publish2WMV();                      break;
                case "mnuMP4":          Publish2MP4();                      break;
                case "mnuByteRange":    Publish2Bin();                      break;
                case "mnuSCORM":        Publish2Scorm();                    break;
                case "mnuZipFile":      Publish2Zip();                      break;
                case "mnuAdvEdit":      AdvEdit();                          break;
                case "mnuChangeRes":    ChangeRes();                        break;
                case "mnuDevice":       ConfigDevice();                     break;
                case "mnuWebTemplate":  ConfigTemplate();                   break;
                case "mnuMusic":        ConfigMusic();                      break;
                case "mnuYtUpload":     YtUpload();                         break;
                // After registration, the register control is invalidated so GetRegisterVisible
                // runs again against the refreshed ExpireDate.
                case "mnuRegister":     RegisterPowerCam();
                                        this.MoRibbon.InvalidateControl(control.Id);
                                        break;
                case "mnuHelp":         Help();                             break;
                case "mnuAbout":        About();                            break;
            }
        }

        /// <summary>
        /// Runs checks, each of which can stop the command: the evaluation notice, Final, exactly
        /// one selected slide, the trial dialog, and the volume dialog. It then starts a
        /// speaker-mode show at the selected slide. Recording itself begins later, when the prepare
        /// timer fires.
        /// </summary>
        private void Record()
        {
            // check expire date
            if (ShowExpire && ExpireDate < 8 && ExpireDate > -1)
            {
                ShowExpire = false;
                if (PowerCam.FsRegistry.GetSetting("configure", "msgExpire", "1") == "1")
                {
                    Boolean chkNotShow = false;
                    PowerCam.frmMsgBox.ShowEx(PowerCam.Lang.GetResource("frmRegister", "msgAlertEval", "").Replace("%s", ExpireDate.ToString()), ref chkNotShow);
                    if (chkNotShow)
                    {
                        PowerCam.FsRegistry.SaveSetting("configure", "msgExpire", "0");
                    }
                }
            }

            if (PptApp.ActivePresentation.Final)
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmPPT", "msgMarkAsFinal", "Please check whether this presentation is marked as final. If it is, remove Mark as Final from it!"), PowerCam.Global.MsgTitle);
                return;
            }

            if (PptApp.ActiveWindow.Selection.SlideRange.Count != 1)
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmPPT", "msgNoSlide", ""), PowerCam.Global.MsgTitle);
                return;
            }

            if ((this.ExpireDate == -1) && (PowerCam.FsRegistry.GetSetting("configure", "chkTrialPromote", "1") == "1") )
            {
                PowerCam.frmTrialMsg frmObj = new PowerCam.frmTrialMsg();
                if (frmObj.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
            }

            // The volume dialog appears only before the first recording, that is, while media.fs
            // is missing from the current ProjectFolder. Cancel stops the command.
            if ((PowerCam.FsRegistry.GetSetting("configure", "chkSetVolBefRec", "1") == "1") && !System.IO.File.Exists(PowerCam.Global.ProjectFolder + "\\media.fs"))
            {
                if (PowerCam.frmVolSetting.ShowEx() == DialogResult.Cancel)
                {
                    return;
                }
            }

            try
            {
                int slideIndex;
                slideIndex = PptApp.ActiveWindow.Selection.SlideRange.SlideIndex;

                frmTopmostObj = new SymeRex.frmTopmost();
                frmTopmostObj.Show();
                frmTopmostObj.Refresh();

                // IsManualRecord and Saved are set before Run because Run raises SlideShowBegin,
                // which reads IsManualRecord to decide whether to take its own copy of Saved.
                this.IsManualRecord = true;
                this.PresSaved = PptApp.ActivePresentation.Saved;

                PowerPoint.SlideShowWindow wn;
                PptApp.ActivePresentation.SlideShowSettings.ShowType = PowerPoint.PpSlideShowType.ppShowTypeSpeaker;
                wn = PptApp.ActivePresentation.SlideShowSettings.Run();
                wn.View.GotoSlide(slideIndex, Office.MsoTriState.msoTrue);
            }
            catch (Exception ex)
            {
                if (frmTopmostObj != null)
                {
                    frmTopmostObj.Close();
                    frmTopmostObj = null;
                }
                IsManualRecord = false;
                MessageBox.Show(ex.Message, "Record");
            }
        }

        /// <summary>
        /// Shared command pattern: refuse during a recording, and map and check the project folder.
        /// Require media.fs. Let InitProjectFolder set it up and report whether it restored
        /// anything, and ask before continuing in that case. Then launch the editor with the quoted
        /// path of project.fsp.
        /// </summary>
        private void Edit()
        {
            if (PowerCam.Global.IsRecording)
            {
                return;
            }

            if (!SetProjectPath())
            {
                return;
            }
            if (!System.IO.File.Exists(PowerCam.Global.ProjectFolder + "\\media.fs"))
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmPPT", "msgNoMedia", ""), PowerCam.Global.MsgTitle);
                return;
            }

            bool restored = false;
            if (!PowerCam.Global.InitProjectFolder(ref restored))
            {
                return;
            }
            if (restored)
            {
                if (MessageBox.Show("Continue editing?", PowerCam.Global.MsgTitle, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    return;
                }
            }
            PowerCam.frmExecCmd.Start(PowerCam.Global.AppPath + "\\fseditor.exe", "\"" + PowerCam.Global.ProjectFolder + "\\project.fsp\"");
        }

        /// <summary>
        /// Same steps as Edit, launching fsAdvEditor.exe on the project file.
        /// </summary>
        private void AdvEdit()
        {
            if (PowerCam.Global.IsRecording)
            {
                return;
            }

            if (!SetProjectPath())
            {
                return;
            }
            if (!System.IO.File.Exists(PowerCam.Global.ProjectFolder + "\\media.fs"))
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmPPT", "msgNoMedia", ""), PowerCam.Global.MsgTitle);
                return;
            }

            bool restored = false;
            if (!PowerCam.Global.InitProjectFolder(ref restored))
            {
                return;
            }
            if (restored)
            {
                if (MessageBox.Show("Continue advanced editing?", PowerCam.Global.MsgTitle, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    return;
                }
            }
            PowerCam.frmExecCmd.Start(PowerCam.Global.AppPath + "\\fsAdvEditor.exe", "\"" + PowerCam.Global.ProjectFolder + "\\project.fsp\"");
        }

        /// <summary>
        /// Unlike Edit, this runs during a recording too. A project folder starting with two
        /// backslashes, a network share path, is refused before the folder is set up. fsTool.exe
        /// then gets "upload" and the quoted folder.
        /// </summary>
        private void Upload()
        {
            if (!SetProjectPath())
            {
                return;
            }
            if (!System.IO.File.Exists(PowerCam.Global.ProjectFolder + "\\media.fs"))
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmPPT", "msgNoMedia", ""), PowerCam.Global.MsgTitle);
                return;
            }
            if (PowerCam.Global.ProjectFolder.Substring(0, 2) == "\\\\")
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmCommon", "msgNetZip", ""), PowerCam.Global.MsgTitle);
                return;
            }

            bool restored = false;
            if (!PowerCam.Global.InitProjectFolder(ref restored))
            {
                return;
            }
            if (restored)
            {
                if (MessageBox.Show("Continue uploading?", PowerCam.Global.MsgTitle, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    return;
                }
            }
            PowerCam.frmExecCmd.Start(PowerCam.Global.AppPath + "\\fsTool.exe", "upload \"" + PowerCam.Global.ProjectFolder + "\"");
        }

        /// <summary>
        /// Same pattern as Upload without the network-path check, passing "compress" and the quoted
        /// folder to fsTool.exe.
        /// </summary>
        private void Compress()
        {
            if (!SetProjectPath())
            {
                return;
            }
            if (!System.IO.File.Exists(PowerCam.Global.ProjectFolder + "\\media.fs"))
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmPPT", "msgNoMedia", ""), PowerCam.Global.MsgTitle);
                return;
            }

            bool restored = false;
            if (!PowerCam.Global.InitProjectFolder(ref restored))
            {
                return;
            }
            if (restored)
            {
                if (MessageBox.Show("Continue compressing?", PowerCam.Global.MsgTitle, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    return;
                }
            }
            PowerCam.frmExecCmd.Start(PowerCam.Global.AppPath + "\\fsTool.exe", "compress \"" + PowerCam.Global.ProjectFolder + "\"");
        }

        /// <summary>
        /// Saves the document properties into the project before previewing, so the previewer reads
        /// current values. The restored prompt here is Yes/No, and only No stops. fsPreviewer.exe
        /// must exist in the application folder.
        /// </summary>
        private void Preview()
        {
            if (!SetProjectPath())
            {
                return;
            }
            if (!System.IO.File.Exists(PowerCam.Global.ProjectFolder + "\\media.fs"))
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmPPT", "msgNoMedia", ""), PowerCam.Global.MsgTitle);
                return;
            }

            bool restored = false;
            if (!PowerCam.Global.InitProjectFolder(ref restored))
            {
                return;
            }
            if (restored)
            {
                if (MessageBox.Show(PowerCam.Lang.GetResource("frmPPT", "msgContinuePreview", "Continue previewing?"), PowerCam.Global.MsgTitle, MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
            }
            //updata project file title, author, comments, and keywords attribute
            WriteAbstractAndSave();
            //preview
            if (!System.IO.File.Exists(PowerCam.Global.AppPath + "\\fsPreviewer.exe"))
            {
                MessageBox.Show("Preview failed! Cannot find \"fsPreviewer.exe\"!", PowerCam.Global.MsgTitle);
                return;
            }

            ProcessStartInfo startInfo;
            startInfo = new ProcessStartInfo();
            startInfo.FileName = PowerCam.Global.AppPath + "\\fsPreviewer.exe";
            startInfo.WindowStyle = ProcessWindowStyle.Normal;
            startInfo.Arguments = "\"" + PowerCam.Global.ProjectFolder + "\\index.html\"";
            try
            {
                // WaitForExit(0) returns at once, and disposing the Process object leaves the
                // previewer running. Any start failure is ignored.
                using (Process previewer = Process.Start(startInfo))
                {
                    previewer.WaitForExit(0);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Needs a saved presentation and a set-up project folder, but not media.fs, so settings
        /// can be changed before the first recording.
        /// </summary>
        private void Configure()
        {
            if (!SetProjectPath())
            {
                return;
            }

            bool restored = false;
            if (!PowerCam.Global.InitProjectFolder(ref restored))
            {
                return;
            }
            if (restored)
            {
                if (MessageBox.Show("Continue opening configure?", PowerCam.Global.MsgTitle, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    return;
                }
            }

            PowerCam.frmConfig cfg = new PowerCam.frmConfig();
            cfg.ShowDialog();
        }

        /// <summary>
        /// Refuses media whose free tag is 1. Then it checks that no index segment is longer than
        /// 780000. Each length is the next entry's position minus this one's, and the last one ends
        /// at Duration. For example, positions 0, 500000 and 1400000 with a Duration of 1600000
        /// give 500000, 900000 and 200000, so index 1 stops the export. An empty list passes.
        /// </summary>
        private void Publish2Flash()
        {
            if (!SetProjectPath())
            {
                return;
            }
            if (!System.IO.File.Exists(PowerCam.Global.ProjectFolder + "\\media.fs"))
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmPPT", "msgNoMedia", ""), PowerCam.Global.MsgTitle);
                return;
            }

            if (PowerCam.FsApi.GetFreeTag(PowerCam.Global.ProjectFolder + "\\media.fs") == 1)
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmSWF", "msgExpired", ""), PowerCam.Global.MsgTitle);
                return;
            }

            bool restored = false;
            if (!PowerCam.Global.InitProjectFolder(ref restored))
            {
                return;
            }
            if (restored)
            {
                if (MessageBox.Show("Continue publishing to Flash format?", PowerCam.Global.MsgTitle, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    return;
                }
            }

            int len;
            for (int idx = 0; idx < PowerCam.Global.Fsp.IndexList.Count; idx++)
            {
                if (idx == (PowerCam.Global.Fsp.IndexList.Count - 1))
                {
                    len = PowerCam.Global.Fsp.Duration - PowerCam.Global.Fsp.IndexList[idx].Pos;
                }
                else
                {
                    len = PowerCam.Global.Fsp.IndexList[idx + 1].Pos - PowerCam.Global.Fsp.IndexList[idx].Pos;
                }
                if (len > 780000)
                {
                    MessageBox.Show("Index " + idx + " is too long to convert!", PowerCam.Global.MsgTitle);
                    return;
                }
            }
            PowerCam.frmExecCmd.Start(PowerCam.Global.AppPath + "\\fsTool.exe", "fs2swf \"" + PowerCam.Global.ProjectFolder + "\"");
        }

        /// <summary>
        /// Calls CheckExpireDate again rather than using the cached ExpireDate, and a result of -1
        /// refuses the export.
        /// </summary>
        private void Publish2WMV()
        {
            if (!SetProjectPath())
            {
                return;
            }
            if (!System.IO.File.Exists(PowerCam.Global.ProjectFolder + "\\media.fs"))
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmPPT", "msgNoMedia", ""), PowerCam.Global.MsgTitle);
                return;
            }
            if (PowerCam.Register.CheckExpireDate() == -1)
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmWMV", "msgExpired", ""));
                return;
            }

            bool restored = false;
            if (!PowerCam.Global.InitProjectFolder(ref restored))
            {
                return;
            }
            if (restored)
            {
                if (MessageBox.Show("Continue publishing to WMV format?", PowerCam.Global.MsgTitle, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    return;
                }
            }
            PowerCam.frmExecCmd.Start(PowerCam.Global.AppPath + "\\fsTool.exe", "fs2wmv \"" + PowerCam.Global.ProjectFolder + "\"");
        }

        /// <summary>
        /// Also requires Global.RegMp4. If it is not set, the registration tool is launched, the
        /// expiry is read again, and the command ends without exporting, so the user must click
        /// again.
        /// </summary>
        private void Publish2MP4()
        {
            if (!SetProjectPath())
            {
                return;
            }
            if (!System.IO.File.Exists(PowerCam.Global.ProjectFolder + "\\media.fs"))
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmPPT", "msgNoMedia", ""), PowerCam.Global.MsgTitle);
                return;
            }
            if (PowerCam.Register.CheckExpireDate() == -1)
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmRegMp4", "msgExpired", ""));
                return;
            }

            if (!PowerCam.Global.RegMp4)
            {
                PowerCam.frmExecCmd.Start(PowerCam.Global.AppPath + "\\registerMp4.exe", "register mp4");
                PowerCam.Register.CheckExpireDate();
                return;
            }

            bool restored = false;
            if (!PowerCam.Global.InitProjectFolder(ref restored))
            {
                return;
            }
            if (restored)
            {
                if (MessageBox.Show("Continue publishing to MP4 format?", PowerCam.Global.MsgTitle, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    return;
                }
            }
            int videoLen = 0;
            int width = 0;
            int height = 0;
            videoLen = PowerCam.FsApi.GetLength(PowerCam.Global.ProjectFolder + "\\media.fs");
            PowerCam.FsApi.GetFileHeaderDim(PowerCam.Global.ProjectFolder + "\\media.fs", ref width, ref height);

            int mp4MaxSize;
            // Integer division runs before the multiply, so the budget is rounded down per unit of
            // length first. For example, 1932735283 / 600000 = 3221, and times 8 that is 25768.
            // Media of no length sets no budget.
            mp4MaxSize = videoLen != 0 ? PowerCam.Global.MAX_EXPORT_MP4_SIZE / videoLen * 8 : int.MaxValue;

            int vSize;
            vSize = (int)(PowerCam.Global.DEFAULT_QUALITY_BITRATE_FACTOR * width * height);
            if (vSize > mp4MaxSize)
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmExportMp4", "msgMp4TooBig", ""), PowerCam.Global.MsgTitle);
                return;
            }

            PowerCam.frmExecCmd.Start(PowerCam.Global.AppPath + "\\fsTool.exe", "fs2mp4 \"" + PowerCam.Global.ProjectFolder + "\"");
        }

        /// <summary>
        /// Same pattern as Compress, passing "fs2bin" and the quoted folder to fsTool.exe.
        /// </summary>
        private void Publish2Bin()
        {
            if (!SetProjectPath())
            {
                return;
            }
            if (!System.IO.File.Exists(PowerCam.Global.ProjectFolder + "\\media.fs"))
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmPPT", "msgNoMedia", ""), PowerCam.Global.MsgTitle);
                return;
            }

            bool restored = false;
            if (!PowerCam.Global.InitProjectFolder(ref restored))
            {
                return;
            }
            if (restored)
            {
                if (MessageBox.Show("Continue publishing to Web format?", PowerCam.Global.MsgTitle, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    return;
                }
            }
            PowerCam.frmExecCmd.Start(PowerCam.Global.AppPath + "\\fsTool.exe", "fs2bin \"" + PowerCam.Global.ProjectFolder + "\"");
        }

        /// <summary>
        /// Same pattern as Compress, passing "fs2mp3" and the quoted folder to fsTool.exe.
        /// </summary>
        private void Publish2Mp3()
        {
            if (!SetProjectPath())
            {
                return;
            }
            if (!System.IO.File.Exists(PowerCam.Global.ProjectFolder + "\\media.fs"))
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmPPT", "msgNoMedia", ""), PowerCam.Global.MsgTitle);
                return;
            }

            bool restored = false;
            if (!PowerCam.Global.InitProjectFolder(ref restored))
            {
                return;
            }
            if (restored)
            {
                if (MessageBox.Show("Continue publishing to MP3 format?", PowerCam.Global.MsgTitle, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    return;
                }
            }
            PowerCam.frmExecCmd.Start(PowerCam.Global.AppPath + "\\fsTool.exe", "fs2mp3 \"" + PowerCam.Global.ProjectFolder + "\"");
        }

        /// <summary>
        /// Same pattern as Upload, including the network-path refusal, passing "fs2scorm" to
        /// fsTool.exe.
        /// </summary>
        private void Publish2Scorm()
        {
            if (!SetProjectPath())
            {
                return;
            }
            if (!System.IO.File.Exists(PowerCam.Global.ProjectFolder + "\\media.fs"))
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmPPT", "msgNoMedia", ""), PowerCam.Global.MsgTitle);
                return;
            }
            if (PowerCam.Global.ProjectFolder.Substring(0, 2) == "\\\\")
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmCommon", "msgNetZip", ""), PowerCam.Global.MsgTitle);
                return;
            }

            bool restored = false;
            if (!PowerCam.Global.InitProjectFolder(ref restored))
            {
                return;
            }
            if (restored)
            {
                if (MessageBox.Show("Continue publishing to SCORM 1.2 format?", PowerCam.Global.MsgTitle, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    return;
                }
            }
            PowerCam.frmExecCmd.Start(PowerCam.Global.AppPath + "\\fsTool.exe", "fs2scorm \"" + PowerCam.Global.ProjectFolder + "\"");
        }

        /// <summary>
        /// Same pattern as Upload, including the network-path refusal, passing "fs2zip" to
        /// fsTool.exe.
        /// </summary>
        private void Publish2Zip()
        {
            if (!SetProjectPath())
            {
                return;
            }
            if (!System.IO.File.Exists(PowerCam.Global.ProjectFolder + "\\media.fs"))
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmPPT", "msgNoMedia", ""), PowerCam.Global.MsgTitle);
                return;
            }
            if (PowerCam.Global.ProjectFolder.Substring(0, 2) == "\\\\")
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmCommon", "msgNetZip", ""), PowerCam.Global.MsgTitle);
                return;
            }

            bool restored = false;
            if (!PowerCam.Global.InitProjectFolder(ref restored))
            {
                return;
            }
            if (restored)
            {
                if (MessageBox.Show("Continue publishing to Zip file?", PowerCam.Global.MsgTitle, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    return;
                }
            }
            PowerCam.frmExecCmd.Start(PowerCam.Global.AppPath + "\\fsTool.exe", "fs2zip \"" + PowerCam.Global.ProjectFolder + "\"");
        }

        /// <summary>
        /// Same setup as Upload, then checks the media length. Media with a length of 900000 or
        /// more needs a Yes to the warning before "ytupload" runs. A shorter length runs it at
        /// once.
        /// </summary>
        private void YtUpload()
        {
            if (!SetProjectPath())
            {
                return;
            }
            if (!System.IO.File.Exists(PowerCam.Global.ProjectFolder + "\\media.fs"))
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmPPT", "msgNoMedia", ""), PowerCam.Global.MsgTitle);
                return;
            }
            if (PowerCam.Global.ProjectFolder.Substring(0, 2) == "\\\\")
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmCommon", "msgNetZip", ""), PowerCam.Global.MsgTitle);
                return;
            }

            bool restored = false;
            if (!PowerCam.Global.InitProjectFolder(ref restored))
            {
                return;
            }
            if (restored)
            {
                if (MessageBox.Show("Continue uploading to YouTube?", PowerCam.Global.MsgTitle, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    return;
                }
            }

            int videoLen = 0;
            videoLen = PowerCam.FsApi.GetLength(PowerCam.Global.ProjectFolder + "\\media.fs");
            if (videoLen >= 900000)
            {
                DialogResult msgResult = MessageBox.Show(PowerCam.Lang.GetResource("frmYtUpload", "msg15MinLimit", ""), PowerCam.Global.MsgTitle, MessageBoxButtons.YesNo);
                if (msgResult == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
                else if (msgResult == System.Windows.Forms.DialogResult.Yes)
                {
                    PowerCam.frmExecCmd.Start(PowerCam.Global.AppPath + "\\fsTool.exe", "ytupload \"" + PowerCam.Global.ProjectFolder + "\"");
                }
            }
            else
            {
                PowerCam.frmExecCmd.Start(PowerCam.Global.AppPath + "\\fsTool.exe", "ytupload \"" + PowerCam.Global.ProjectFolder + "\"");
            }
        }

        /// <summary>
        /// Screen information is refreshed first, so the dialog and later ribbon visibility checks
        /// see the current monitor state.
        /// </summary>
        private void ChangeRes()
        {
            PowerCam.Global.GetScrnInfo(IntPtr.Zero);
            PowerCam.frmChangeRes frmObj = new PowerCam.frmChangeRes();
            frmObj.ShowDialog();
        }

        /// <summary>
        /// Same set-up-and-confirm steps as Configure, then the device settings dialog.
        /// </summary>
        private void ConfigDevice()
        {
            if (!SetProjectPath())
            {
                return;
            }

            bool restored = false;
            if (!PowerCam.Global.InitProjectFolder(ref restored))
            {
                return;
            }
            if (restored)
            {
                if (MessageBox.Show("Continue opening configure?", PowerCam.Global.MsgTitle, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    return;
                }
            }

            PowerCam.frmDevice cfg = new PowerCam.frmDevice();
            cfg.ShowDialog();
        }

        /// <summary>
        /// Same set-up-and-confirm steps as Configure, then the template settings dialog.
        /// </summary>
        private void ConfigTemplate()
        {
            if (!SetProjectPath())
            {
                return;
            }

            bool restored = false;
            if (!PowerCam.Global.InitProjectFolder(ref restored))
            {
                return;
            }
            if (restored)
            {
                if (MessageBox.Show("Continue opening template settings?", PowerCam.Global.MsgTitle, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    return;
                }
            }

            PowerCam.frmConfigTemplate cfg = new PowerCam.frmConfigTemplate();
            cfg.ShowDialog();
        }

        /// <summary>
        /// Needs media.fs, then passes "music" and the quoted folder to fsTool.exe.
        /// </summary>
        private void ConfigMusic()
        {
            if (!SetProjectPath())
            {
                return;
            }
            if (!System.IO.File.Exists(PowerCam.Global.ProjectFolder + "\\media.fs"))
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmPPT", "msgNoMedia", ""), PowerCam.Global.MsgTitle);
                return;
            }

            bool restored = false;
            if (!PowerCam.Global.InitProjectFolder(ref restored))
            {
                return;
            }
            if (restored)
            {
                if (MessageBox.Show("Continue opening background music settings?", PowerCam.Global.MsgTitle, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    return;
                }
            }

            PowerCam.frmExecCmd.Start(PowerCam.Global.AppPath + "\\fsTool.exe", "music \"" + PowerCam.Global.ProjectFolder + "\"");
        }

        /// <summary>
        /// When RegisterTest is false, the external register tool runs; otherwise the registration
        /// dialog opens. Either way ExpireDate is read again. Only 9999 clears Global.IsExpired;
        /// other results leave it as it was.
        /// </summary>
        private void RegisterPowerCam()
        {
            if (!PowerCam.Register.RegisterTest())
            {
                PowerCam.frmExecCmd.Start(PowerCam.Global.AppPath + "\\register.exe", "register");
            }
            else
            {
                PowerCam.frmRegister frmReg = new PowerCam.frmRegister();
                frmReg.ShowDialog();
            }
            this.ExpireDate = PowerCam.Register.CheckExpireDate();
            if (this.ExpireDate == 9999)
            {
                PowerCam.Global.IsExpired = false;
            }
        }

        /// <summary>
        /// Opens help\index.html from the application folder through the shell's default handler.
        /// </summary>
        private void Help()
        {
            System.Diagnostics.Process.Start(PowerCam.Global.AppPath + "\\help\\index.html");
        }

        private void About()
        {
            PowerCam.frmAbout frmObj = new PowerCam.frmAbout();
            frmObj.ShowDialog();
        }

        /// <summary>
        /// One-shot start of recording, about a second after the first slide event.
        /// InitSlideFinished is set first, so later slide events stop arming the timer even if the
        /// start fails. Each failure path exits a manual show, hides the masks and restores Saved.
        /// </summary>
        private void tmrPrepareAndRecord_Tick(object sender, EventArgs e)
        {
            tmrPrepareAndRecord.Enabled = false;
            InitSlideFinished = true;

            if (this.IsManualRecord && (frmTopmostObj != null))
            {
                frmTopmostObj.Close();
                frmTopmostObj = null;
            }

            if (PptApp.ActivePresentation.Final)
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmPPT", "msgMarkAsFinal", "Please check whether this presentation is marked as final. If it is, remove Mark as Final from it!"), PowerCam.Global.MsgTitle);
                PptApp.ActivePresentation.Saved = PresSaved;
                return;
            }

            // && binds tighter than ||, so this reads as (the other app has a project and is
            // touching) or (a PowerPoint recording token is set and fresh). Either refuses a
            // second recording.
            if ((PowerCam.FsRegistry.GetSetting("tokens\\PowerCam", "project", "") != "") && PowerCam.Global.IsAppTouching("PowerCam") || (PowerCam.FsRegistry.GetSetting("tokens\\PowerPoint", "recording", "0") == "1" && PowerCam.Global.IsAppTouching("PowerPoint")))
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmCommon", "reEntryDll", ""), PowerCam.Global.MsgTitle);
                if (IsManualRecord)
                {
                    DoSlideShowExit();
                }
                if (PowerCam.Global.frmMaskObj[0].Visible)
                {
                    PowerCam.Global.frmMaskObj[0].Hide();
                }
                if (PowerCam.Global.frmMaskObj[1].Visible)
                {
                    PowerCam.Global.frmMaskObj[1].Hide();
                }
                PptApp.ActivePresentation.Saved = PresSaved;
                return;
            }

            if (!BeforeRecord())
            {
                if (IsManualRecord)
                {
                    DoSlideShowExit();
                }
                if (PowerCam.Global.frmMaskObj[0].Visible)
                {
                    PowerCam.Global.frmMaskObj[0].Hide();
                }
                if (PowerCam.Global.frmMaskObj[1].Visible)
                {
                    PowerCam.Global.frmMaskObj[1].Hide();
                }
                PptApp.ActivePresentation.Saved = PresSaved;
                return;
            }

            if (!StartPowerPointRecord())
            {
                // Here the show is exited only if it is still running, since StartPowerPointRecord
                // may fail after the show has already closed.
                if (IsManualRecord && IsSlideShowRunning())
                {
                    DoSlideShowExit();
                }
                if (PowerCam.Global.frmMaskObj[0].Visible)
                {
                    PowerCam.Global.frmMaskObj[0].Hide();
                }
                if (PowerCam.Global.frmMaskObj[1].Visible)
                {
                    PowerCam.Global.frmMaskObj[1].Hide();
                }
                PptApp.ActivePresentation.Saved = PresSaved;
                return;
            }

            // Any earlier status form is closed before a new one is shown, so at most one stays
            // open.
            if (PowerCam.FsRegistry.GetSetting("configure", "chkShowRecStatus", "0") == "1")
            {
                if (frmRecStatusObj != null)
                {
                    frmRecStatusObj.Close();
                }
                frmRecStatusObj = new SymeRex.frmRecStatus();
                frmRecStatusObj.Show();
            }

            // Focus goes back to the show window, since the forms shown above can take it.
            PresWn.Activate();
        }

        /// <summary>
        /// Exits the show through SlideShowSettings.Run().View on the active presentation. Any
        /// error is shown in a message box instead of being thrown.
        /// </summary>
        private void DoSlideShowExit()
        {
            try
            {
                PptApp.ActivePresentation.SlideShowSettings.Run().View.Exit();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "DoSlideShowExit");
            }
        }

        /// <summary>
        /// Checks and prepares in order: project path, drive type, media size, editor activity,
        /// encoder and project folder. The first failure returns false. PresCtrl is set only after
        /// every step passes, so a failed attempt keeps the previous presentation.
        /// </summary>
        private bool BeforeRecord()
        {
            if (!SetProjectPath())
            {
                return false;
            }
            if (!PowerCam.Global.CheckDriveType(PowerCam.Global.ProjectFolder))
            {
                return false;
            }
            if (!PowerCam.Global.CheckMediaSize(PowerCam.Global.ProjectFolder + "\\media.fs", 0))
            {
                return false;
            }
            if (IsEditorTouching())
            {
                return false;
            }

            // The encoder gets the show window's top-left corner, so PresWn must already be set by
            // SlideShowBegin.
            if (!PowerCam.Global.InitEncoder(PresWn.Left, PresWn.Top))
            {
                return false;
            }

            bool restored = false;
            if (!PowerCam.Global.InitProjectFolder(ref restored))
            {
                if (PowerCam.Global.frmMaskObj[0].Visible)
                {
                    PowerCam.Global.frmMaskObj[0].Hide();
                }
                if (PowerCam.Global.frmMaskObj[1].Visible)
                {
                    PowerCam.Global.frmMaskObj[1].Hide();
                }
                return false;
            }
            if (restored)
            {
                if (MessageBox.Show("Continue Recording?", PowerCam.Global.MsgTitle, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    return false;
                }
            }

            PresCtrl = PptApp.ActivePresentation;
            return true;
        }

        /// <summary>
        /// Starts the hook first and treats 0 as refusal. It then turns off transitions and sets
        /// the pointer, saves settings to project.fsp, and reads the current slide. It raises
        /// IsRecording and starts the encoder, then turns on the volume meter and low-volume timer,
        /// and adds the first index entry at the encoder's start position.
        /// </summary>
        private bool StartPowerPointRecord()
        {
            PowerCam.frmStatus frmStatusObj;
            frmStatusObj = new PowerCam.frmStatus(PowerCam.Lang.GetResource("frmCommon", "msgPrepareRecord", ""));
            frmStatusObj.Show();
            frmStatusObj.Refresh();
            try
            {
                if (PowerCam.Global.StartHook((IntPtr)PptApp.HWND) == 0)
                {
                    frmStatusObj.Close(); frmStatusObj = null;
                    MessageBox.Show(PowerCam.Lang.GetResource("frmCommon", "reEntryDll", ""), PowerCam.Global.MsgTitle);
                    if (PowerCam.Global.frmMaskObj[0].Visible)
                    {
                        PowerCam.Global.frmMaskObj[0].Hide();
                    }
                    if (PowerCam.Global.frmMaskObj[1].Visible)
                    {
                        PowerCam.Global.frmMaskObj[1].Hide();
                    }
                    return false;
                }


                if (PowerCam.FsRegistry.GetSetting("configure", "chkSkipPres", "0") == "1")
                {
                    DoSkipIndex = true;
                }
                else
                {
                    DoSkipIndex = false;
                }

                //close PowerPoint Transition, keeping each slide's for the end of the show
                PresEffects = new PowerPoint.PpEntryEffect[PresCtrl.Slides.Count + 1];
                // Every slide's effect is stored, but only slides with an effect get written, and
                // each restored slide gets its own value back in SlideShowEnd.
                for (int i = 1; i <= PresCtrl.Slides.Count; i++)
                {
                    PresEffects[i] = PresCtrl.Slides[i].SlideShowTransition.EntryEffect;
                    if (PresCtrl.Slides[i].SlideShowTransition.EntryEffect != PowerPoint.PpEntryEffect.ppEffectNone)
                    {
                        PresCtrl.Slides[i].SlideShowTransition.EntryEffect = PowerPoint.PpEntryEffect.ppEffectNone;
                    }
                }

                // The pointer is reset to the arrow first, so a pen left from an earlier show does
                // not carry over unless chkStartPen asks for a red pen.
                CurrView = PresCtrl.SlideShowSettings.Run().View;
                CurrView.PointerType = PowerPoint.PpSlideShowPointerType.ppSlideShowPointerArrow;
                // Check pen configuration for default PowerPoint Slideshow 
                if (PowerCam.FsRegistry.GetSetting("configure", "chkStartPen", "0") == "1")
                {
                    CurrView.PointerType = PowerPoint.PpSlideShowPointerType.ppSlideShowPointerPen;
                    CurrView.PointerColor.RGB = RgbToInt(255, 0, 0);
                }
                PowerCam.FsRegistry.USaveProjSetting(PowerCam.Global.ProjectFolder + "\\project.fsp");

                CurrSldIndex = CurrView.CurrentShowPosition;
                CurrSldTitle = GetSldTitle(CurrView.Slide, "Slide " + CurrSldIndex);
                int curPos;
                curPos = 0;
                // IsRecording is raised before StartEncoder and lowered again, with the hook
                // stopped, if the encoder fails to start.
                PowerCam.Global.IsRecording = true;
                if (!PowerCam.Global.StartEncoder(ref curPos, frmStatusObj))
                {
                    PowerCam.Global.IsRecording = false;
                    PowerCam.Global.StopHook((IntPtr)PptApp.HWND);
                    if (PowerCam.Global.frmMaskObj[0].Visible)
                    {
                        PowerCam.Global.frmMaskObj[0].Hide();
                    }
                    if (PowerCam.Global.frmMaskObj[1].Visible)
                    {
                        PowerCam.Global.frmMaskObj[1].Hide();
                    }
                    return false;
                }
                PowerCam.FsApi.SetVolumeMeter((IntPtr)PptApp.HWND);
                if (PowerCam.FsRegistry.GetSetting("configure", "chkLowVolDetect", "1") == "1")
                {
                    this.tmrLowVolTest.Enabled = true;
                }

                // Setting the last change 3000 ms in the past makes the first slide change after
                // the start exceed the 2000 ms window, so it always adds an entry.
                tSkipIndex = System.Environment.TickCount - 3000;
                PowerCam.Global.Fsp.IndexList.Add(new PowerCam.FspIndex(CurrSldTitle, curPos, DateTime.Now.ToString(), "", ""));

                return true;
            }
            catch (Exception ex)
            {
                // Any exception stops the hook and closes the status form. Transitions already
                // switched off stay recorded in PresEffects.
                PowerCam.Global.StopHook((IntPtr)PptApp.HWND);
                if (frmStatusObj != null) { frmStatusObj.Close(); frmStatusObj = null; }
                MessageBox.Show(ex.Message, "StartPowerPointRecord()");
                return false;
            }
        }

        /// <summary>
        /// Called through Global.F12Stop. Stops the low-volume timer and exits the recording's
        /// view, and SlideShowEnd then finishes the recording. CurrView must have been set by
        /// StartPowerPointRecord.
        /// </summary>
        private void F12Stop()
        {
            this.tmrLowVolTest.Enabled = false;
            CurrView.Exit();
        }

        /// <summary>
        /// Appends one index entry per slide at position -1. The name is the title placeholder text
        /// when there is any, else "Slide " plus the slide number. Unlike GetSldTitle, control
        /// characters are kept.
        /// </summary>
        private void GetPptTitle()
        {
            string titleTxt;
            titleTxt = "";

            PowerPoint.Slide slide;
            for (int i = 1; i <= PptApp.ActivePresentation.Slides.Count; i++)
            {
                slide = PptApp.ActivePresentation.Slides[i];
                titleTxt = "Slide " + i;
                if ((Office.MsoTriState.msoTrue == slide.Shapes.HasTitle) && (Office.MsoTriState.msoTrue == slide.Shapes.Title.HasTextFrame) && (Office.MsoTriState.msoTrue == slide.Shapes.Title.TextFrame.HasText))
                {
                    titleTxt = slide.Shapes.Title.TextFrame.TextRange.Text;
                }
                PowerCam.Global.Fsp.IndexList.Add(new PowerCam.FspIndex(titleTxt, -1, DateTime.Now.ToString(), "", ""));
            }
        }

        /// <summary>
        /// Creates the slides subfolder and exports the presentation into it as PNG with a status
        /// form shown. Any exception closes the form, shows the message and returns false.
        /// </summary>
        private bool SlideToPNG()
        {
            PowerCam.frmStatus frmStatusObj = null;

            try
            {
                PowerCam.Global.FsCreateFolder(PowerCam.Global.ProjectFolder + "\\slides", true);
                frmStatusObj = new PowerCam.frmStatus("Capturing slides ...");
                frmStatusObj.Show();
                frmStatusObj.Refresh();
                PptApp.ActivePresentation.SaveAs(PowerCam.Global.ProjectFolder + "\\slides", Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType.ppSaveAsPNG, Office.MsoTriState.msoFalse);
                frmStatusObj.Close(); frmStatusObj = null;
                return true;
            }
            catch (Exception ex)
            {
                if (frmStatusObj != null) { frmStatusObj.Close(); frmStatusObj = null; }
                MessageBox.Show("Capture slide error! (" + ex.Message + ")", PowerCam.Global.MsgTitle);
                return false;
            }
        }

        /// <summary>
        /// A presentation counts as saved only if FullName names an existing file. The project
        /// folder is that path with its extension changed, for example C:\talks\intro.pptx becomes
        /// C:\talks\intro.fsp. RestoreIfBakExists runs on every call.
        /// </summary>
        private bool SetProjectPath()
        {
            string pptPath;
            pptPath = PptApp.ActivePresentation.FullName;
            if (!System.IO.File.Exists(pptPath))
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmCommon", "savePpt", ""), PowerCam.Global.MsgTitle);
                return false;
            }
            PowerCam.Global.ProjectFolder = Path.ChangeExtension(pptPath, "fsp");
            // The media file inside the folder is the single project file that Global reads.
            PowerCam.Global.SingleProjectFolder = PowerCam.Global.ProjectFolder;
            PowerCam.Global.SingleProjectFile = PowerCam.Global.ProjectFolder + "\\media.fs";
            PowerCam.Global.RestoreIfBakExists(PowerCam.Global.SingleProjectFile, PowerCam.Global.ProjectFolder);
            return true;
        }

        /// <summary>
        /// Reads configure\touchTime as a date and reports the editor busy when it is less than 10
        /// seconds old. An empty value becomes exactly 10 seconds ago with fractions dropped, so it
        /// never blocks. An unreadable or future time never blocks either. For example, a time 4
        /// seconds old shows msgEditing and returns true.
        /// </summary>
        private bool IsEditorTouching()
        {
            int diff;
            DateTime dtx;

            string lastTime;
            lastTime = PowerCam.FsRegistry.GetSetting("configure", "touchTime", "");
            if (lastTime == "")
            {
                lastTime = DateTime.Now.AddSeconds(-10).ToString("yyyy/M/d HH:mm:ss");
            }
            if (!DateTime.TryParse(lastTime, out dtx))
            {
                return false;
            }
            diff = (int)(DateTime.Now.Subtract(dtx).TotalSeconds);

            if (diff < 0)
            {
                return false;
            }

            if (diff < 10)
            {
                MessageBox.Show(PowerCam.Lang.GetResource("frmCommon", "msgEditing", ""), PowerCam.Global.MsgTitle);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Looks up the receiver first by window class and then by window title, both
        /// "PowerCamWin". IntPtr.Zero means neither exists.
        /// </summary>
        private IntPtr FindPowerCamWindow()
        {
            IntPtr hPowerCamWin;
            hPowerCamWin = PowerCam.WinApi.FindWindow("PowerCamWin", null);
            if (hPowerCamWin == IntPtr.Zero)
            {
                hPowerCamWin = PowerCam.WinApi.FindWindow(null, "PowerCamWin");
            }
            return hPowerCamWin;
        }

        /// <summary>
        /// Sends the text with WM_COPYDATA and dwData set to 3. cbData is the UTF-16 byte count
        /// without a terminator, for example 10 for "Intro". SendMessage returns only after the
        /// receiver has handled the message, so the buffer can be freed right after.
        /// </summary>
        private void SendEventToPowerCam(IntPtr hWndRecv, string slideTitle)
        {
            PowerCam.COPYDATASTRUCT copyData;
            copyData = new PowerCam.COPYDATASTRUCT();
            copyData.dwData = new IntPtr(3);
            copyData.cbData = System.Text.Encoding.Unicode.GetBytes(slideTitle).Length;
            copyData.lpData = Marshal.StringToHGlobalUni(slideTitle);
            PowerCam.WinApi.SendMessage(hWndRecv, PowerCam.WinApi.WM_COPYDATA, IntPtr.Zero, ref copyData);
            Marshal.FreeHGlobal(copyData.lpData);
        }

        /// <summary>
        /// Appends one UTF-8 line to a fixed file path. Any failure, such as a missing folder, is
        /// ignored, so logging never stops a handler.
        /// </summary>
        public void LogAppend(string buf)
        {
            try
            {
                TextWriter writer;
                writer = new StreamWriter("c:\\temp\\powercam.txt", true, Encoding.UTF8);
                writer.WriteLine(buf);
                writer.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads a built-in document property by name from the active presentation. A property that
        /// is missing or unset, or any other error, returns "".
        /// </summary>
        private string GetSldAbstract(string item)
        {
            try
            {
                return PptApp.ActivePresentation.BuiltInDocumentProperties[item].value;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the title placeholder's text without control characters when it is present and
        /// differs from the fallback. Otherwise it scans every shape, and the last text shape whose
        /// top lies within the top fifth of the master height with a font larger than 20 wins. For
        /// example, a BoundTop of 80 on a 540-point master gives 0.148. An exception keeps whatever
        /// was found so far.
        /// </summary>
        private string GetSldTitle(PowerPoint.Slide slide, string title)
        {
            string theTitle;
            theTitle = title;
            try
            {
                if ((Office.MsoTriState.msoTrue == slide.Shapes.HasTitle) && (Office.MsoTriState.msoTrue == slide.Shapes.Title.HasTextFrame) && (Office.MsoTriState.msoTrue == slide.Shapes.Title.TextFrame.HasText))
                {
                    theTitle = slide.Shapes.Title.TextFrame.TextRange.Text;
                    theTitle = RemoveCtrlChar(theTitle);
                }
                if (theTitle != title)
                {
                    return theTitle;
                }

                for (int i = 1; i <= slide.Shapes.Count; i++)
                {
                    if ((Office.MsoTriState.msoTrue == slide.Shapes[i].HasTextFrame) && (Office.MsoTriState.msoTrue == slide.Shapes[i].TextFrame.HasText))
                    {
                        if ((slide.Shapes[i].TextFrame.TextRange.BoundTop / slide.Master.Height < 0.2) && (slide.Shapes[i].TextFrame.TextRange.Font.Size > 20))
                        {
                            theTitle = slide.Shapes[i].TextFrame.TextRange.Text;
                            theTitle = RemoveCtrlChar(theTitle);
                        }
                    }
                }
            }
            catch
            {
            }

            return theTitle;
        }

        /// <summary>
        /// Returns null for null. It drops every character for which Char.IsControl is true, so
        /// line breaks vanish without a space: "Intro\rPart" becomes "IntroPart".
        /// </summary>
        private string RemoveCtrlChar(string inString)
        {
            if (inString == null) return null;

            string newString = "";
            foreach (char ch in inString)
            {
                if (!Char.IsControl(ch))
                {
                    newString += ch;
                }
            }
            return newString;
        }

        /// <summary>
        /// Packs red into the low byte, green into the middle and blue into the high byte, the
        /// order PowerPoint's RGB uses. For example, (255, 255, 0) gives 255 + 65280 = 65535. The
        /// largest result is 16777215, so no overflow occurs.
        /// </summary>
        private int RgbToInt(byte R, byte G, byte B)
        {
            return R + G * 256 + B * 65536;
        }
    }
}
