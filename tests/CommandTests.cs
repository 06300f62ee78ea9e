/*
 * Runs the add-in's menu commands inside a Host and checks the programs they start. Each test
 * prepares the project with WriteMedia, WriteProject or SetVersion, clicks commands by id, and
 * uses Answer or Dialogs to reply to every form that opens. It then compares the command lines
 * that Logged reads from Host.Tools with the ones expected. The log grows with each click in a
 * test, so Assert.Single or Assert.Empty after a refused click means that click started nothing.
 * Global.RegMp4, Global.IsExpired and the evaluation dates in the registry are shared by the whole
 * process, and the tests that change them restore them in finally blocks.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using PowerCam;
using PowerPointStub;
using Xunit;

namespace PowerCamPPT.Tests
{
    // The commands that hand the project to the maker's programs, and the project checks before them.
    public class CommandTests
    {
        /// <summary>
        /// Fourteen commands that need a saved deck and recorded media.
        /// CommandsRefuseAnUnsavedDeckAndMissingMedia expects one "not recorded" message per entry,
        /// so its 14 follows this list's length.
        /// </summary>
        private static readonly string[] MediaCommands = { "mnuEdit", "mnuAdvEdit", "mnuUpload", "mnuCompress", "mnuPreview", "mnuAudio", "mnuflash", "mnuWMV", "mnuMP4", "mnuByteRange", "mnuSCORM", "mnuZipFile", "mnuMusic", "mnuYtUpload" };
        /// <summary>
        /// Settings commands need only a saved deck: with MediaCommands they give 17 "save first"
        /// messages, and they still open their forms when no media exists.
        /// </summary>
        private static readonly string[] SettingCommands = { "mnuConfigure", "mnuDevice", "mnuWebTemplate" };

        [Fact]
        public void EditAndAdvEditOpenTheRecordedProject()
        {
            Ui.Run(() =>
            {
                using (Host h = new Host())
                {
                    h.StartRecording(1);
                    // Pumping messages for 300 ms gives the recording time to run before it is
                    // stopped, so the project exists when the editors are opened.
                    Ui.Pump(300);
                    h.StopRecording();
                    using (Answer())
                    {
                        h.Click("mnuEdit");
                        h.Click("mnuAdvEdit");
                    }
                    // Both editors get the project file itself, not the folder, in click order,
                    // and its path is quoted because the folder name has a space.
                    Assert.Equal(new[] { "fseditor.exe " + Quoted(h.Folder + "\\project.fsp"), "fsAdvEditor.exe " + Quoted(h.Folder + "\\project.fsp") }, Logged());
                }
            });
        }

        [Fact]
        public void UploadCompressMusicAndYouTubeStartFsTool()
        {
            Ui.Run(() =>
            {
                using (Host h = new Host())
                using (Dialogs d = Answer())
                {
                    // Just under 15 minutes: YouTube asks nothing.
                    h.WriteMedia(899999, 1024, 768);
                    foreach (string id in new[] { "mnuUpload", "mnuCompress", "mnuMusic", "mnuYtUpload" })
                    {
                        h.Click(id);
                    }
                    // All four verbs get the project folder. The expected order matches the click
                    // order, because Logged keeps lines as they were written.
                    Assert.Equal(new[] { "upload", "compress", "music", "ytupload" }.Select(verb => "fsTool.exe " + verb + " " + Quoted(h.Folder)), Logged());
                    // Every form seen is the program runner: no message box or question came up
                    // for media just under the limit.
                    Assert.All(d.Seen, s => Assert.StartsWith("frmExecCmd|", s));
                }
            });
        }

        [Fact]
        public void YouTubeAsksAboutMediaOf15MinutesOrMore()
        {
            Ui.Run(() =>
            {
                using (Host h = new Host())
                {
                    // 900000 ms is exactly 15 minutes, the first length that makes YouTube ask.
                    h.WriteMedia(900000, 1024, 768);
                    // Answering No stops the upload, so nothing is logged.
                    using (Dialogs d = Answer(DialogResult.No))
                    {
                        h.Click("mnuYtUpload");
                        Assert.True(d.Saw("up to 15 minutes"));
                    }
                    Assert.Empty(Logged());
                    // Answering Yes to the same question goes ahead and starts the one upload.
                    using (Dialogs d = Answer(DialogResult.Yes))
                    {
                        h.Click("mnuYtUpload");
                        Assert.True(d.Saw("up to 15 minutes"));
                    }
                    Assert.Equal(new[] { "fsTool.exe ytupload " + Quoted(h.Folder) }, Logged());
                }
            });
        }

        [Fact]
        public void UploadScormZipAndYouTubeRefuseANetworkFolder()
        {
            Ui.Run(() =>
            {
                using (Host h = new Host())
                using (Dialogs d = Answer())
                {
                    h.WriteMedia(60000, 1024, 768);
                    // The same deck as opened from a share: its name starts with two backslashes.
                    string share = "\\\\" + h.Deck.TrimStart('/').Replace('/', '\\');
                    // FullName has no public setter, so the test calls its non-public setter
                    // through reflection to make the deck look as if it came from a share.
                    typeof(PptPresentation).GetProperty("FullName").GetSetMethod(true).Invoke(h.App.Pres, new object[] { share });
                    foreach (string id in new[] { "mnuUpload", "mnuSCORM", "mnuZipFile", "mnuYtUpload" })
                    {
                        h.Click(id);
                    }
                    // One refusal per command, four in all, and none of them starts a program.
                    Assert.Equal(4, d.Seen.Count(s => s.Contains("network folder")));
                    Assert.Empty(Logged());
                    // Compress has no such rule: the share's project is found and compressed.
                    h.Click("mnuCompress");
                    // The argument is built from the share name with its extension changed to fsp,
                    // not from h.Folder.
                    Assert.Equal(new[] { "fsTool.exe compress " + Quoted(Path.ChangeExtension(share, "fsp")) }, Logged());
                }
            });
        }

        [Fact]
        public void PreviewSavesTheAbstractAndStartsThePreviewer()
        {
            Ui.Run(() =>
            {
                using (Host h = new Host())
                using (Answer())
                {
                    h.WriteMedia(60000, 1024, 768);
                    h.Click("mnuPreview");
                    // Preview saves the deck's title and author into project.fsp before it starts
                    // the previewer.
                    ProjectFsp fsp = Load(h);
                    Assert.Equal("Sample Deck", fsp.Title);
                    Assert.Equal("Sample Author", fsp.Author);
                    // Started without waiting, on the page inside the project folder, whose path has a space.
                    Assert.True(Ui.Wait(() => Host.Tools() != "", 10000));
                    Assert.Equal(new[] { "fsPreviewer.exe " + Quoted(h.Folder + "\\index.html") }, Logged());
                }
            });
        }

        [Fact]
        public void PublishCommandsStartTheirConverters()
        {
            // With a fresh evaluation (0 days used) and RegMp4 set, MP4 goes straight to its
            // converter instead of to the registration program.
            Ui.Run(() => WithEvaluation(0, () =>
            {
                Global.RegMp4 = true;
                try
                {
                    using (Host h = new Host())
                    using (Answer())
                    {
                        // 600000 ms (10 minutes) stays within the 780000 ms limit that Flash puts
                        // on one index.
                        h.WriteMedia(600000, 1024, 768);
                        foreach (string id in new[] { "mnuAudio", "mnuflash", "mnuWMV", "mnuMP4", "mnuByteRange", "mnuSCORM", "mnuZipFile" })
                        {
                            h.Click(id);
                        }
                        // Each publish command maps to one fsTool verb, and the folder is passed
                        // the same way for all seven.
                        Assert.Equal(new[] { "fs2mp3", "fs2swf", "fs2wmv", "fs2mp4", "fs2bin", "fs2scorm", "fs2zip" }.Select(verb => "fsTool.exe " + verb + " " + Quoted(h.Folder)), Logged());
                    }
                }
                finally
                {
                    Global.RegMp4 = false;
                }
            }));
        }

        [Fact]
        public void FlashRefusesALongIndexAndFreeMedia()
        {
            Ui.Run(() =>
            {
                using (Host h = new Host())
                using (Dialogs d = Answer())
                {
                    h.WriteMedia(2000000, 1024, 768);
                    // An index runs to the next one's position, the last to the duration; 780000 ms at most.
                    WriteProject(h.Project, "", 800000, 0, 790000);
                    h.Click("mnuflash");
                    Assert.True(d.Saw("Index 0 is too long to convert!"));
                    // Duration 790001 with indexes at 0 and 10000: index 1 runs 790001 - 10000 =
                    // 780001 ms, 1 ms over the limit.
                    WriteProject(h.Project, "", 790001, 0, 10000);
                    h.Click("mnuflash");
                    Assert.True(d.Saw("Index 1 is too long to convert!"));
                    Assert.Empty(Logged());
                    // Duration 1560000 with indexes at 0 and 780000: each index runs exactly
                    // 780000 ms, which is allowed.
                    WriteProject(h.Project, "", 1560000, 0, 780000);
                    h.Click("mnuflash");
                    Assert.Equal(new[] { "fsTool.exe fs2swf " + Quoted(h.Folder) }, Logged());
                    // Free tag 1: the media was recorded under an expired evaluation.
                    h.WriteMedia(2000000, 1024, 768, 1);
                    h.Click("mnuflash");
                    Assert.True(d.Saw("cannot be published to Flash"));
                    // The free-tagged media is refused, so the log still holds only the earlier
                    // fs2swf line.
                    Assert.Single(Logged());
                }
            });
        }

        [Fact]
        public void WmvAndMp4RefuseAnExpiredEvaluation()
        {
            // 40 days into the evaluation the tests expect it to be expired, so both WMV and MP4
            // refuse.
            Ui.Run(() => WithEvaluation(40, () =>
            {
                using (Host h = new Host())
                using (Dialogs d = Answer())
                {
                    h.WriteMedia(60000, 1024, 768);
                    h.Click("mnuWMV");
                    h.Click("mnuMP4");
                    Assert.True(d.Saw("register EverCam to publish to WMV"));
                    Assert.True(d.Saw("register EverCam to publish to MP4"));
                    Assert.Empty(Logged());
                }
            }));
        }

        [Fact]
        public void Mp4NeedsItsRegistrationAndAFittingSize()
        {
            Ui.Run(() => WithEvaluation(0, () =>
            {
                using (Host h = new Host())
                using (Dialogs d = Answer())
                {
                    h.WriteMedia(600000, 1024, 768);
                    // Without the MP4 registration the command starts registerMp4.exe and not the
                    // converter.
                    h.Click("mnuMP4");
                    Assert.Equal(new[] { "registerMp4.exe register mp4" }, Logged());
                    Global.RegMp4 = true;
                    try
                    {
                        // 1932735283 / 9866000 rounds down to 195 before "* 8": at most 1560; 1280x800 needs 1566, 1275x800 1560.
                        h.WriteMedia(9866000, 1280, 800);
                        h.Click("mnuMP4");
                        Assert.True(d.Saw("MP4 file would be too large"));
                        // The size refusal starts nothing: the registration line is still the only
                        // one.
                        Assert.Single(Logged());
                        h.WriteMedia(9866000, 1275, 800);
                        h.Click("mnuMP4");
                        // At 1275x800 the size fits and the converter runs, after the earlier
                        // registration line.
                        Assert.Equal(new[] { "registerMp4.exe register mp4", "fsTool.exe fs2mp4 " + Quoted(h.Folder) }, Logged());
                    }
                    finally
                    {
                        Global.RegMp4 = false;
                    }
                }
            }));
        }

        [Fact]
        public void CommandsRefuseAnUnsavedDeckAndMissingMedia()
        {
            Ui.Run(() =>
            {
                using (Host h = new Host())
                using (Dialogs d = Answer())
                {
                    // Deleting the deck makes every command treat the presentation as unsaved.
                    File.Delete(h.Deck);
                    foreach (string id in MediaCommands.Concat(SettingCommands))
                    {
                        h.Click(id);
                    }
                    // 14 media commands plus 3 settings commands give 17 refusals.
                    Assert.Equal(17, d.Seen.Count(s => s.Contains("Please save the presentation first.")));
                    // With the deck back but no media, only the media commands are refused.
                    File.Copy(Path.Combine(Host.Bin, "sample.pptx"), h.Deck);
                    foreach (string id in MediaCommands)
                    {
                        h.Click(id);
                    }
                    Assert.Equal(14, d.Seen.Count(s => s.Contains("has not been recorded yet")));
                    // 17 + 14 = 31, so no other form opened.
                    Assert.Equal(31, d.Seen.Count);
                    Assert.Empty(Logged());
                    // No refused command creates the project folder.
                    Assert.False(Directory.Exists(h.Folder));
                }
            });
        }

        [Fact]
        public void BackupsBesideTheMediaAreRestored()
        {
            Ui.Run(() =>
            {
                using (Host h = new Host())
                using (Dialogs d = Answer())
                {
                    // The editor's save point (media.fs.__, project.fsp.__) beside newer files replaces them.
                    h.WriteMedia(70000, 1024, 768);
                    // Moving the 70000 ms media to the ".__" name makes it the save point.
                    File.Move(h.Media, h.Media + ".__");
                    WriteProject(h.Project + ".__", "Save point", 0);
                    // The newer 60000 ms media stands beside the save point and should be replaced
                    // by it.
                    h.WriteMedia(60000, 1024, 768);
                    h.Click("mnuCompress");
                    Assert.True(d.Saw("restored to the most recent save point"));
                    // The restored media is the 70000 ms one from the save point.
                    Assert.Equal(70000, FsApi.GetLength(h.Media));
                    Assert.Equal("Save point", Load(h).Title);
                    // Restoring consumes both backups.
                    Assert.False(File.Exists(h.Media + ".__") || File.Exists(h.Project + ".__"));
                    // An import that failed to move the media leaves a marker: the save point takes the media's place.
                    File.Move(h.Media, h.Media + ".__");
                    WriteProject(h.Project + ".__", "Before import", 0);
                    // The ".move" marker makes the restore report an import error instead of the
                    // save-point message.
                    File.WriteAllText(h.Media + ".move", "");
                    h.Click("mnuCompress");
                    Assert.True(d.Saw("Move file error during import!"));
                    Assert.Equal(70000, FsApi.GetLength(h.Media));
                    Assert.Equal("Before import", Load(h).Title);
                    Assert.False(File.Exists(h.Media + ".move") || File.Exists(h.Media + ".__"));
                    // The save-point message still appears only once, from the first restore.
                    Assert.Equal(1, d.Seen.Count(s => s.Contains("restored to the most recent save point")));
                    // Compress still runs after each restore.
                    Assert.Equal(2, Logged().Count(l => l == "fsTool.exe compress " + Quoted(h.Folder)));
                }
            });
        }

        [Fact]
        public void ConfigureMakesTheProjectFolderThatTheSettingsOpen()
        {
            Ui.Run(() =>
            {
                // The Host is made with the videoSize setting, which Configure copies into the new
                // project.
                using (Host h = new Host("videoSize", "800x600"))
                using (Dialogs d = Answer())
                {
                    h.Click("mnuConfigure");
                    ProjectFsp fsp = Load(h);
                    Assert.Equal("800x600", fsp.VideoSize);
                    // Configure also writes an audio bitrate of "32" into the project.
                    Assert.Equal("32", fsp.AudioBitrate);
                    Assert.True(File.Exists(Path.Combine(h.Folder, "index.html")));
                    Assert.True(File.Exists(Path.Combine(h.Folder, "photo.gif")));
                    // project.fsp and no media.fs yet: the settings still open.
                    foreach (string id in SettingCommands)
                    {
                        h.Click(id);
                    }
                    // The first frmConfig comes from the earlier mnuConfigure click, and the loop
                    // adds frmConfig, frmDevice and frmConfigTemplate.
                    Assert.Equal(new[] { "frmConfig", "frmConfig", "frmDevice", "frmConfigTemplate" }, d.Seen.Select(s => s.Split('|')[0]));
                    Assert.False(File.Exists(h.Media));
                }
            });
        }

        [Fact]
        public void ProjectIsReadBackFromTheMediaAndItsVersionChecked()
        {
            Ui.Run(() =>
            {
                using (Host h = new Host())
                using (Dialogs d = Answer())
                {
                    // Preview embeds the saved project in the media; the next command reads it back over project.fsp.
                    h.WriteMedia(60000, 1024, 768);
                    h.Click("mnuPreview");
                    Assert.True(Ui.Wait(() => Host.Tools() != "", 10000));
                    // project.fsp is made stale on purpose: if the next command reads the copy
                    // from the media, the title comes back.
                    File.WriteAllText(h.Project, File.ReadAllText(h.Project).Replace("Sample Deck", "Stale"));
                    h.Click("mnuCompress");
                    Assert.Equal("Sample Deck", Load(h).Title);
                    // A media without a copy: project.fsp is read as it stands.
                    h.WriteMedia(60000, 1024, 768);
                    SetVersion(h, "9.0.0.0");
                    h.Click("mnuCompress");
                    Assert.True(d.Saw("Incompatible project version! Please upgrade your EverCam!"));
                    // "x.0" cannot be parsed as a version at all.
                    SetVersion(h, "x.0");
                    h.Click("mnuCompress");
                    Assert.True(d.Saw("Unrecognized project version!"));
                    // Neither bad version reaches fsTool, so only the first compress is logged.
                    Assert.Single(Logged(), l => l.StartsWith("fsTool.exe"));
                    // A temp file left by a recording that did not stop: the whole media is verified, the temp folder removed.
                    SetVersion(h, "8.0.0.0");
                    Directory.CreateDirectory(h.Media + "._tmp");
                    // An empty temp file from an unfinished recording is enough for compress to
                    // verify the media and delete the "._tmp" folder.
                    File.WriteAllText(Path.Combine(h.Media + "._tmp", "media.rec.tmp"), "");
                    h.Click("mnuCompress");
                    Assert.False(Directory.Exists(h.Media + "._tmp"));
                    // Two compress lines: the one before the version tests and this one.
                    Assert.Equal(2, Logged().Count(l => l == "fsTool.exe compress " + Quoted(h.Folder)));
                }
            });
        }

        [Fact]
        public void RecordingWaitsForAnEditorTouchedWithin10Seconds()
        {
            Ui.Run(() =>
            {
                // An editor touch 5 seconds ago counts as the project being edited.
                using (Host h = new Host("touchTime", Stamp(-5)))
                {
                    h.Select(1);
                    using (Dialogs d = Dialogs.Accept())
                    {
                        h.Click("rec");
                        // The message comes while recording starts, so the test waits for it.
                        Assert.True(Ui.Wait(() => d.Saw("The project is being edited.")));
                        // The show is ended without recording: the test expects no recording and
                        // no media afterwards.
                        Assert.True(Ui.Wait(() => h.App.Show == null));
                    }
                    Assert.False(Global.IsRecording);
                    Assert.False(File.Exists(h.Media));
                    // 15 seconds old, or in the future (a clock set back): not editing.
                    foreach (int seconds in new[] { -15, 60 })
                    {
                        // The touch time is rewritten in the registry before each recording, so
                        // each one sees only its own stamp.
                        FsRegistry.SaveSetting("configure", "touchTime", Stamp(seconds));
                        h.StartRecording(1);
                        h.StopRecording();
                    }
                    Assert.True(File.Exists(h.Media));
                }
            });
        }

        // A started program runs to its end; a question gets "question", a message OK, the add-in's forms Cancel.
        private static Dialogs Answer(DialogResult question = DialogResult.Yes)
        {
            // frmExecCmd gets None, which lets the started program run to its end. Any other form
            // that is not a message box gets Cancel. A message box whose text has "?" gets the
            // given answer, and any other message box gets OK.
            return new Dialogs(f => f is frmExecCmd ? DialogResult.None
                : f.GetType().Name != "MessageBoxForm" ? DialogResult.Cancel
                : Dialogs.TextOf(f).Contains("?") ? question : DialogResult.OK);
        }

        // A path as the stand-in tools log it: the test folder's name has a space.
        private static string Quoted(string path)
        {
            return "\"" + path + "\"";
        }

        private static string[] Logged()
        {
            // Both CR and LF split the log and empty pieces are dropped, so an empty log gives an
            // empty array.
            return Host.Tools().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static ProjectFsp Load(Host h)
        {
            ProjectFsp fsp = new ProjectFsp();
            // Load reports failure as false, so an unreadable project fails the test here.
            Assert.True(fsp.Load(h.Project));
            return fsp;
        }

        /// <summary>
        /// Each position becomes a "Slide" index in order, and a fixed photo and template fill the
        /// rest. The checks on index length use this duration and these positions, not the media's
        /// own length.
        /// </summary>
        private static void WriteProject(string path, string title, int duration, params int[] positions)
        {
            ProjectFsp fsp = new ProjectFsp();
            fsp.Title = title;
            fsp.Duration = duration;
            fsp.PhotoFile = "photo.gif";
            fsp.Template = "default";
            foreach (int pos in positions)
            {
                fsp.IndexList.Add(new FspIndex("Slide", pos, "", "", ""));
            }
            fsp.Save(path);
        }

        private static void SetVersion(Host h, string version)
        {
            // Only the version attribute of the project element is changed, and the rest of the
            // file is kept as it is.
            File.WriteAllText(h.Project, Regex.Replace(File.ReadAllText(h.Project), "<project version=\"[^\"]*\"", "<project version=\"" + version + "\""));
        }

        // The editor's touch time, in the form IsEditorTouching parses.
        private static string Stamp(int seconds)
        {
            return DateTime.Now.AddSeconds(seconds).ToString("yyyy/M/d HH:mm:ss", CultureInfo.InvariantCulture);
        }

        // The evaluation began "daysUsed" days ago for the body; the stored dates and Global.IsExpired are put back after.
        private static void WithEvaluation(int daysUsed, Action body)
        {
            // These evaluation dates are per user and shared with everything else in the process,
            // so they are restored even if the body throws.
            const string path = "Software\\SymeRex\\EverCam\\evaluation";
            string[] names = { "firstUse", "lastUse" };
            object[] saved;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path))
            {
                // A value that was missing is saved as null, and restoring deletes it instead of
                // writing it back.
                saved = names.Select(n => key.GetValue(n)).ToArray();
                key.SetValue("firstUse", DateTime.Today.AddDays(-daysUsed).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                key.SetValue("lastUse", DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            }
            // IsExpired is restored after the body because the commands under test can set it from
            // the changed dates.
            bool expired = Global.IsExpired;
            try
            {
                body();
            }
            finally
            {
                Global.IsExpired = expired;
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path))
                {
                    for (int i = 0; i < names.Length; i++)
                    {
                        if (saved[i] == null)
                        {
                            key.DeleteValue(names[i], false);
                        }
                        else
                        {
                            key.SetValue(names[i], saved[i]);
                        }
                    }
                }
            }
        }
    }
}
