/*
 * xUnit tests that drive the add-in through a Host: they start a show with the rec button or
 * directly, move through slides or press keys, stop it, then read project.fsp and the media file
 * to check index titles, positions, duration, capture size and the dialogs shown. Each test puts
 * its body in Ui.Run with a Host in a using block, and answers dialogs through Dialogs so modal
 * prompts close and the test goes on. State shared by the whole process is restored in finally
 * blocks, because every test runs in the same process: registry values, environment variables, and
 * the screen size and encoder state set through libwin32stub.so.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using PowerCam;
using PowerPointStub;
using Xunit;

namespace PowerCamPPT.Tests
{
    // Recording a slide show and what happens during it.
    public class RecordingTests
    {
        private static ProjectFsp Load(Host h)
        {
            ProjectFsp fsp = new ProjectFsp();
            // A project file that is missing or cannot be read fails the test here rather than at
            // a later index access.
            Assert.True(fsp.Load(h.Project));
            return fsp;
        }

        private static string[] Titles(Host h)
        {
            return Load(h).IndexList.Select(i => i.Title).ToArray();
        }

        [Fact]
        public void RecordWritesIndexDurationAndAbstract()
        {
            Ui.Run(() =>
            {
                using (Host h = new Host())
                {
                    // The effect of slide 1 is read through dynamic before recording, so it can be
                    // compared during and after.
                    int effect = (int)((dynamic)h.App.Pres.SlideList[1]).EntryEffect;
                    h.StartRecording(1);
                    // Transitions are off while the show is recorded.
                    Assert.NotEqual(0, effect);
                    Assert.Equal(0, (int)((dynamic)h.App.Pres.SlideList[1]).EntryEffect);
                    // Each pump lets time pass, so each index entry gets a later position than the
                    // one before.
                    Ui.Pump(300);
                    h.App.Show.Next();
                    Ui.Pump(300);
                    h.App.Show.Next();
                    Ui.Pump(300);
                    h.StopRecording();

                    ProjectFsp fsp = Load(h);
                    // Two Next calls from slide 1 give three entries, one for each slide shown.
                    Assert.Equal(new[] { "Welcome to the Sample Deck", "Agenda Without a Title", "Slide 3" }, fsp.IndexList.Select(i => i.Title));
                    Assert.Equal(0, fsp.IndexList[0].Pos);
                    Assert.True(fsp.IndexList[2].Pos > fsp.IndexList[1].Pos && fsp.IndexList[1].Pos > 0);
                    // The duration stored in the project equals the length read from the media
                    // file.
                    Assert.Equal(FsApi.GetLength(h.Media), fsp.Duration);
                    Assert.True(fsp.Duration >= fsp.IndexList[2].Pos);
                    // The same capture size as the 4:3 slide on the 1280x800 screen in
                    // CaptureAreaFollowsSlideAndScreenWithMasksBeside.
                    Assert.Equal("1064x800", fsp.MaxScreenSize);
                    Assert.Equal("Sample Deck", fsp.Title);
                    Assert.Equal("Sample Author", fsp.Author);
                    // The transitions are back, and the presentation counts as unchanged.
                    Assert.Equal(effect, (int)((dynamic)h.App.Pres.SlideList[1]).EntryEffect);
                    Assert.Equal(-1, (int)((dynamic)h.App.Pres).Saved);

                    // The next command reads the project back from the media file: nothing is lost.
                    h.Click("mnuEdit");
                    // Both the count and the duration are read from a fresh Load after mnuEdit,
                    // not from the earlier fsp object.
                    Assert.Equal(3, Load(h).IndexList.Count);
                    Assert.Equal(fsp.Duration, Load(h).Duration);
                }
            });
        }

        [Fact]
        public void RecordIsRefused()
        {
            Ui.Run(() =>
            {
                using (Host h = new Host())
                {
                    using (Dialogs d = Dialogs.Accept())
                    {
                        // Each refusal shows a message box, which Accept answers and records.
                        h.App.Pres.Final = true;
                        h.Select(1);
                        h.Click("rec");
                        Assert.True(d.Saw("marked as final"));
                        h.App.Pres.Final = false;

                        // Once with no slide selected and once with two: both are refused, so the
                        // message is counted twice.
                        h.Select();
                        h.Click("rec");
                        h.Select(1, 2);
                        h.Click("rec");
                        Assert.Equal(2, d.Seen.Count(s => s.Contains("select one slide")));

                        // Another instance's recording, touched just now.
                        FsRegistry.SaveSetting("tokens\\PowerPoint", "recording", "1");
                        // The touch time is the current tick count, so the other instance's
                        // recording looks current.
                        FsRegistry.SaveSetting("tokens\\PowerPoint", "touchtime", Environment.TickCount.ToString());
                        h.Select(1);
                        h.Click("rec");
                        Assert.True(d.Saw("PowerPoint is recording"));
                        // Cleared so that later attempts in this test are not refused for the same
                        // reason.
                        FsRegistry.SaveSetting("tokens\\PowerPoint", "recording", "0");
                    }
                    // The volume check is cancelled.
                    using (Dialogs d = new Dialogs(f => DialogResult.Cancel))
                    {
                        // Slide 1 is still selected from the step above; this time the first
                        // dialog is the volume setting form, answered Cancel.
                        h.Click("rec");
                        // Pumping gives the timer time to find and cancel the dialog before the
                        // assertion.
                        Ui.Pump(1500);
                        Assert.Contains(d.Seen, s => s.StartsWith("frmVolSetting"));
                    }
                    // Cancelling the volume check means no show is started.
                    Assert.Null(h.App.Show);
                    // An encoder that does not answer (-1) is waited for, then reported busy, and the show ends.
                    Host.StubSetEncoderState(-1);
                    try
                    {
                        using (Dialogs d = Dialogs.Accept())
                        {
                            h.Click("rec");
                            Assert.True(Ui.Wait(() => d.Saw("recorder is busy")));
                            Assert.True(Ui.Wait(() => h.App.Show == null));
                        }
                        Assert.False(Global.IsRecording);
                    }
                    finally
                    {
                        // Restored in finally so that later tests get an encoder in state 0 even
                        // if an assertion fails.
                        Host.StubSetEncoderState(0);
                    }
                    // The folder is removed so the last assertion can show that the unsaved case
                    // does not create it again.
                    System.IO.Directory.Delete(h.Folder, true);
                    // An unsaved presentation: the show starts, then recording is refused and it ends.
                    System.IO.File.Delete(h.Deck);
                    using (Dialogs d = Dialogs.Accept())
                    {
                        h.Click("rec");
                        Assert.True(Ui.Wait(() => d.Saw("save the presentation")));
                        Assert.True(Ui.Wait(() => h.App.Show == null));
                    }
                    Assert.False(Global.IsRecording);
                    Assert.False(System.IO.Directory.Exists(h.Folder));
                }
            });
        }

        [Fact]
        public void ExpiredEvaluationAsksBeforeRecording()
        {
            const string evaluation = "Software\\SymeRex\\EverCam\\evaluation";
            // CreateSubKey opens the key if it exists; GetValue returns null for a value that is
            // absent, and the finally block then writes today's date instead.
            object first = Registry.CurrentUser.CreateSubKey(evaluation).GetValue("firstUse");
            object last = Registry.CurrentUser.CreateSubKey(evaluation).GetValue("lastUse");
            try
            {
                // A first use 40 days before today, with the last use today.
                FsRegistry.SaveSetting("evaluation", "firstUse", DateTime.Today.AddDays(-40).ToString("yyyy-MM-dd"));
                FsRegistry.SaveSetting("evaluation", "lastUse", DateTime.Today.ToString("yyyy-MM-dd"));
                Ui.Run(() =>
                {
                    // With chkSetVolBefRec at 0 the first form expected is frmTrialMsg; Cancel on
                    // it means no show is started.
                    using (Host h = new Host("chkSetVolBefRec", "0"))
                    using (Dialogs d = new Dialogs(f => DialogResult.Cancel))
                    {
                        h.Select(1);
                        h.Click("rec");
                        Assert.Contains(d.Seen, s => s.StartsWith("frmTrialMsg"));
                        Assert.Null(h.App.Show);
                    }
                });
            }
            finally
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(evaluation))
                {
                    key.SetValue("firstUse", first ?? DateTime.Today.ToString("yyyy-MM-dd"));
                    key.SetValue("lastUse", last ?? DateTime.Today.ToString("yyyy-MM-dd"));
                }
                // Called after the original values are written back, so the expiry is checked
                // again against them.
                Register.CheckExpireDate();
            }
        }

        [Fact]
        public void AutoRecordRecordsAnyShow()
        {
            Ui.Run(() =>
            {
                using (Host h = new Host("chkAutoRecord", "1", "chkSetVolBefRec", "0"))
                {
                    // The show is started directly, not with the rec button, and recording still
                    // begins.
                    h.App.StartShow();
                    Assert.True(Ui.Wait(() => Global.IsRecording));
                    h.App.Show.Next();
                    Ui.Pump(200);
                    h.StopRecording();
                    // One Next gives two entries.
                    Assert.Equal(new[] { "Welcome to the Sample Deck", "Agenda Without a Title" }, Titles(h));
                    Assert.True(FsApi.GetLength(h.Media) > 0);
                }
            });
        }

        [Fact]
        public void SkippedSlidesMergeIntoOneIndexEntry()
        {
            Ui.Run(() =>
            {
                using (Host h = new Host("chkSkipPres", "1"))
                {
                    h.StartRecording(1);
                    h.App.Show.Next();
                    // Two Next calls with no pumping between them, so the second slide change
                    // comes right after the first.
                    h.App.Show.Next();
                    h.StopRecording();
                    // The second change came within 2000 ticks of the first: it took over that entry.
                    Assert.Equal(new[] { "Welcome to the Sample Deck", "Slide 3" }, Titles(h));
                }
            });
        }

        [Fact]
        public void ShowNotRecordedReportsSlideTitlesToPowerCam()
        {
            List<string> texts = new List<string>();
            // Every text sent to the PowerCamWin window is added to texts; the finally block
            // unregisters that window so later tests do not send to it.
            PptApplication.RegisterPowerCamWin(texts.Add);
            try
            {
                Ui.Run(() =>
                {
                    using (Host h = new Host())
                    {
                        h.App.StartShow();
                        h.App.Show.Next();
                        h.App.Show.Next();
                        h.App.Show.Next();
                        // No recording took place, so no media file was written.
                        Assert.False(System.IO.File.Exists(h.Media));
                    }
                });
                // Slide 2 has no title placeholder: its large text near the top stands for it.
                Assert.Equal(new[] { "Welcome to the Sample Deck", "Agenda Without a Title", "Slide 3", "** after deck.pptx" }, texts);
            }
            finally
            {
                StubUnregisterWindow(WinApi.FindWindow("PowerCamWin", null));
            }
        }

        [Fact]
        public void F8SwitchesToThePenThenCyclesItsColour()
        {
            Ui.Run(() =>
            {
                using (Host h = new Host())
                {
                    h.App.StartShow();
                    SlideShow show = h.App.Show;
                    List<int> colours = new List<int>();
                    // Six presses; after each, the pointer type is 2 and the colour is stored.
                    for (int i = 0; i < 6; i++)
                    {
                        show.Key(Keys.F8);
                        Ui.Pump(300);
                        Assert.Equal(2, (int)((dynamic)show).PointerType);
                        colours.Add(show.RGB);
                    }
                    // Red stays on the first press; then green, blue, yellow, red, green.
                    Assert.Equal(new[] { 255, 65280, 16711680, 65535, 255, 65280 }, colours);
                }
            });
        }

        [Fact]
        public void F12StopsTheRecording()
        {
            Ui.Run(() =>
            {
                using (Host h = new Host())
                {
                    h.StartRecording(2);
                    Ui.Pump(300);
                    // F12 ends both the recording and the show, with only slide 2 in the index.
                    h.App.Show.Key(Keys.F12);
                    Assert.True(Ui.Wait(() => !Global.IsRecording));
                    Assert.Null(h.App.Show);
                    Assert.Equal(new[] { "Agenda Without a Title" }, Titles(h));
                    Assert.True(Load(h).Duration > 0);
                }
            });
        }

        [Fact]
        public void PenCanvasAndWhiteboardReachTheEncoder()
        {
            Ui.Run(() =>
            {
                using (Host h = new Host("chkStartPen", "1"))
                {
                    h.StartRecording(1);
                    SlideShow show = h.App.Show;
                    // A mouse press turns drawing on (1) and the release turns it off (0).
                    show.Mouse(true);
                    Assert.Equal(1, Host.StubDrawing());
                    show.Mouse(false);
                    Assert.Equal(0, Host.StubDrawing());
                    // The click did not advance the show: it stays on slide 1.
                    Assert.Equal(1, show.CurrentShowPosition);

                    show.Key(Keys.F9);
                    Assert.Equal(1, FsApi.CanvasEnabled());
                    // The whiteboard replaces the canvas, and toggles off again.
                    show.Key(Keys.F11);
                    Assert.Equal(0, FsApi.CanvasEnabled());
                    Assert.Equal(1, FsApi.WhiteboardEnabled());
                    show.Key(Keys.F11);
                    Assert.Equal(0, FsApi.WhiteboardEnabled());
                    // The canvas is turned on again before stopping, so the last assertion shows
                    // that stopping the recording turns it off.
                    show.Key(Keys.F9);
                    h.StopRecording();
                    Assert.Equal(0, FsApi.CanvasEnabled());
                }
            });
        }

        [Fact]
        public void SilentMicrophoneWarnsLoudOneDoesNot()
        {
            try
            {
                foreach (string level in new[] { "0", "60" })
                {
                    // Level "0" must bring up the volume warning within 8 seconds; level "60" must
                    // not.
                    Environment.SetEnvironmentVariable("WIN32STUB_MIC_LEVEL", level);
                    Ui.Run(() =>
                    {
                        using (Host h = new Host("chkSetVolBefRec", "0"))
                        {
                            h.StartRecording(1);
                            bool warned = Ui.Wait(() => Global.frmVolMsgObj != null && Global.frmVolMsgObj.Visible, 8000);
                            Assert.Equal(level == "0", warned);
                            h.StopRecording();
                            // Stopping the recording leaves no warning form behind in either case.
                            Assert.Null(Global.frmVolMsgObj);
                        }
                    });
                }
            }
            finally
            {
                // Cleared in finally so later tests see no microphone level set.
                Environment.SetEnvironmentVariable("WIN32STUB_MIC_LEVEL", null);
            }
        }

        [Fact]
        public void RecStatusWindowCountsTheTime()
        {
            Ui.Run(() =>
            {
                using (Host h = new Host("chkShowRecStatus", "1"))
                {
                    h.StartRecording(1);
                    Ui.Wait(() => Application.OpenForms.OfType<SymeRex.frmRecStatus>().Any());
                    // Single fails if more than one status window is open.
                    Form status = Application.OpenForms.OfType<SymeRex.frmRecStatus>().Single();
                    // After 1300 ms of pumping, the time shown allows 1 to 3 seconds, since
                    // starting the recording also takes time; for example "REC 0:00:01".
                    Ui.Pump(1300);
                    Assert.Matches(@"^REC 0:00:0[1-3]$", status.Controls[0].Text);
                    h.StopRecording();
                    // The status window closes when the recording stops.
                    Assert.Empty(Application.OpenForms.OfType<SymeRex.frmRecStatus>());
                }
            });
        }

        [Fact]
        public void CaptureAreaFollowsSlideAndScreenWithMasksBeside()
        {
            Ui.Run(() =>
            {
                using (Host h = new Host())
                {
                    h.StartRecording(1);
                    // A 4:3 slide on 1280x800: 1064x800 centred, masks left and right.
                    Assert.Equal(new[] { 1064, 800, 108, 0, 1171, 799 }, new[] { Global.CapWidth, Global.CapHeight, Global.CapLeft, Global.CapTop, Global.CapRight, Global.CapBottom });
                    Assert.True(Global.frmMaskObj[0].Visible && Global.frmMaskObj[1].Visible);
                    Assert.Equal(new Rectangle(0, 0, 108, 800), Global.frmMaskObj[0].Bounds);
                    // The right mask starts at 1171 + 1 = 1172 and ends at 1172 + 108 = 1280, the
                    // edge of the screen.
                    Assert.Equal(new Rectangle(1172, 0, 108, 800), Global.frmMaskObj[1].Bounds);
                    h.StopRecording();
                    Assert.False(Global.frmMaskObj[0].Visible || Global.frmMaskObj[1].Visible);
                }
                // Whole screen: the ratio question answered No records the full screen, no masks.
                using (Host h = new Host("chkSldRgnOnly", "0", "chkSetVolBefRec", "0"))
                using (Dialogs d = new Dialogs(f => DialogResult.No))
                {
                    h.StartRecording(1);
                    Assert.True(d.Saw("different aspect ratios"));
                    Assert.Equal(new[] { 1280, 800 }, new[] { Global.CapWidth, Global.CapHeight });
                    Assert.False(Global.frmMaskObj[0].Visible);
                    h.StopRecording();
                }
            });
        }

        [Fact]
        public void LargeAndDifferentCaptureSizesAsk()
        {
            Ui.Run(() =>
            {
                try
                {
                    using (Host h = new Host("chkSetVolBefRec", "0"))
                    {
                        // The screen is switched to 1920x1080; the finally block restores
                        // 1280x800, the size the other tests expect.
                        Host.StubSetScreen(1920, 1080, 32);
                        // Too large: Cancel refuses the recording.
                        using (Dialogs d = new Dialogs(f => DialogResult.Cancel))
                        {
                            h.Select(1);
                            h.Click("rec");
                            // Cancel on frmLargeCapSize ends the show without recording.
                            Assert.True(Ui.Wait(() => d.Seen.Any(s => s.StartsWith("frmLargeCapSize"))));
                            Assert.True(Ui.Wait(() => h.App.Show == null));
                            Assert.False(Global.IsRecording);
                        }
                        // The recommended size switches the screen, and the capture follows it.
                        using (Dialogs d = new Dialogs(f =>
                        {
                            if (f.GetType().Name != "frmLargeCapSize")
                            {
                                return DialogResult.OK;
                            }
                            Dialogs.Controls(f).OfType<RadioButton>().Single(r => r.Name == "optRcmdRes").PerformClick();
                            Dialogs.Controls(f).OfType<Button>().Single(b => b.Name == "cmdContinue").PerformClick();
                            return f.DialogResult;
                        }))
                        {
                            h.Click("rec");
                            Assert.True(Ui.Wait(() => Global.IsRecording));
                        }
                        // The screen width is now 1280 and the capture is 960x720.
                        Assert.Equal(1280, Global.GetScrnWidth(IntPtr.Zero));
                        Assert.Equal(new[] { 960, 720 }, new[] { Global.CapWidth, Global.CapHeight });
                        h.StopRecording();

                        // Resuming at another size: the project was recorded at the recommended size.
                        Global.ApplyRes(IntPtr.Zero, 1920, 1080);
                        using (Dialogs d = new Dialogs(f => DialogResult.Cancel))
                        {
                            h.Click("rec");
                            Assert.True(Ui.Wait(() => d.Seen.Any(s => s.StartsWith("frmDiffCapSize"))));
                            Assert.True(Ui.Wait(() => h.App.Show == null));
                        }
                        int width = 0, height = 0;
                        // The header still holds 960x720: cancelling the resume left the media
                        // file unchanged.
                        FsApi.GetFileHeaderDim(h.Media, ref width, ref height);
                        Assert.Equal(new[] { 960, 720 }, new[] { width, height });
                    }
                }
                finally
                {
                    Host.StubSetScreen(1280, 800, 32);
                }
            });
        }

        /// <summary>
        /// Native call used to remove the window registered by RegisterPowerCamWin.
        /// </summary>
        [DllImport("libwin32stub.so")]
        private static extern void StubUnregisterWindow(IntPtr hWnd);
    }
}
