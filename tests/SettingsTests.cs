/*
 * Tests for the add-in's load and unload, its ribbon commands and the shared helpers in Global and
 * Register. Each test runs its body through Ui.Run, mostly opens a Host, clicks ribbon ids and
 * lets a Dialogs built by Answer reply to the forms that open. Shared state that a test touches is
 * saved first and put back in a finally block, so the tests can run in any order. That state
 * includes the evaluation registry values, the toolbar file, the thread execution state,
 * Global.ScrnInfo and the screen mode. The static constructor runs the installer before any test
 * reads the install folder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;
using PowerCam;
using PowerPointStub;
using Xunit;

namespace PowerCamPPT.Tests
{
    // Loading and unloading, the ribbon, the settings commands and the shared rules they rest on.
    public class SettingsTests
    {
        /// <summary>
        /// The three Win32 execution-state flags together keep both the system and the display
        /// awake; the load test expects exactly this state while a host is loaded.
        /// </summary>
        private const EXECUTION_STATE Awake = EXECUTION_STATE.ES_CONTINUOUS | EXECUTION_STATE.ES_SYSTEM_REQUIRED | EXECUTION_STATE.ES_DISPLAY_REQUIRED;
        /// <summary>
        /// Relative to HKEY_CURRENT_USER; Evaluation and SetEvaluation snapshot and rewrite every
        /// value under it.
        /// </summary>
        private const string EvaluationKey = "Software\\SymeRex\\EverCam\\evaluation";
        /// <summary>
        /// The custom UI namespace of the toolbar file; WriteQat declares it as the mso prefix and
        /// QatIds looks up controls in it.
        /// </summary>
        private static readonly XNamespace Mso = "http://schemas.microsoft.com/office/2009/07/customui";

        // Every id that Connect.NotesButton dispatches.
        private static readonly string[] Commands =
        {
            "rec", "mnuEdit", "mnuUpload", "mnuCompress", "mnuPreview", "mnuConfigure", "mnuAudio", "mnuflash",
            "mnuWMV", "mnuMP4", "mnuByteRange", "mnuSCORM", "mnuZipFile", "mnuAdvEdit", "mnuChangeRes",
            "mnuDevice", "mnuWebTemplate", "mnuMusic", "mnuYtUpload", "mnuRegister", "mnuHelp", "mnuAbout"
        };

        static SettingsTests()
        {
            // Global reads the install folder once: the installer runs before any test touches it.
            Ui.Run(PptApplication.Install);
        }

        /// <summary>
        /// Loading must add the record button to the toolbar and switch on keep-awake. With an
        /// evaluation already past its 30 days, it must also mark the copy expired and leave the
        /// register button visible; a second part checks the install path lookup on a 32-bit
        /// registry layout.
        /// </summary>
        [Fact]
        public void LoadWritesQatEntryKeepsAwakeAndReadsLicence()
        {
            Ui.Run(() =>
            {
                // One existing FileSave control, so the assertion below shows the add-in's entry
                // is appended after it rather than replacing the file.
                WriteQat(Host.QatFile, "", "<mso:control idQ=\"mso:FileSave\" visible=\"true\"/>");
                // Snapshot of the evaluation values and the expired flag, restored in the finally
                // block.
                Dictionary<string, object> evaluation = Evaluation();
                bool expired = Global.IsExpired;
                // ES_CONTINUOUS alone clears any flags already held and returns them, so the later
                // query sees only what the load sets.
                EXECUTION_STATE previous = WinApi.SetThreadExecutionState(EXECUTION_STATE.ES_CONTINUOUS);
                try
                {
                    // First use 40 days ago and last use today is 10 days past the 30-day
                    // evaluation, so loading must find it expired.
                    SetEvaluation(Day(-40), Day(0));
                    // Cleared first so that the later true can only come from the load.
                    Global.IsExpired = false;
                    using (Host h = new Host())
                    {
                        Assert.Equal(new[] { "mso:FileSave", "fsp:rec" }, QatIds(Host.QatFile));
                        // The fsp prefix must be declared on the root and bound to the add-in's
                        // Connect class name.
                        Assert.Equal("PowerCamPPT.Connect", QatPrefix(Host.QatFile, "fsp"));
                        // 0 asks for nothing and returns the state in force.
                        Assert.Equal(Awake, WinApi.SetThreadExecutionState(0));
                        Assert.True(Global.IsExpired);
                        Assert.True(h.App.MainForm.IsControlVisible("mnuRegister"));
                    }
                }
                finally
                {
                    // Undo in reverse: the execution state, then the registry, the flag and the
                    // toolbar file, even when an assertion failed.
                    WinApi.SetThreadExecutionState(previous);
                    SetEvaluation(evaluation);
                    Global.IsExpired = expired;
                    File.Delete(Host.QatFile);
                }
            });

            // 32-bit Windows has no Wow6432Node: a fresh load finds the install folder under SOFTWARE itself.
            // Mono writes a changed key to disk 3 seconds later: the host's own install lands first.
            System.Threading.Thread.Sleep(3500);
            // The install folder goes straight under SOFTWARE, and the Wow6432Node copy is
            // removed, so only the 32-bit location can be found.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\SymeRex\\EverCam"))
            {
                key.SetValue("Install_Dir", Host.Bin);
                key.Flush();
            }
            Registry.LocalMachine.DeleteSubKeyTree("SOFTWARE\\Wow6432Node\\SymeRex\\EverCam");
            // A new domain gets its own statics, so Global there reads the install folder afresh
            // instead of reusing this domain's cached value.
            AppDomain domain = AppDomain.CreateDomain("32-bit", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // The lambda runs inside the new domain; its result comes back through the domain
                // data slot as a string.
                domain.DoCallBack(() => AppDomain.CurrentDomain.SetData("AppPath", Global.AppPath));
                Assert.Equal(Host.Bin, (string)domain.GetData("AppPath"));
            }
            finally
            {
                // The domain is unloaded before the key is removed. Rerunning the installer
                // restores the normal layout for later tests.
                AppDomain.Unload(domain);
                Registry.LocalMachine.DeleteSubKeyTree("SOFTWARE\\SymeRex\\EverCam");
                Ui.Run(PptApplication.Install);
            }
        }

        /// <summary>
        /// Quitting the host must undo both changes the load made: the toolbar entry with its
        /// prefix declaration, and the keep-awake request.
        /// </summary>
        [Fact]
        public void UnloadRemovesQatEntryAndReleasesKeepAwake()
        {
            Ui.Run(() =>
            {
                WriteQat(Host.QatFile, "", "<mso:control idQ=\"mso:FileSave\" visible=\"true\"/>");
                try
                {
                    using (Host h = new Host())
                    {
                        Assert.Contains("fsp:rec", QatIds(Host.QatFile));
                        // Quit unloads the add-in inside the using block, so the checks below see
                        // the state after unload but before Host is disposed.
                        h.App.Quit();
                        Assert.Equal(new[] { "mso:FileSave" }, QatIds(Host.QatFile));
                        Assert.Null(QatPrefix(Host.QatFile, "fsp"));
                        // Only ES_CONTINUOUS left means the system and display flags were
                        // released.
                        Assert.Equal(EXECUTION_STATE.ES_CONTINUOUS, WinApi.SetThreadExecutionState(0));
                    }
                }
                finally
                {
                    File.Delete(Host.QatFile);
                }
            });
        }

        /// <summary>
        /// Every dispatched command must be visible. The change-resolution command must hide when
        /// the current, largest and recommended modes agree, and show again once GetScrnInfo reads
        /// the real modes.
        /// </summary>
        [Fact]
        public void RibbonHasEveryCommandAndShowsRegisterAndChangeResByTheirRules()
        {
            Ui.Run(() =>
            {
                // GetScrnInfo below overwrites the shared screen info; the original is put back in
                // finally.
                ScreenInfo saved = Global.ScrnInfo;
                try
                {
                    using (Host h = new Host())
                    {
                        // Unregistered, and the current 1280x800 is not the stand-in's largest mode: both shown.
                        foreach (string id in Commands)
                        {
                            // The id is the failure message, so a missing command is named.
                            Assert.True(h.App.MainForm.IsControlVisible(id), id);
                        }
                        // The tab is matched by local name, so the test does not depend on which
                        // namespace the ribbon XML uses; its first child element is the group.
                        XElement tab = XElement.Parse(h.AddIn.GetCustomUI("Microsoft.PowerPoint.Presentation")).Descendants().First(e => e.Name.LocalName == "tab");
                        Assert.Equal("EverCam", (string)tab.Attribute("label"));
                        Assert.Equal("EverCam", (string)tab.Elements().First().Attribute("label"));

                        // No stand-in mode is at once the largest and the recommended one (1920x1080 against
                        // 1280x720), so the screen GetScrnInfo would describe as such is set as it leaves it.
                        Global.ScrnInfo = new ScreenInfo { maxWidth = 1280, maxHeight = 800, rcmdWidth = 1280, rcmdHeight = 800 };
                        // Invalidating makes the ribbon ask the add-in for the visibility again;
                        // without it the cached answer would be read.
                        h.App.MainForm.InvalidateControl("mnuChangeRes");
                        Assert.False(h.App.MainForm.IsControlVisible("mnuChangeRes"));
                        // Recomputes from the mode list, giving a largest mode of 1920x1080, which
                        // differs from the current 1280x800, so the command returns.
                        Global.GetScrnInfo(IntPtr.Zero);
                        h.App.MainForm.InvalidateControl("mnuChangeRes");
                        Assert.True(h.App.MainForm.IsControlVisible("mnuChangeRes"));
                    }
                }
                finally
                {
                    Global.ScrnInfo = saved;
                }
            });
        }

        /// <summary>
        /// Cancel must discard a ticked box; OK must store it as "1" under the configure section.
        /// </summary>
        [Fact]
        public void ConfigureSavesTheTickedSettingOnOkOnly()
        {
            Ui.Run(() =>
            {
                using (Host h = new Host())
                {
                    // The sentinel "unset" as default shows whether any value was written at all.
                    using (Dialogs d = Answer("frmConfig", f => { Tick(f, "chkStartPen"); return DialogResult.Cancel; }))
                    {
                        h.Click("mnuConfigure");
                        // Seen entries start with the form's type name and a bar, so this only
                        // proves the form opened.
                        Assert.True(d.Saw("frmConfig|"));
                    }
                    Assert.Equal("unset", FsRegistry.GetSetting("configure", "chkStartPen", "unset"));
                    using (Answer("frmConfig", f => { Tick(f, "chkStartPen"); return Press(f, "cmdOK"); }))
                    {
                        h.Click("mnuConfigure");
                    }
                    Assert.Equal("1", FsRegistry.GetSetting("configure", "chkStartPen", "unset"));
                }
            });
        }

        /// <summary>
        /// The device form lists the microphone and the camera, with a "(None)" choice for video.
        /// Pressing OK stores both names, including the audio one left at its preselected entry.
        /// </summary>
        [Fact]
        public void DevicesListTheEncoderDevicesAndSaveTheChoice()
        {
            Ui.Run(() =>
            {
                using (Host h = new Host())
                {
                    // Captured by the answer lambda, which runs while the form is open, and
                    // asserted after it closes.
                    string[] audio = null, video = null;
                    using (Answer("frmDevice", f =>
                    {
                        ComboBox cboAudio = (ComboBox)Find(f, "cboAudio"), cboVideo = (ComboBox)Find(f, "cboVideo");
                        audio = cboAudio.Items.Cast<object>().Select(o => o.ToString()).ToArray();
                        video = cboVideo.Items.Cast<object>().Select(o => o.ToString()).ToArray();
                        // Only the camera is chosen; the audio combo keeps whatever the form
                        // selected, and the test expects the microphone saved.
                        cboVideo.SelectedItem = "Stand-in Camera";
                        return Press(f, "cmdOK");
                    }))
                    {
                        h.Click("mnuDevice");
                    }
                    Assert.Equal(new[] { "Stand-in Microphone" }, audio);
                    Assert.Equal(new[] { "(None)", "Stand-in Camera" }, video);
                    Assert.Equal("Stand-in Microphone", FsRegistry.GetSetting("configure", "audioDevice", ""));
                    Assert.Equal("Stand-in Camera", FsRegistry.GetSetting("configure", "videoDevice", ""));
                }
            });
        }

        /// <summary>
        /// With two templates installed, the chooser preselects default. Choosing plain must record
        /// it in the project file and copy its index.html into the project folder.
        /// </summary>
        [Fact]
        public void WebTemplatePutsTheChosenTemplateIntoTheProject()
        {
            Ui.Run(() =>
            {
                // A second template of the install folder, so that the choice shows.
                string plain = Path.Combine(Host.Bin, "template", "plain");
                Directory.CreateDirectory(plain);
                File.WriteAllText(Path.Combine(plain, "index.html"), "<html>plain</html>");
                try
                {
                    using (Host h = new Host())
                    {
                        string[] listed = null;
                        object selected = null;
                        using (Answer("frmConfigTemplate", f =>
                        {
                            ListBox list = (ListBox)Find(f, "lstTemplate");
                            // Sorted because only the set of names is asserted, not the listing
                            // order.
                            listed = list.Items.Cast<object>().Select(o => o.ToString()).OrderBy(s => s).ToArray();
                            selected = list.SelectedItem;
                            list.SelectedItem = "plain";
                            return Press(f, "cmdOK");
                        }))
                        {
                            h.Click("mnuWebTemplate");
                        }
                        Assert.Equal(new[] { "default", "plain" }, listed);
                        Assert.Equal("default", selected);
                        // The project file is read back from disk, proving the choice was saved
                        // and not only held in memory.
                        ProjectFsp fsp = new ProjectFsp();
                        Assert.True(fsp.Load(h.Project));
                        Assert.Equal("plain", fsp.Template);
                        Assert.Equal("<html>plain</html>", File.ReadAllText(Path.Combine(h.Folder, "index.html")));
                    }
                }
                finally
                {
                    Directory.Delete(plain, true);
                }
            });
        }

        /// <summary>
        /// The form labels the current, maximum and recommended sizes. Choosing the recommended one
        /// switches the screen to 1280x720.
        /// </summary>
        [Fact]
        public void ChangeResShowsTheSizesAndAppliesTheRecommendedOne()
        {
            Ui.Run(() =>
            {
                try
                {
                    using (Host h = new Host())
                    {
                        // The dialog is answered by ticking the recommended option before OK.
                        using (Dialogs d = Answer("frmChangeRes", f => { ((RadioButton)Find(f, "optRcmdRes")).Checked = true; return Press(f, "cmdOK"); }))
                        {
                            h.Click("mnuChangeRes");
                            // Texts needs the form to have been seen exactly once, or Single
                            // throws.
                            Assert.Contains("1280x800 (current)", Texts(d, "frmChangeRes"));
                            Assert.Contains("1920x1080 (maximum)", Texts(d, "frmChangeRes"));
                            Assert.Contains("1280x720 (recommended)", Texts(d, "frmChangeRes"));
                        }
                        Assert.Equal(1280, Global.GetScrnWidth(IntPtr.Zero));
                        Assert.Equal(720, Global.GetScrnHeight(IntPtr.Zero));
                    }
                }
                finally
                {
                    // Restores the 1280x800 mode that the ribbon and screen tests assume as
                    // current, even if this test failed.
                    Global.ApplyRes(IntPtr.Zero, 1280, 800);
                }
            });
        }

        /// <summary>
        /// On an unregistered copy, the register command must start the external tool with the
        /// register argument and show no other form. The copy stays unregistered, so the button
        /// remains visible.
        /// </summary>
        [Fact]
        public void RegisterUnregisteredStartsTheRegisterProgramAndKeepsTheButton()
        {
            Ui.Run(() =>
            {
                using (Host h = new Host())
                using (Dialogs d = Answer("frmRegister", f => DialogResult.OK))
                {
                    h.Click("mnuRegister");
                    // Host.Tools() holds the command lines the host has started.
                    Assert.Contains("register.exe register", Host.Tools());
                    // Only the tool's wait window: no licence form, no error from the ribbon refresh.
                    Assert.All(d.Seen, s => Assert.StartsWith("frmExecCmd|", s));
                    Assert.False(Register.RegisterTest());
                    Assert.True(h.App.MainForm.IsControlVisible("mnuRegister"));
                }
            });
        }

        // Help is left out: Mono can't open a document through the shell.
        [Fact]
        public void AboutShowsProductNameAndVersion()
        {
            Ui.Run(() =>
            {
                using (Host h = new Host())
                using (Dialogs d = Answer("frmAbout", f => DialogResult.OK))
                {
                    h.Click("mnuAbout");
                    // The second bar-separated field of a seen entry is the form's caption.
                    Assert.True(d.Saw("frmAbout|About EverCam|"));
                    Assert.Contains("EverCam", Texts(d, "frmAbout"));
                    Assert.Contains("Version 8.0", Texts(d, "frmAbout"));
                }
            });
        }

        /// <summary>
        /// Tick differences survive the wrap of the tick counter. An app counts as touching only
        /// while its token's touchtime is less than sixty seconds old.
        /// </summary>
        [Fact]
        public void TouchTokensCountSixtySecondsAcrossTheTickWrap()
        {
            Ui.Run(() =>
            {
                try
                {
                    Assert.Equal(500, Global.fsTickDiff(1000, 1500));
                    Assert.Equal(0, Global.fsTickDiff(7, 7));
                    // Counting from int.MaxValue - 10 to 5 gives 15, which is 10 up to the wrap
                    // and 5 after it, not a large negative number.
                    Assert.Equal(15, Global.fsTickDiff(int.MaxValue - 10, 5));
                    Assert.False(Global.IsAppTouching("SettingsTest"));
                    // A touchtime one second old is within the sixty seconds; 61 seconds old is
                    // past them.
                    FsRegistry.SaveSetting("tokens\\SettingsTest", "touchtime", (Environment.TickCount - 1000).ToString());
                    Assert.True(Global.IsAppTouching("SettingsTest"));
                    FsRegistry.SaveSetting("tokens\\SettingsTest", "touchtime", (Environment.TickCount - 61000).ToString());
                    Assert.False(Global.IsAppTouching("SettingsTest"));
                }
                finally
                {
                    // false makes the delete quiet when the key was never created.
                    Registry.CurrentUser.DeleteSubKeyTree("Software\\SymeRex\\EverCam\\tokens\\SettingsTest", false);
                }
            });
        }

        /// <summary>
        /// Strings become "&amp;H" followed by UTF-16 little-endian bytes in hex. Decoding needs
        /// that prefix and returns empty for bare hex.
        /// </summary>
        [Fact]
        public void HexRoundTripsUnicodeAndNeedsItsPrefix()
        {
            Ui.Run(() =>
            {
                // Worked bytes: A is 0x0041, written 41 00; b is 0x0062, written 62 00; the euro
                // sign is 0x20AC, written AC 20.
                Assert.Equal("&H41006200AC20", Global.StrToHex("Ab\u20ac"));
                Assert.Equal("Ab\u20ac", Global.HexToStr(Global.StrToHex("Ab\u20ac")));
                Assert.Equal("", Global.StrToHex(""));
                Assert.Equal("", Global.HexToStr(""));
                // The prefix alone and hex without the prefix both decode to an empty string.
                Assert.Equal("", Global.HexToStr("&H"));
                Assert.Equal("", Global.HexToStr("41006200"));
            });
        }

        /// <summary>
        /// Three kinds of unusable reg.bin must all leave RegisterFree at 0, the copy unregistered
        /// and no organization set.
        /// </summary>
        [Fact]
        public void RegBinThatIsNoLicenceLeavesTheCopyUnregistered()
        {
            Ui.Run(() =>
            {
                string regBin = Path.Combine(Global.AppPath, "reg.bin");
                try
                {
                    // Not hex; too short for the two key blocks; hex that decodes to another version.
                    foreach (string junk in new[] { "this is no licence key at all", "0A1B2C", new string('0', 64) })
                    {
                        File.WriteAllText(regBin, junk);
                        // Clears Global's cached check, so each junk file is read again instead of
                        // the first result being reused.
                        ForgetRegisterFree();
                        Assert.Equal(0, Global.RegisterFree);
                        Assert.False(Register.RegisterTest());
                        Assert.True(string.IsNullOrEmpty(Global.Organization));
                    }
                }
                finally
                {
                    File.Delete(regBin);
                    ForgetRegisterFree();
                }
            });
        }

        /// <summary>
        /// Device lists parse into names with categories. SetCurDevice keeps, replaces or clears
        /// the stored devices by the rules traced below, and must open no dialog.
        /// </summary>
        [Fact]
        public void DeviceListParsesAndSetCurDeviceChoosesByItsRules()
        {
            Ui.Run(() =>
            {
                // d records every form that opens; the last assertion requires that none did.
                Dialogs d = Dialogs.Accept();
                try
                {
                    AVDevice[] audio = null, video = null;
                    // Without a category argument the audio list is read; "video" asks for the
                    // cameras.
                    Assert.True(Global.GetDeviceAry(ref audio));
                    Assert.True(Global.GetDeviceAry(ref video, "video"));
                    Assert.Equal(new[] { "Stand-in Microphone|audio" }, audio.Select(a => a.Name + "|" + a.Category));
                    Assert.Equal(new[] { "Stand-in Camera|video" }, video.Select(a => a.Name + "|" + a.Category));

                    // A DV device wins over the stored one and carries the audio: none is set.
                    AVDevice curVideo = Device("Gone Camera"), curAudio = Device("Stand-in Microphone");
                    // The video list here holds only a DV device. The stored camera is replaced by
                    // it, and the audio name is emptied because DV carries its own sound.
                    Global.SetCurDevice(false, true, curVideo, curAudio, new[] { Device("Stand-in Camera", "DV") }, audio);
                    Assert.Equal("Stand-in Camera|DV", curVideo.Name + "|" + curVideo.Category);
                    Assert.Equal("", curAudio.Name);

                    // Stored devices that are present are kept.
                    curVideo = Device("Stand-in Camera");
                    curAudio = Device("Stand-in Microphone");
                    Global.SetCurDevice(false, true, curVideo, curAudio, video, audio);
                    Assert.Equal("Stand-in Camera", curVideo.Name);
                    Assert.Equal("Stand-in Microphone", curAudio.Name);

                    // Gone: no video when it must be the stored one, the first otherwise; audio falls back to the first.
                    curVideo = Device("Gone Camera");
                    curAudio = Device("Gone Microphone");
                    // The second argument is true: a stored camera that is gone gives no video.
                    // The missing microphone falls back to the first audio device.
                    Global.SetCurDevice(false, true, curVideo, curAudio, video, audio);
                    Assert.Equal("", curVideo.Name);
                    Assert.Equal("Stand-in Microphone|audio", curAudio.Name + "|" + curAudio.Category);
                    curVideo = Device("Gone Camera");
                    // With the second argument false, the missing camera is replaced by the first
                    // one listed.
                    Global.SetCurDevice(false, false, curVideo, Device("Gone Microphone"), video, audio);
                    Assert.Equal("Stand-in Camera|video", curVideo.Name + "|" + curVideo.Category);

                    // Audio only: the stored camera is not used.
                    curVideo = Device("Stand-in Camera");
                    // The first argument true means audio only, so even a present camera is
                    // cleared.
                    Global.SetCurDevice(true, true, curVideo, Device("Stand-in Microphone"), video, audio);
                    Assert.Equal("", curVideo.Name);
                    Assert.Empty(d.Seen);
                }
                finally
                {
                    d.Dispose();
                    // Runs even after a failure, so later tests do not inherit the devices chosen
                    // here.
                    FsApi.fsResetAVDevice();
                }
            });
        }

        /// <summary>
        /// GetScrnInfo takes the largest and recommended sizes from the mode list.
        /// FindMaxSupportRes picks the largest mode of the asked ratio, or the largest mode
        /// overall.
        /// </summary>
        [Fact]
        public void ScreenInfoAndMaxSupportResFollowTheModes()
        {
            Ui.Run(() =>
            {
                ScreenInfo saved = Global.ScrnInfo;
                try
                {
                    // The maximum and the recommendation come from the mode list, not from the current mode.
                    Host.StubSetScreen(1024, 768, 32);
                    // Empty info, so every value asserted below must be computed by GetScrnInfo.
                    Global.ScrnInfo = new ScreenInfo();
                    Global.GetScrnInfo(IntPtr.Zero);
                    // Compared as one string so a failure shows all four numbers at once.
                    Assert.Equal("1920x1080 1280x720", Global.ScrnInfo.maxWidth + "x" + Global.ScrnInfo.maxHeight + " " + Global.ScrnInfo.rcmdWidth + "x" + Global.ScrnInfo.rcmdHeight);

                    // The largest mode of the same ratio; without one, the largest mode.
                    Assert.Equal("1024x768", MaxSupportRes(1024, 768));
                    Assert.Equal("1280x800", MaxSupportRes(1280, 800));
                    Assert.Equal("1920x1080", MaxSupportRes(1366, 768));
                    Assert.Equal("1920x1080", MaxSupportRes(1280, 1024));
                }
                finally
                {
                    // Puts back the 1280x800 mode the other screen tests assume.
                    Host.StubSetScreen(1280, 800, 32);
                    Global.ScrnInfo = saved;
                }
            });
        }

        /// <summary>
        /// The toolbar entry is written straight to a temporary file with no host. An old entry
        /// from another add-in is replaced, a stale prefix binding is corrected, and both calls
        /// skip writing when nothing changes.
        /// </summary>
        [Fact]
        public void QatEntryReplacesTheOldOneAndIsRemovedAlone()
        {
            // A unique name keeps this test off the host's own toolbar file.
            string file = Path.Combine(Path.GetTempPath(), "pcppt-qat-" + Guid.NewGuid().ToString("N") + ".officeUI");
            // The old entry uses prefix x1 bound to another add-in's class, which must be dropped
            // together with its control.
            WriteQat(file, " xmlns:x1=\"Old.Connect\"", "<mso:control idQ=\"mso:FileSave\" visible=\"true\"/><mso:control idQ=\"x1:rec\" visible=\"true\"/>");
            try
            {
                SymeRex.AddIn.SetPowerPointQat(file);
                Assert.Equal(new[] { "mso:FileSave", "fsp:rec" }, QatIds(file));
                Assert.Equal("PowerCamPPT.Connect", QatPrefix(file, "fsp"));
                Assert.Null(QatPrefix(file, "x1"));
                // Up to date: the file is not written again.
                Assert.False(Rewritten(file, SymeRex.AddIn.SetPowerPointQat));

                // The entry is there but its prefix names another add-in.
                File.WriteAllText(file, File.ReadAllText(file).Replace("xmlns:fsp=\"PowerCamPPT.Connect\"", "xmlns:fsp=\"Old.Connect\""));
                SymeRex.AddIn.SetPowerPointQat(file);
                Assert.Equal(new[] { "mso:FileSave", "fsp:rec" }, QatIds(file));
                Assert.Equal("PowerCamPPT.Connect", QatPrefix(file, "fsp"));

                SymeRex.AddIn.RemovePowerPointQat(file);
                Assert.Equal(new[] { "mso:FileSave" }, QatIds(file));
                Assert.Null(QatPrefix(file, "fsp"));
                // Removing an entry that is already gone must leave the file untouched.
                Assert.False(Rewritten(file, SymeRex.AddIn.RemovePowerPointQat));
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// The volume bar places 21 segments in a 274-pixel panel and lights them from the left.
        /// Levels are clamped: 150 lights all 21 and -20 lights none.
        /// </summary>
        [Fact]
        public void VolumeBarLightsSegmentsFromTheLeft()
        {
            Ui.Run(() =>
            {
                using (Form form = new Form())
                {
                    Panel panel = new Panel();
                    panel.SetBounds(10, 10, 274, 12);
                    form.Controls.Add(panel);
                    VolumeBar bar = new VolumeBar(panel);
                    form.Show();
                    Assert.Equal(274, panel.Width);
                    // The segments are added to the panel's parent form, not to the panel, and are
                    // ordered here by their left edge.
                    List<PictureBox> segments = form.Controls.OfType<PictureBox>().OrderBy(p => p.Left).ToList();
                    Assert.Equal(21, segments.Count);
                    // Pairs of level and lit count. 50 lights 10 of the 21, so half a segment is
                    // not lit, and 100 lights all 21.
                    foreach (int[] c in new[] { new[] { 0, 0 }, new[] { 50, 10 }, new[] { 100, 21 }, new[] { 150, 21 }, new[] { -20, 0 } })
                    {
                        bar.SetVolume(c[0]);
                        Assert.Equal(Enumerable.Range(0, 21).Select(i => i < c[1]), segments.Select(p => p.Visible));
                    }
                }
            });
        }

        /// <summary>
        /// The 30-day evaluation counts from the stored first use. Each run updates last use, and a
        /// clock set back or a removed start date leaves it expired.
        /// </summary>
        [Fact]
        public void LicenceStatesOfTheEvaluation()
        {
            Ui.Run(() =>
            {
                Dictionary<string, object> evaluation = Evaluation();
                bool expired = Global.IsExpired;
                try
                {
                    // Precondition: a registered copy would skip the evaluation rules asserted
                    // below.
                    Assert.False(Register.RegisterTest());
                    // First use starts the 30 days.
                    SetEvaluation(null, null);
                    // With neither date stored, the full 30 days remain and first use is written
                    // as today.
                    Assert.Equal(30, Register.CheckExpireDate());
                    Assert.Equal(Day(0), FsRegistry.GetSetting("evaluation", "firstUse", ""));
                    Assert.False(Global.IsExpired);

                    SetEvaluation(Day(-10), Day(-1));
                    // First use 10 days ago leaves 30 - 10 = 20 days, and last use moves to today.
                    Assert.Equal(20, Register.CheckExpireDate());
                    Assert.Equal(Day(0), FsRegistry.GetSetting("evaluation", "lastUse", ""));

                    SetEvaluation(Day(-30), Day(0));
                    // After 30 days -1 is returned and the expired flag is set.
                    Assert.Equal(-1, Register.CheckExpireDate());
                    Assert.True(Global.IsExpired);

                    // A clock set back, or a start date removed, does not start it again.
                    SetEvaluation(Day(-5), Day(1));
                    // A last use in the future means the clock went back; a missing first use
                    // beside an existing last use does not restart the count.
                    Assert.Equal(-1, Register.CheckExpireDate());
                    SetEvaluation(null, Day(-1));
                    Assert.Equal(-1, Register.CheckExpireDate());
                }
                finally
                {
                    SetEvaluation(evaluation);
                    Global.IsExpired = expired;
                }
            });
        }

        // Answers the form named formName, closes message boxes and lets a tool's wait window close itself.
        private static Dialogs Answer(string formName, Func<Form, DialogResult> answer)
        {
            // Type names are compared without namespace. frmExecCmd is answered with None so it
            // stays open until the tool ends, and every other form or message box is closed with
            // OK.
            return new Dialogs(f => f.GetType().Name == formName ? answer(f) : f is frmExecCmd ? DialogResult.None : DialogResult.OK);
        }

        // The control texts of the form of that name that was seen.
        private static string[] Texts(Dialogs d, string formName)
        {
            // Single throws unless the form was seen exactly once. The entry's first three
            // bar-separated fields, starting with the name and the caption, are skipped to leave
            // the control texts.
            return d.Seen.Single(s => s.StartsWith(formName + "|")).Split('|').Skip(3).ToArray();
        }

        private static Control Find(Form form, string name)
        {
            // Searches the controls Dialogs.Controls yields for the form; First throws when no
            // control has that name.
            return Dialogs.Controls(form).First(c => c.Name == name);
        }

        private static void Tick(Form form, string name)
        {
            ((CheckBox)Find(form, name)).Checked = true;
        }

        private static DialogResult Press(Form form, string name)
        {
            ((Button)Find(form, name)).PerformClick();
            // The result is whatever the click set on the form, so a button that does not close
            // the form gives DialogResult.None.
            return form.DialogResult;
        }

        /// <summary>
        /// An empty category matches a device whose category the tests do not care about.
        /// </summary>
        private static AVDevice Device(string name, string category = "")
        {
            return new AVDevice { Name = name, Category = category };
        }

        private static string MaxSupportRes(int width, int height)
        {
            // Both start at 0, so a call that finds nothing shows as "0x0".
            int w = 0, h = 0;
            Global.FindMaxSupportRes(IntPtr.Zero, width, height, ref w, ref h);
            return w + "x" + h;
        }

        private static void WriteQat(string file, string rootAttributes, string controls)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // rootAttributes is inserted inside the root tag, which lets a test declare extra
            // prefixes such as x1.
            File.WriteAllText(file, "<mso:customUI xmlns:mso=\"" + Mso.NamespaceName + "\"" + rootAttributes + "><mso:ribbon><mso:qat><mso:sharedControls>"
                + controls + "</mso:sharedControls></mso:qat></mso:ribbon></mso:customUI>");
        }

        private static string[] QatIds(string file)
        {
            // Only controls in the custom UI namespace are returned, in document order.
            return XDocument.Load(file).Descendants(Mso + "control").Select(c => (string)c.Attribute("idQ")).ToArray();
        }

        private static string QatPrefix(string file, string prefix)
        {
            // Reads the xmlns declaration of that prefix on the root; null means it is not
            // declared.
            return (string)XDocument.Load(file).Root.Attribute(XNamespace.Xmlns + prefix);
        }

        private static bool Rewritten(string file, Action<string> call)
        {
            // A fixed, long-past UTC time: any write by the call moves the timestamp away from it,
            // while an untouched file keeps it.
            DateTime old = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            File.SetLastWriteTimeUtc(file, old);
            call(file);
            return File.GetLastWriteTimeUtc(file) != old;
        }

        private static void ForgetRegisterFree()
        {
            // Both private statics must be reset; clearing only the flag would leave the old
            // result in place.
            typeof(Global).GetField("_hasCheckedRegisterFree", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            typeof(Global).GetField("_registerFree", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        }

        private static string Day(int offset)
        {
            // Invariant culture and this pattern match the form the evaluation code stores, which
            // the licence test compares directly.
            return DateTime.Today.AddDays(offset).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        private static Dictionary<string, object> Evaluation()
        {
            // CreateSubKey opens the key or creates it empty, so the snapshot is empty when no
            // evaluation had started.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(EvaluationKey))
            {
                return key.GetValueNames().ToDictionary(n => n, n => key.GetValue(n));
            }
        }

        // A null date is left out.
        private static void SetEvaluation(string firstUse, string lastUse)
        {
            SetEvaluation(new Dictionary<string, object> { { "firstUse", firstUse }, { "lastUse", lastUse } });
        }

        private static void SetEvaluation(Dictionary<string, object> values)
        {
            // Deleting the whole key first removes values not named in the dictionary, so
            // restoring a snapshot gives back exactly the stored set.
            Registry.CurrentUser.DeleteSubKeyTree(EvaluationKey, false);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(EvaluationKey))
            {
                foreach (KeyValuePair<string, object> value in values.Where(v => v.Value != null))
                {
                    key.SetValue(value.Key, value.Value);
                }
            }
        }
    }
}
