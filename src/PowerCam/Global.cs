/*
 * Holds the program's shared recording state and the helpers that prepare a project, size the
 * capture area and drive the native encoder. Before recording, the usual path is PowerCamInit,
 * then InitProjectFolder to load or create the working folder, then InitEncoder/CheckSystemEnv to
 * choose the monitor and fill the Cap* fields, then StartHook to subclass a window and route its
 * messages to MyWindowProc, then StartEncoder. StopEncoder, and then StopHook, take the same steps
 * back. Nearly all state lives in public static fields that these methods write and other forms
 * read. A 3-second timer polls encoder state and calls the F12Stop delegate when recording fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using Microsoft.Win32;
using PowerCam.VB;

namespace PowerCam
{
    // For global variable
    public static class Global
    {
        public const string PRODUCT_NAME = "EverCam";
        public const int PRODUCT_MAJOR_VERSION = 8;
        public const int PRODUCT_MINOR_VERSION = 0;
        /// <summary>
        /// The old and current project file extensions. DOT_PROJECT_FILE_EXTENSION is what
        /// InitProjectFolder strips from a new project's title.
        /// </summary>
        public const string OLD_PROJECT_FILE_EXTENSION = "fsp";
        public const string DOT_OLD_PROJECT_FILE_EXTENSION = "." + OLD_PROJECT_FILE_EXTENSION;
        public const string PROJECT_FILE_EXTENSION = "ecm";
        public const string DOT_PROJECT_FILE_EXTENSION = "." + PROJECT_FILE_EXTENSION;
        /// <summary>
        /// While a recording is running, this folder name is appended directly to
        /// SingleProjectFile. For a project file C:\p\a.ecm the scratch file is
        /// C:\p\a.ecm._tmp\media.rec.tmp. StartEncoder writes it and StopEncoder deletes it, so if
        /// it is still there on load, InitProjectFolder runs its recovery branch.
        /// </summary>
        public const string RECORD_TMP_FOLDER = "._tmp";
        public const string RECORD_TMP_FILE_NAME = RECORD_TMP_FOLDER + "\\" + "media.rec.tmp";
        public const double DEFAULT_QUALITY_BITRATE_FACTOR = 0.00153;
        /// <summary>
        /// A byte limit compared in CheckMediaSize against the current media length plus any
        /// expected growth. It is just under 2^31, so it still fits in an int.
        /// </summary>
        public const int MAX_EXPORT_MP4_SIZE = 1932735283;
        public const int DEFAULT_DPI_X = 96;
        public const int DEFAULT_DPI_Y = 96;
        /// <summary>
        /// Windows versions coded as major*10+minor, the form GetWinVersion returns: 6.3 becomes 63
        /// and 5.1 becomes 51. Other code compares WinVersion against these with &lt; and &gt;=.
        /// </summary>
        public const int WIN_8POINT1_VERSION = 63;
        public const int WIN_8_VERSION = 62;
        public const int WIN_7_VERSION = 61;
        public const int WIN_VISTA_VERSION = 60;
        public const int WIN_XP_VERSION = 51;
        public const int WIN_2000_VERSION = 50;
        /// <summary>
        /// Backup names for the media file and project.fsp. Each starts with a backslash, so it is
        /// appended to a folder path with no separator added. RestoreIfBakExists moves them back.
        /// </summary>
        public const string MEDIA_BAK = "\\" + "media.fs" + ".__";
        public const string PROJECT_BAK = "\\" + "project.fsp" + ".__";

        public const int FreePowerCam = 0;

        /// <summary>
        /// Runs during type initialization, before the static constructor body. It is therefore set
        /// before any other member of Global can be used.
        /// </summary>
        public static int WinVersion = GetWinVersion();
        /// <summary>
        /// Read from the 64-bit registry view path first. The static constructor retries the plain
        /// path when this comes back empty.
        /// </summary>
        public static string AppPath = FsRegistry.Read(Registry.LocalMachine, "SOFTWARE\\Wow6432Node\\SymeRex\\EverCam", "Install_Dir");
        /// <summary>
        /// Filled by PowerCamInit as the user's application-data folder plus \PowerCam, or the TEMP
        /// folder plus \PowerCam when application data is missing. It stays null until PowerCamInit
        /// runs.
        /// </summary>
        public static string MyAppData;
        /// <summary>
        /// When set to "PPT", many methods change course: capture is sized to the slide, masks are
        /// drawn, the hook flag is changed and registry tokens are written. Any other value gets
        /// the plain screen recorder paths.
        /// </summary>
        public static string Recorder;
        public static string MsgTitle = PRODUCT_NAME;
        /// <summary>
        /// When true, StopEncoder tags the recorded project file through FsApi.SetFreeTag.
        /// </summary>
        public static bool IsExpired;
        public static int VKey;
        public static bool RegMp4;
        /// <summary>
        /// Decides whether pen messages in MyWindowProc draw into the recording or are passed on
        /// through SendPenOp.
        /// </summary>
        public static bool IsRecording;
        public static bool DoEncoding;
        /// <summary>
        /// The latest volume level, taken from wParam of the volume message in MyWindowProc and
        /// read by LowVolDetect, which treats values above 5 as loud enough.
        /// </summary>
        public static int RecVol;
        /// <summary>
        /// Counts LowVolDetect calls in a row that had low volume. It is reset by loud input, by
        /// showing the warning form and by StopEncoder.
        /// </summary>
        public static short LVDTimes = 0;
        public static frmVolMsg frmVolMsgObj = null; // Low Volume Detect Msg Form
        /// <summary>
        /// The slide show's width and height, used only as an aspect ratio in CalCapSizeForPPT.
        /// Both must be non-zero before CheckSystemEnv runs for the "PPT" recorder.
        /// </summary>
        public static int PresWidth;
        public static int PresHeight;
        /// <summary>
        /// Physical pixel size of the recording monitor, set by CheckSystemEnv through GetScrnRect.
        /// </summary>
        public static int ScreenWidth;
        public static int ScreenHeight;
        /// <summary>
        /// The capture rectangle passed to FsApi.SetCaptureArea. Width and height are kept to
        /// multiples of 4. Right and Bottom are inclusive, so Right = Left + Width - 1.
        /// </summary>
        public static int CapWidth;
        public static int CapHeight;
        public static int CapLeft;
        public static int CapTop;
        public static int CapRight;
        public static int CapBottom;
        /// <summary>
        /// Filled by GetScrnInfo with the monitor's largest mode and a recommended mode.
        /// DiffResWarning reads the recommended size.
        /// </summary>
        public static ScreenInfo ScrnInfo;
        /// <summary>
        /// Reused black-out forms on either side of a slide that does not fill the screen. They are
        /// created once in the static constructor, and each later recording only moves and shows
        /// them.
        /// </summary>
        public static frmMask[] frmMaskObj = new frmMask[2]; // 0: for left mask, 1: for right mask
        public static RecMode RecAreaMode;
        /// <summary>
        /// SingleProjectFile is the one packed project file. ProjectFolder is the working folder
        /// unpacked from it, holding project.fsp, icons, photo and template files.
        /// SingleProjectFolder is the folder checked for write access and free space.
        /// </summary>
        public static string SingleProjectFile;
        public static string SingleProjectFolder;
        public static string ProjectFolder;
        /// <summary>
        /// The loaded project settings. InitProjectFolder loads them from
        /// ProjectFolder\project.fsp, and StartEncoder and FspSaveInSingleProj save them back.
        /// </summary>
        public static ProjectFsp Fsp = new ProjectFsp();

        // Window proc
        public static WndProcDelegate pMyWindowProc = new WndProcDelegate(MyWindowProc);
        /// <summary>
        /// pMyWindowProc, just above, keeps the delegate passed to SetWindowLong in a static field,
        /// so the garbage collector does not reclaim it while native code still holds the pointer.
        /// SrcWndProc stores the window procedure that FSubClass replaced, so PUnSubClass can put
        /// it back and MyWindowProc can forward unhandled messages to it.
        /// </summary>
        public static IntPtr SrcWndProc = IntPtr.Zero;

        // Hot key
        public static HotkeyAction F12Stop = null;
        /// <summary>
        /// These delegates start null and must be assigned before StartHook and StartEncoder.
        /// MyWindowProc and the noop timer call them with no null check.
        /// </summary>
        public static HotkeyAction F8SwitchPenColor = null;
        public static HotkeyAction LMB_Drawing = null;
        public static SendPenOperationMessage SendPenOp = null;
        public static JudgingDelegate IsSlideShowRunning = null;

        public static bool DoF12Run = false; // prevent re-entry
        public static bool DoHook = false; // to avoid usnistallmessagehook twice at MyWindowProc, MarkTo, and frmMainBar.Exit

        /// <summary>
        /// The monitor chosen by CheckSystemEnv from the slide show window position. The later
        /// re-reads of screen size during capture sizing use this handle.
        /// </summary>
        public static IntPtr hRecMonitor;
        /// <summary>
        /// Created on the first StartEncoder and set back to null by StopEncoder. The next
        /// StartEncoder then builds a new one.
        /// </summary>
        private static System.Timers.Timer m_SendNoopTimer = null;

        static Global()
        {
            // 32-bit Windows has no Wow6432Node: the installer's key is then SOFTWARE\SymeRex\EverCam.
            if (AppPath == "") AppPath = FsRegistry.Read(Registry.LocalMachine, "SOFTWARE\\SymeRex\\EverCam", "Install_Dir");
            // Both masks are built when the type is first touched, so frmMaskObj[0] and [1] are
            // never null for InitEncoder, CheckSystemEnv and StopEncoder.
            frmMaskObj[0] = new frmMask();
            frmMaskObj[1] = new frmMask();
        }

        /// <summary>
        /// Returns the Windows version as major*10+minor. VerifyVersionInfo first asks whether the
        /// system is at least 6.3. If so, it returns 63 and never calls GetVersionEx, which can
        /// report 6.2 on newer systems to processes not declared compatible with them. Otherwise
        /// GetVersionEx supplies the numbers, so Windows 7 (6.1) gives 61.
        /// </summary>
        public static int GetWinVersion()
        {
            OSVERSIONINFOEX osvi = new OSVERSIONINFOEX();
            // The size field has to be set before the structure is passed to the API, which uses
            // it to recognise the layout.
            osvi.dwOSVersionInfoSize = Marshal.SizeOf(osvi);

            osvi.dwMajorVersion = 6;
            osvi.dwMinorVersion = 3;

            // Both major and minor are checked with greater-or-equal. VerifyVersionInfo compares
            // them in order, so a higher major passes whatever the minor is.
            ulong dwlConditionMask = WinApi.VerSetConditionMask(0, (uint)VER.VER_MINORVERSION, VER.VER_GREATER_EQUAL);
            dwlConditionMask = WinApi.VerSetConditionMask(dwlConditionMask, (uint)VER.VER_MAJORVERSION, VER.VER_GREATER_EQUAL);

            if (WinApi.VerifyVersionInfo(ref osvi, (uint)(VER.VER_MAJORVERSION | VER.VER_MINORVERSION), dwlConditionMask))
            {
                return WIN_8POINT1_VERSION;
            }
            else
            {
                OSVersionInfo osVersion = new OSVersionInfo();
                osVersion.dwOSVersionInfoSize = Marshal.SizeOf(osVersion);
                WinApi.GetVersionEx(osVersion);

                // Check for major.minor: 5.0 = Win 2000, 5.1 = XP, 6.0 = Vista /Win2008 server, 6.1 = Win 7
                return osVersion.dwMajorVersion * 10 + osVersion.dwMinorVersion;
            }
        }

        /// <summary>
        /// Fills a MAX_PATH-sized buffer with the system folder path. If the call fails, the string
        /// may come back empty.
        /// </summary>
        public static string GetSystemDirectory()
        {
            StringBuilder sb = new StringBuilder(260);
            WinApi.SHGetSpecialFolderPath(IntPtr.Zero, sb, (int)ShFolder.CSIDL_SYSTEM, false);
            return sb.ToString();
        }

        public static bool Is64bitApp()
        {
            if (IntPtr.Size == 8)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Appends one line to a fixed log file under c:\temp and creates the folder first when
        /// needed. A failure to write is not caught and reaches the caller.
        /// </summary>
        public static void log(string str)
        {
            if (!Directory.Exists("c:\\temp"))
                Directory.CreateDirectory("c:\\temp");
            TextWriter tW = new StreamWriter("c:\\temp\\powercam_log.txt", true);
            tW.WriteLine(str);
            tW.Close();
        }

        /// <summary>
        /// Makes sure the TEMP folder exists and then builds MyAppData under application data. When
        /// the application-data folder is missing, it falls back to TEMP, which was created just
        /// before.
        /// </summary>
        public static void PowerCamInit()
        {
            string tempPath = Environment.GetEnvironmentVariable("Temp");
            if (!System.IO.Directory.Exists(tempPath))
            {
                System.IO.Directory.CreateDirectory(tempPath);
            }
            MyAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!System.IO.Directory.Exists(MyAppData))
            {
                MyAppData = tempPath;
            }
            MyAppData += "\\PowerCam";
            if (!System.IO.Directory.Exists(MyAppData))
            {
                System.IO.Directory.CreateDirectory(MyAppData);
            }
        }

        /// <summary>
        /// Writes the document as tab-indented XML to a new temporary file and only then copies it
        /// over dstFileName. The destination is replaced only after the whole document has been
        /// serialised. Any failure deletes the temporary file and returns false without raising.
        /// </summary>
        public static bool FsXmlSave(XmlDocument srcDoc, string dstFileName)
        {
            string tmpFileName = null;
            try
            {
                // GetTempFileName creates an empty, uniquely named file, which the writer then
                // overwrites.
                tmpFileName = System.IO.Path.GetTempFileName();
                using (XmlTextWriter w = new XmlTextWriter(tmpFileName, null))
                {
                    w.Formatting = Formatting.Indented;
                    w.IndentChar = '\t';
                    w.Indentation = 1;
                    srcDoc.WriteTo(w);
                    w.Flush();
                }
                System.IO.File.Copy(tmpFileName, dstFileName, true);
                System.IO.File.Delete(tmpFileName);
                return true;
            }
            catch
            {
                if (tmpFileName != null) System.IO.File.Delete(tmpFileName);
                return false;
            }

        }

        /// <summary>
        /// Moves by copy-then-delete, so an existing dst is overwritten. If the copy succeeds but
        /// the delete fails, dst exists, src remains, and false is returned. With isSilentMode
        /// false, failures also show a message box.
        /// </summary>
        public static bool FsMoveFile(string src, string dst, bool isSilentMode = true)
        {
            if (!System.IO.File.Exists(src))
            {
                if (!isSilentMode)
                {
                    MessageBox.Show("Move File Error: The source file " + src + " does not exist");
                }
                return false;
            }
            try
            {
                System.IO.File.Copy(src, dst, true);
                System.IO.File.Delete(src);
                return true;
            }
            catch (Exception ex)
            {
                if (!isSilentMode)
                {
                    MessageBox.Show("Move File Error: " + ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Returns true when the file is gone afterwards, including when it never existed. It
        /// returns false only if the delete throws.
        /// </summary>
        public static bool FsDeleteFile(string path)
        {
            try
            {
                if (System.IO.File.Exists(path)) System.IO.File.Delete(path);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Leaves an empty folder at path: any existing folder there is first deleted with
        /// everything in it, then created again. errorType records the step that was running when
        /// an exception was thrown, and that step picks the localized message when isSilentMode is
        /// false.
        /// </summary>
        public static bool FsCreateFolder(string path, bool isSilentMode = true)
        {
            int errorType = 3; // 1: parent folder not exists. 2: delete folder failed. 3: create folder failed. 0: no error  
            try
            {
                if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(path)))
                {
                    errorType = 1;
                }
                if (System.IO.Directory.Exists(path))
                {
                    errorType = 2;
                    System.IO.Directory.Delete(path, true);
                }
                errorType = 3;
                System.IO.Directory.CreateDirectory(path);
                // Success is confirmed by checking for the folder again, not by the absence of an
                // exception. errorType stays 3 if the folder is still missing.
                if (System.IO.Directory.Exists(path)) errorType = 0;
            }
            catch
            { }
            if (errorType == 0)
            {
                return true;
            }
            if (!isSilentMode)
            {
                string msg = "";
                switch (errorType)
                {
                    case 1:
                        msg = Lang.GetResource("frmCommon", "msgParentFolderNotExist", "");
                        msg = msg.Replace("%s", path);
                        break;
                    case 2:
                        msg = Lang.GetResource("frmCommon", "msgDeleteFolder", "");
                        break;
                    case 3:
                        msg = Lang.GetResource("frmCommon", "msgCreateFolder", "");
                        msg = msg.Replace("%s", System.IO.Path.GetDirectoryName(path));
                        break;
                }
                MessageBox.Show(msg);
            }
            return false;
        }

        /// <summary>
        /// Wraps FileSystem.CopyFolder and turns any exception into a false return. Callers such as
        /// CopyTemplate ignore that result.
        /// </summary>
        public static bool FsCopyFolder(string src, string dst, bool overwrite = true)
        {
            try
            {
                FileSystem.CopyFolder(src, dst, overwrite);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes recursively when the folder exists. A missing folder counts as success, and only
        /// an exception gives false.
        /// </summary>
        public static bool FsDeleteFolder(string path)
        {
            try
            {
                if (System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.Delete(path, true);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        // Get the interval between 2 tick count
        // This function won't be affected by the overflow of tick count(due to more than 49.7 require running time)
        public static int fsTickDiff(int tickCount1, int tickCount2)
        {
            // Returns the milliseconds from tickCount1 to tickCount2. In the normal case the later
            // tick minus the earlier one: 1000 to 61000 gives 60000. When the first value is
            // larger, the count is taken as wrapped, and the result is int.MaxValue minus the
            // first value plus the second.
            if (tickCount1 <= tickCount2)
            {
                return (tickCount2 - tickCount1);
            }
            else
            {
                return (int.MaxValue - tickCount1 + tickCount2);
            }
        }

        public static bool IsAppTouching(string fsAppName)
        {
            // The stored touch time is an Environment.TickCount written by StartEncoder. The app
            // counts as active when that was under 60 seconds ago. A stored "0", written by
            // StopEncoder, gives a difference equal to the current tick count, so that is true
            // only in the first minute after boot.
            int lastTouchTime = System.Convert.ToInt32(FsRegistry.GetSetting("tokens\\" + fsAppName, "touchtime", "0"));
            if (fsTickDiff(lastTouchTime, System.Environment.TickCount) < 60000) return true;
            return false;
        }

        /// <summary>
        /// Tests write access by creating and deleting an empty file with a random name inside
        /// path. Any exception, including one for a missing folder, gives false.
        /// </summary>
        public static bool FolderWritable(string path)
        {
            try
            {
                string filePath;
                do
                {
                    // This builds a fresh random name inside the target folder. The loop retries
                    // until no file with that name exists.
                    filePath = path + "\\" + System.IO.Path.GetRandomFileName();
                } while (System.IO.File.Exists(filePath));
                StreamWriter sw = System.IO.File.CreateText(filePath);
                sw.Close();
                System.IO.File.Delete(filePath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Runs attrib -R on every file and subfolder below folderPath (/S /D) in a hidden window
        /// and waits for it to finish. It returns true whenever the folder exists, even if the
        /// process could not start.
        /// </summary>
        public static bool FsSetAttr(string folderPath)
        {
            if (!System.IO.Directory.Exists(folderPath))
            {
                return false;
            }
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
            startInfo.FileName = "attrib.exe";
            startInfo.UseShellExecute = true;
            startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            startInfo.Arguments = "-R \"" + folderPath + "\\*\" /S /D";
            try
            {
                using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(startInfo))
                {
                    process.WaitForExit();
                }
            }
            catch { }
            return true;
        }

        /// <summary>
        /// Starts the program's own executable from AppPath with -regpath and the quoted path,
        /// hidden, and waits for it to exit. Start failures are swallowed.
        /// </summary>
        public static void RegisterEcmPath(string strEcmPath)
        {
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
            startInfo.FileName = AppPath + "\\EverCam.exe";
            startInfo.UseShellExecute = true;
            startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            startInfo.Arguments = "-regpath \"" + strEcmPath + "\"";
            try
            {
                using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(startInfo))
                {
                    process.WaitForExit();
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns free space in whole megabytes for the drive letter at the start of path: 5 GiB
        /// free gives 5120. Paths starting with \\ return 101 without a check, which is just above
        /// the 100 MB minimum in InitProjectFolder.
        /// </summary>
        public static long FreeSpace(string path)
        {
            if (path.Length >= 2 && path.Substring(0, 2) == "\\\\")
            {
                return 101;// network drive
            }
            // Only the first character is used as the drive name, so the path must begin with a
            // drive letter.
            System.IO.DriveInfo info = new System.IO.DriveInfo(path.Substring(0, 1));
            return info.TotalFreeSpace / (1024 * 1024);
        }

        /// <summary>
        /// Accepts fixed and other local drive types and rejects removable, network and CD-ROM
        /// drives. A path whose drive cannot be read is also rejected. On rejection it shows a
        /// localized message with %s replaced by projFolder and returns false.
        /// </summary>
        public static bool CheckDriveType(string projFolder)
        {
            // This function is to check the project path but not be called while 
            //     creating new project and file dialog open(saving exe/pptx/swf/mp4).
            bool isLocalDrive = true;
            try
            {
                System.IO.DriveInfo drv = new System.IO.DriveInfo(projFolder.Substring(0, 1));
                if (drv.DriveType == System.IO.DriveType.Removable || drv.DriveType == System.IO.DriveType.Network || drv.DriveType == System.IO.DriveType.CDRom)
                {
                    isLocalDrive = false;
                }
            }
            catch
            {
                isLocalDrive = false;
            }
            if (!isLocalDrive)
            {
                string msg = Lang.GetResource("frmMainBar", "msgDriveType", "");
                // For the "PPT" recorder, the message suffix depends on whether the project folder
                // already exists. Other recorders always get the plain move-the-project text.
                if (Recorder == "PPT")
                {
                    // "Cannot run %p on removable or network drives or CD-ROM.\r\nPlease move PowerPoint to:\r\n" + %s  
                    if (Directory.Exists(projFolder))
                    {
                        msg += Lang.GetResource("frmPPT", "msgDriveTypeMovePPTwithFolder", "");
                    }
                    else
                    {
                        msg += Lang.GetResource("frmPPT", "msgDriveTypeMovePPT", "");
                    }
                }
                else
                {
                    // "Cannot run %p on removable or network drives or CD-ROM.\r\nPlease move the project to:\r\n" + %s
                    msg += Lang.GetResource("frmMainBar", "msgDriveTypeMove", "");
                }
                msg = msg.Replace("%s", projFolder);
                MessageBox.Show(msg);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when the media file is missing or its length plus extSize stays within
        /// MAX_EXPORT_MP4_SIZE. Otherwise it shows the current size in GiB. For example, a
        /// 2,000,000,000-byte file is shown as 1.86.
        /// </summary>
        public static bool CheckMediaSize(string mediaPath, long extSize = 0)
        {
            if (!File.Exists(mediaPath))
                return true;
            FileInfo fi = new FileInfo(mediaPath);
            long newSize = fi.Length + extSize;
            if (newSize > MAX_EXPORT_MP4_SIZE)
            {
                float curFileSize = (float)((double)fi.Length / (1024 * 1024 * 1024));
                string msg = Lang.GetResource("frmMainBar", "msgMaxFsSize", "");
                // "Cannot continue to record since the project will exceed the maximum FS file size limitation (2GB).\rPlease save the project immediately. Current FS file size: %s GB"
                msg = msg.Replace("%s", curFileSize.ToString("0.##"));
                MessageBox.Show(msg, MsgTitle);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows a status form while the native verify call blocks, then closes it. verifyWholeFile
        /// picks the slower full check. A zero result from FsApi means the file failed and shows
        /// the verify-error message. A missing file fails before any status form appears.
        /// </summary>
        public static bool VerifyFile(string fsFileName, bool verifyWholeFile = false)
        {
            if (!System.IO.File.Exists(fsFileName))
            {
                MessageBox.Show("File \"" + fsFileName + "\" not exists!");
                return false;
            }
            int iret;
            frmStatus frmStatus = null;
            if (verifyWholeFile)
            {
                frmStatus = new frmStatus(Lang.GetResource("frmCommon", "msgVerifyWholeProject", "Verifying whole project. Please wait."));
                frmStatus.Show();
                frmStatus.Refresh();
                iret = FsApi.verifyWholeFsFile(fsFileName);
            }
            else
            {
                frmStatus = new frmStatus(Lang.GetResource("frmCommon", "msgVerifyProject", "Verifying project ..."));
                frmStatus.Show();
                frmStatus.Refresh();
                iret = FsApi.verifyFsFile(fsFileName);
            }
            frmStatus.Close();
            if (iret == 0)
            {
                MessageBox.Show(Lang.GetResource("frmCommon", "msgVerifyProjectErr", "Verify project error!"), MsgTitle);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only CheckSystemEnv does the work here. On failure both mask forms are hidden, so a
        /// rejected setup does not leave a screen area covered.
        /// </summary>
        public static bool InitEncoder(float pptShowWindowLeft, float pptShowWindowTop)
        {
            if (!CheckSystemEnv(pptShowWindowLeft, pptShowWindowTop))
            {
                if (frmMaskObj[0].Visible)
                {
                    frmMaskObj[0].Hide();
                }
                if (frmMaskObj[1].Visible)
                {
                    frmMaskObj[1].Hide();
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Converts typographic points (1/72 inch) to pixels at the screen DC's logical DPI. For
        /// example, 720 points at 96 DPI gives 960 pixels, and at 144 DPI gives 1440. The fraction
        /// is truncated.
        /// </summary>
        public static int PointsToPixelsX(float points)
        {
            IntPtr hdc = WinApi.GetDC(IntPtr.Zero);
            int nLogPelsX = WinApi.GetDeviceCaps(hdc, WinApi.LOGPIXELSX);
            WinApi.ReleaseDC(IntPtr.Zero, hdc);
            return (int)(points * nLogPelsX / 72);
        }

        public static int PointsToPixelsY(float points)
        {
            IntPtr hdc = WinApi.GetDC(IntPtr.Zero);
            int nLogPelsY = WinApi.GetDeviceCaps(hdc, WinApi.LOGPIXELSY);
            WinApi.ReleaseDC(IntPtr.Zero, hdc);
            return (int)(points * nLogPelsY / 72);
        }

        public static bool CheckSystemEnv(float pptShowWindowLeft, float pptShowWindowTop)
        {
            // Color depth supported: 16bit, 24bit, 32bit 
            IntPtr hdc = WinApi.GetDC(IntPtr.Zero);
            // Only 16, 24 and 32 bits per pixel reach the monitor and capture setup. Any other
            // depth shows a message and returns false.
            int bitsPerPixel = WinApi.GetDeviceCaps(hdc, WinApi.BITSPIXEL);
            WinApi.ReleaseDC(IntPtr.Zero, hdc);
            switch (bitsPerPixel)
            {
                case 16:
                case 24:
                case 32:
                    // Get rec monitor
                    Point pptPt = new Point(PointsToPixelsX(pptShowWindowLeft), PointsToPixelsY(pptShowWindowTop));
                    // The slide show window's top-left corner is given in points and converted to
                    // pixels to pick the monitor. With MONITOR_DEFAULTTONULL, a point that lies on
                    // no monitor gives a zero handle and the check fails.
                    hRecMonitor = WinApi.MonitorFromPoint((POINT)pptPt, MonitorOptions.MONITOR_DEFAULTTONULL);
                    if (hRecMonitor == IntPtr.Zero)
                    {
                        MessageBox.Show(Lang.GetResource("monitor", "msgGetMonitorError", "Could not find selected monitor!"));
                        return false;
                    }

                    // Monitor resolution
                    ScreenWidth = GetScrnWidth(hRecMonitor);
                    // GetScrnWidth and GetScrnHeight return 0 when GetMonitorInfo fails, which is
                    // what this test catches. GetScrnInfo is called next to fill ScrnInfo for
                    // DiffResWarning.
                    ScreenHeight = GetScrnHeight(hRecMonitor);
                    if (ScreenWidth == 0 || ScreenHeight == 0)
                    {
                        MessageBox.Show("EverCam cannot get monitor resolution. Please report this error to EverCam developer.");
                        return false;
                    }

                    // Get monitor information
                    GetScrnInfo(hRecMonitor);

                    // For a non-empty existing project, the size of its last keyframe is read. A
                    // new recording can then be compared against what was already recorded.
                    bool isLastKfValid = false;
                    int lastKfWidth = 0;
                    int lastKfHeight = 0;
                    if (System.IO.File.Exists(SingleProjectFile) && FsApi.IsEmptyProject(SingleProjectFile) == 0)
                    {
                        isLastKfValid = true;
                        int lastKfPos = MediaFs.GetLastKeyframePos(SingleProjectFile, ProjectFolder);
                        FsApi.GetKeyframeDim(SingleProjectFile, lastKfPos, ref lastKfWidth, ref lastKfHeight);
                        // 1366 is rounded down to a multiple of 4, giving 1364, the same rounding
                        // the capture code applies to the screen width, so such a keyframe matches
                        // the full-screen capture size.
                        if (lastKfWidth == 1366)
                        { // EverCam Pro 6.3.3 (rel/su operation, the size of last frame equals to scrnWidth - 2)
                            lastKfWidth = 1364;
                        }
                    }

                    # region Set the capture region
                    // For the "PPT" recorder the capture size is worked out from the slide aspect.
                    // isInSldRgn is the stored "record the slide region only" choice. The branches
                    // below compare that size with the last keyframe, or for a new recording with
                    // a size limit, and may ask the user. After any dialog the monitor size is
                    // read again and the capture size is worked out afresh, in case the display
                    // mode changed in the meantime.
                    if (Recorder == "PPT") // ppt
                    {
                        string msg;
                        bool isInSldRgn = (FsRegistry.GetSetting("configure", "chkSldRgnOnly", "1") == "1");
                        CalCapSizeForPPT(ref CapWidth, ref CapHeight, ScreenWidth, ScreenHeight);
                        // Step1: Hint monitor resolution not enough
                        if (isLastKfValid)
                        {
                            // Slide-only with earlier frames: any size mismatch goes through
                            // DiffResWarning. Cancelling it aborts the setup.
                            if (isInSldRgn)
                            {
                                if (lastKfWidth != CapWidth || lastKfHeight != CapHeight)
                                {
                                    if (!DiffResWarning(lastKfWidth, lastKfHeight)) return false;
                                    if (ScreenWidth != GetScrnWidth(hRecMonitor) || ScreenHeight != GetScrnHeight(hRecMonitor))
                                    {
                                        ScreenWidth = GetScrnWidth(hRecMonitor);
                                        ScreenHeight = GetScrnHeight(hRecMonitor);
                                        CalCapSizeForPPT(ref CapWidth, ref CapHeight, ScreenWidth, ScreenHeight);
                                    }
                                }
                            }
                            else if (CapWidth != ScreenWidth - (ScreenWidth % 4) || CapHeight != ScreenHeight - (ScreenHeight % 4))
                            {
                                // Here the slide-fitted size differs from the 4-aligned full
                                // screen. The user is asked whether to keep only the slide region,
                                // and No switches to full-screen capture. This branch does not
                                // compare against the last keyframe.
                                msg = Lang.GetResource("frmPPT", "msgDiffRatio", "This presentation and the screen use different aspect ratios!\nDo you want to record only the region of the slide?");
                                if (MessageBox.Show(msg, Global.MsgTitle, MessageBoxButtons.YesNo) == DialogResult.No)
                                {
                                    CapWidth = ScreenWidth - (ScreenWidth % 4);
                                    CapHeight = ScreenHeight - (ScreenHeight % 4);
                                }
                            }
                            else if (lastKfWidth != CapWidth || lastKfHeight != CapHeight)
                            {
                                // The capture already equals the full screen here. If the old
                                // keyframes were also full screen, the values are simply kept.
                                // Otherwise the mismatch warning is shown and, after a mode
                                // change, the size is worked out again.
                                if (lastKfWidth == ScreenWidth - (ScreenWidth % 4) && lastKfHeight == ScreenHeight - (ScreenHeight % 4))
                                {
                                    CapWidth = ScreenWidth - (ScreenWidth % 4);
                                    CapHeight = ScreenHeight - (ScreenHeight % 4);
                                }
                                else
                                {
                                    if (!DiffResWarning(lastKfWidth, lastKfHeight)) return false;
                                    if (ScreenWidth != GetScrnWidth(hRecMonitor) || ScreenHeight != GetScrnHeight(hRecMonitor))
                                    {
                                        ScreenWidth = GetScrnWidth(hRecMonitor);
                                        ScreenHeight = GetScrnHeight(hRecMonitor);
                                        if (lastKfWidth == ScreenWidth - (ScreenWidth % 4) && lastKfHeight == ScreenHeight - (ScreenHeight % 4))
                                        {
                                            CapWidth = ScreenWidth - (ScreenWidth % 4);
                                            CapHeight = ScreenHeight - (ScreenHeight % 4);
                                        }
                                        else
                                        {
                                            CalCapSizeForPPT(ref CapWidth, ref CapHeight, ScreenWidth, ScreenHeight);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // No earlier frames: the only check is whether the capture is large. A
                            // large capture has more than 1366*768 = 1,049,088 pixels, or is wider
                            // than 1366 or taller than 800. For example, a 1920x1080 screen with a
                            // 16:9 slide gives 2,073,600 pixels, which brings up frmLargeCapSize.
                            if (isInSldRgn)
                            {
                                if (CapWidth * CapHeight > 1366 * 768 || CapWidth > 1366 || CapHeight > 800)
                                {
                                    if (frmLargeCapSize.ShowEx() == DialogResult.Cancel) return false;
                                    if (ScreenWidth != GetScrnWidth(hRecMonitor) || ScreenHeight != GetScrnHeight(hRecMonitor))
                                    {
                                        ScreenWidth = GetScrnWidth(hRecMonitor);
                                        ScreenHeight = GetScrnHeight(hRecMonitor);
                                        CalCapSizeForPPT(ref CapWidth, ref CapHeight, ScreenWidth, ScreenHeight);
                                    }
                                }
                            }
                            else
                            {
                                // When the slide and screen aspects differ, the user picks the
                                // region. Yes sets the local isInSldRgn so that a later re-read
                                // works out the slide-fitted size again. That choice is not stored
                                // in the registry.
                                if (CapWidth != ScreenWidth - (ScreenWidth % 4) || CapHeight != ScreenHeight - (ScreenHeight % 4))
                                {
                                    msg = Lang.GetResource("frmPPT", "msgDiffRatio", "This presentation and the screen use different aspect ratios!\nDo you want to record only the region of the slide?");
                                    if (MessageBox.Show(msg, Global.MsgTitle, MessageBoxButtons.YesNo) == DialogResult.No)
                                    {
                                        CapWidth = ScreenWidth - (ScreenWidth % 4);
                                        CapHeight = ScreenHeight - (ScreenHeight % 4);
                                    }
                                    else
                                    {
                                        isInSldRgn = true;
                                    }
                                }
                                if (CapWidth * CapHeight > 1366 * 768 || CapWidth > 1366 || CapHeight > 800)
                                {
                                    if (frmLargeCapSize.ShowEx() == DialogResult.Cancel) return false;
                                    if (ScreenWidth != GetScrnWidth(hRecMonitor) || ScreenHeight != GetScrnHeight(hRecMonitor))
                                    {
                                        ScreenWidth = GetScrnWidth(hRecMonitor);
                                        ScreenHeight = GetScrnHeight(hRecMonitor);
                                        if (isInSldRgn)
                                        {
                                            CalCapSizeForPPT(ref CapWidth, ref CapHeight, ScreenWidth, ScreenHeight);
                                        }
                                        else
                                        {
                                            CapWidth = ScreenWidth - (ScreenWidth % 4);
                                            CapHeight = ScreenHeight - (ScreenHeight % 4);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (Recorder == "PPT") // 20111206 cause ppt record area not change
                    {
                        RECT rcScrn = new RECT();
                        // "Full Screen" corresponds to the monitor cliprect
                        Global.GetScrnRect(hRecMonitor, ref rcScrn);
                        // Centres the capture inside the monitor rectangle. For a 1920x1080
                        // monitor at 0,0 and a 1440x1080 capture, CapLeft = 240 and CapRight = 240
                        // + 1440 - 1 = 1679.
                        Global.CapLeft = rcScrn.Left + (Global.ScreenWidth - Global.CapWidth) / 2;
                        Global.CapTop = rcScrn.Top + (Global.ScreenHeight - Global.CapHeight) / 2;
                        Global.CapRight = Global.CapLeft + Global.CapWidth - 1;
                        Global.CapBottom = Global.CapTop + Global.CapHeight - 1;

                        int maskLeft = 0, maskTop = 0, maskRight = 0, maskBottom = 0;
                        // A capture narrower than the 4-aligned screen gets left and right masks.
                        // A shorter one gets top and bottom masks. If it fills the screen, no mask
                        // is shown. Index 0 always takes the left or top part and index 1 the
                        // right or bottom part.
                        if (Global.CapWidth < Global.ScreenWidth - (Global.ScreenWidth % 4))
                        {
                            // Set frmMask left
                            maskLeft = rcScrn.Left; maskTop = rcScrn.Top; maskRight = Global.CapLeft; maskBottom = rcScrn.Bottom;
                            // The rectangle is in physical pixels, as GetScrnRect reports it on
                            // 8.1 and later. It is converted to logical units before being used as
                            // form bounds, so the mask lines up with the capture edge under DPI
                            // scaling.
                            Global.GetLogicalRect(ref maskLeft, ref maskTop, ref maskRight, ref maskBottom);
                            Global.frmMaskObj[0].SetBounds(maskLeft,
                                maskTop,
                                maskRight - maskLeft,
                                maskBottom - maskTop
                                );
                            Global.frmMaskObj[0].Show();
                            // Set frmMask right
                            maskLeft = Global.CapRight + 1; maskTop = rcScrn.Top; maskRight = rcScrn.Right; maskBottom = rcScrn.Bottom;
                            Global.GetLogicalRect(ref maskLeft, ref maskTop, ref maskRight, ref maskBottom);
                            Global.frmMaskObj[1].SetBounds(maskLeft,
                                maskTop,
                                maskRight - maskLeft,
                                maskBottom - maskTop
                                );
                            Global.frmMaskObj[1].Show();
                        }
                        else if (Global.CapHeight < Global.ScreenHeight - (Global.ScreenHeight % 4))
                        {
                            // Set frmMask up
                            maskLeft = rcScrn.Left; maskTop = rcScrn.Top; maskRight = rcScrn.Right; maskBottom = Global.CapTop;
                            // Top mask runs from the monitor top down to CapTop. The bottom mask
                            // below starts one pixel after the inclusive CapBottom.
                            Global.GetLogicalRect(ref maskLeft, ref maskTop, ref maskRight, ref maskBottom);
                            Global.frmMaskObj[0].SetBounds(maskLeft,
                                maskTop,
                                maskRight - maskLeft,
                                maskBottom - maskTop
                                );
                            Global.frmMaskObj[0].Show();
                            // Set frmMask bottom
                            maskLeft = rcScrn.Left; maskTop = Global.CapBottom + 1; maskRight = rcScrn.Right; maskBottom = rcScrn.Bottom;
                            Global.GetLogicalRect(ref maskLeft, ref maskTop, ref maskRight, ref maskBottom);
                            Global.frmMaskObj[1].SetBounds(maskLeft,
                                maskTop,
                                maskRight - maskLeft,
                                maskBottom - maskTop
                                );
                            Global.frmMaskObj[1].Show();
                        }
                    }
                    # endregion
                    return true;
                default:
                    MessageBox.Show("EverCam does not support " + bitsPerPixel + "bits color depth. (16, 24 or 32 bits are supported)");
                    return false;
            }
        }

        /// <summary>
        /// Shows warnings only for the "PPT" recorder and otherwise just returns true. If the old
        /// keyframes match the monitor's recommended mode, or the slide-fitted size at that mode,
        /// frmDiffCapSize is offered. Otherwise a Yes/No message is shown. Cancel or No returns
        /// false. %s1 receives the current capture size and %s2 the last keyframe size.
        /// </summary>
        private static bool DiffResWarning(int lastKfWidth, int lastKfHeight)
        {
            // "EverCam will use another screen resolution to resume your recording\n(the existing project was recorded at %s1, while for the moment we will record at %s2).\nTherefore, the recorded media will be blurred and shaky during playing.\nTo avoid such problems, please change the screen resolution to %s2 before recording."
            string msg = Lang.GetResource("frmCommon", "msgDiffRes", "");
            msg = msg.Replace("%s1", CapWidth.ToString() + "x" + CapHeight.ToString());
            msg = msg.Replace("%s2", lastKfWidth.ToString() + "x" + lastKfHeight.ToString());
            if (Recorder == "PPT")
            {
                if (lastKfWidth == ScrnInfo.rcmdWidth && lastKfHeight == ScrnInfo.rcmdHeight)
                {
                    if (frmDiffCapSize.ShowEx() == DialogResult.Cancel) return false;
                }
                else
                {
                    int tmpCapWidth = 0, tmpCapHeight = 0;
                    CalCapSizeForPPT(ref tmpCapWidth, ref tmpCapHeight, ScrnInfo.rcmdWidth, ScrnInfo.rcmdHeight);
                    if (lastKfWidth == tmpCapWidth && lastKfHeight == tmpCapHeight)
                    {
                        if (frmDiffCapSize.ShowEx() == DialogResult.Cancel) return false;
                    }
                    else
                    {
                        if (MessageBox.Show(msg, Global.MsgTitle, MessageBoxButtons.YesNo) == DialogResult.No) return false;
                    }
                }
            }
            return true;
        }

        /*
         * Calculate capture area for ppt, so entire slideshow can be recorded.
         * 
         */
        private static void CalCapSizeForPPT(ref int outCapWidth, ref int outCapHeight, int inScrnWidth, int inScrnHeight)
        {
            // Starts from the whole screen rounded down to multiples of 4, then shrinks the side
            // that is too long for the slide aspect. For example, on a 1366x768 screen with a
            // 960x540 slide, 1.7778 is less than 1.7786, so the width becomes 768*960/540 = 1365,
            // rounded down to 1364, and the height stays 768. Equal ratios leave the full
            // 4-aligned screen.
            float scrnRatio = (float)inScrnWidth / inScrnHeight;
            float pptRatio = (float)PresWidth / PresHeight;
            outCapWidth = inScrnWidth - (inScrnWidth % 4); // 20111128 make sure it is a multiple of 2(or 4)
            outCapHeight = inScrnHeight - (inScrnHeight % 4);
            if (pptRatio > scrnRatio)
            {
                outCapHeight = inScrnWidth * PresHeight / PresWidth;
                outCapHeight = outCapHeight - (outCapHeight % 4);
            }
            else if (pptRatio < scrnRatio)
            {
                outCapWidth = inScrnHeight * PresWidth / PresHeight;
                outCapWidth = outCapWidth - (outCapWidth % 4);
            }
        }

        /// <summary>
        /// Changes the monitor's display mode to the given width and height. Only those two fields
        /// are marked in dmFields, so depth and refresh rate stay as they are. The flag value 1 is
        /// CDS_UPDATEREGISTRY, which also stores the mode. A zero handle passes a null device name,
        /// and failure to read monitor info returns silently.
        /// </summary>
        public static void ApplyRes(IntPtr hMonitor, int scrnWidth, int scrnHeight)
        {
            try
            {
                string szDevice;
                if (hMonitor == IntPtr.Zero)
                {
                    szDevice = null;
                }
                else
                {
                    MONITORINFOEX mix = new MONITORINFOEX();
                    mix.szDevice = new string(new char[32]);
                    mix.cbSize = Marshal.SizeOf(mix);
                    if (!WinApi.GetMonitorInfo(hMonitor, ref mix))
                        return;
                    else
                        szDevice = mix.szDevice;
                }
                DEVMODE devmode = new DEVMODE();
                devmode.dmFields = WinApi.DM_PELSWIDTH | WinApi.DM_PELSHEIGHT;
                devmode.dmPelsWidth = scrnWidth;
                devmode.dmPelsHeight = scrnHeight;
                devmode.dmSize = Convert.ToInt16(Marshal.SizeOf(devmode));
                WinApi.ChangeDisplaySettingsEx(szDevice, ref devmode, IntPtr.Zero, 1, IntPtr.Zero);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Apply resolution");
            }
        }

        /// <summary>
        /// Reads the current mode of the default display. If that fails, it falls back to the mode
        /// saved in the registry. It returns false only when both reads fail, and leaves the
        /// outputs untouched in that case.
        /// </summary>
        public static bool GetPrimaryMonitorResolution(ref int nWidth, ref int nHeight)
        {
            DEVMODE devmode = new DEVMODE();
            devmode.dmDeviceName = new string(new char[32]);
            devmode.dmFormName = new string(new char[32]);
            devmode.dmSize = Convert.ToInt16(Marshal.SizeOf(devmode));
            int ret = WinApi.EnumDisplaySettings(null, WinApi.ENUM_CURRENT_SETTINGS, ref devmode);
            if (ret == 0)
            {
                ret = WinApi.EnumDisplaySettings(null, WinApi.ENUM_REGISTRY_SETTINGS, ref devmode);
                if (ret == 0)
                {
                    return false;
                }
            }
            nWidth = devmode.dmPelsWidth;
            nHeight = devmode.dmPelsHeight;
            return true;
        }

        /// <summary>
        /// Width of the monitor rectangle from GetScrnRect. When GetScrnRect fails, the rectangle
        /// stays all zero and 0 is returned.
        /// </summary>
        public static int GetScrnWidth(IntPtr hMonitor)
        {
            RECT cliprect = new RECT();
            GetScrnRect(hMonitor, ref cliprect);
            return cliprect.Right - cliprect.Left;
        }

        public static int GetScrnHeight(IntPtr hMonitor)
        {
            RECT cliprect = new RECT();
            GetScrnRect(hMonitor, ref cliprect);
            return cliprect.Bottom - cliprect.Top;
        }

        /// <summary>
        /// A zero handle means the primary monitor, found through point (0,0). On Windows 8.1 and
        /// later the monitor's corners are converted to physical pixels, so callers get the real
        /// pixel size under per-monitor DPI scaling. It returns false with scrnRect unchanged if
        /// monitor info cannot be read.
        /// </summary>
        public static bool GetScrnRect(IntPtr hMonitor, ref RECT scrnRect)
        {
            if (hMonitor == IntPtr.Zero)
            {
                hMonitor = WinApi.MonitorFromPoint(new POINT(0, 0), MonitorOptions.MONITOR_DEFAULTTOPRIMARY);
            }
            MONITORINFOEX mix = new MONITORINFOEX();
            mix.szDevice = new string(new char[32]);
            mix.cbSize = Marshal.SizeOf(mix);
            if (!WinApi.GetMonitorInfo(hMonitor, ref mix))
                return false;

            if (WinVersion >= WIN_8POINT1_VERSION)
            {
                POINT leftTop = new POINT(mix.rcMonitor.Left, mix.rcMonitor.Top);
                POINT rightBottom = new POINT(mix.rcMonitor.Right, mix.rcMonitor.Bottom);
                WinApi.LogicalToPhysicalPointForPerMonitorDPI(IntPtr.Zero, out leftTop);
                WinApi.LogicalToPhysicalPointForPerMonitorDPI(IntPtr.Zero, out rightBottom);
                mix.rcMonitor.Left = leftTop.X;
                mix.rcMonitor.Top = leftTop.Y;
                mix.rcMonitor.Right = rightBottom.X;
                mix.rcMonitor.Bottom = rightBottom.Y;
            }

            scrnRect = mix.rcMonitor;
            return true;
        }

        /// <summary>
        /// The reverse of the GetScrnRect conversion: physical corner points become logical ones on
        /// 8.1 and later. On earlier systems the four values are left as they are.
        /// </summary>
        public static void GetLogicalRect(ref int nLeft, ref int nTop, ref int nRight, ref int nBottom)
        {
            if (WinVersion >= WIN_8POINT1_VERSION)
            {
                POINT leftTop = new POINT(nLeft, nTop);
                POINT rightBottom = new POINT(nRight, nBottom);
                WinApi.PhysicalToLogicalPointForPerMonitorDPI(IntPtr.Zero, out leftTop);
                WinApi.PhysicalToLogicalPointForPerMonitorDPI(IntPtr.Zero, out rightBottom);
                nLeft = leftTop.X;
                nTop = leftTop.Y;
                nRight = rightBottom.X;
                nBottom = rightBottom.Y;
            }
            return;
        }

        /// <summary>
        /// Goes through the heights in the fixed order 720, 768, 800, 1024, 600. For each one it
        /// looks for an available mode with that height and the same aspect ratio as the screen,
        /// within 0.001. The first match wins, so a 1920x1080 screen that offers 1280x720 gets
        /// 1280x720 before 1366x768 is ever considered.
        /// </summary>
        private static bool GetRecommendSize(int nMaxScreenWidth, int nMaxScreenHeight, List<System.Drawing.Size> listSize, ref int nRecommendWidth, ref int nRecommendHeight)
        {
            // 4:3 1024 * 768, 800 * 600
            // 16:10 1280 * 800, 1152 * 720
            // 16:9 1280 * 720, 1366 * 768
            List<int> listHeight = new List<int>();
            listHeight.Add(720);
            listHeight.Add(768);
            listHeight.Add(800);
            listHeight.Add(1024);
            listHeight.Add(600);

            float fScreenRatio = 0;
            float fEnumRatio = 0;
            fScreenRatio = (float)nMaxScreenWidth / nMaxScreenHeight;
            foreach (int nHeight in listHeight)
            {
                foreach (Size enumSize in listSize)
                {
                    fEnumRatio = (float)enumSize.Width / enumSize.Height;
                    if (enumSize.Height == nHeight && Math.Abs(fEnumRatio - fScreenRatio) < 0.001)
                    {
                        nRecommendWidth = enumSize.Width;
                        nRecommendHeight = enumSize.Height;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Looks through every mode at the current colour depth and refresh rate, up to 2,073,600
        /// pixels (1920x1080). It keeps the largest mode by area and, separately, the largest with
        /// the same aspect as nCurWidth:nCurHeight. The aspect match is returned when there is one,
        /// otherwise the overall largest. Both outputs are 0 if monitor info cannot be read.
        /// </summary>
        public static void FindMaxSupportRes(IntPtr hMonitor, int nCurWidth, int nCurHeight, ref int nWidth, ref int nHeight)
        {
            nWidth = 0;
            nHeight = 0;

            string szDevice = null;
            if (hMonitor == IntPtr.Zero)
            {
                szDevice = null;
            }
            else
            {
                MONITORINFOEX mix = new MONITORINFOEX();
                mix.szDevice = new string(new char[32]);
                mix.cbSize = Marshal.SizeOf(mix);
                if (!WinApi.GetMonitorInfo(hMonitor, ref mix))
                    return;
                else
                    szDevice = mix.szDevice;
            }
            DEVMODE devmode = new DEVMODE();
            devmode.dmDeviceName = new string(new char[32]);
            devmode.dmFormName = new string(new char[32]);
            devmode.dmSize = Convert.ToInt16(Marshal.SizeOf(devmode));
            int modeNum = 0;
            int ret = WinApi.EnumDisplaySettings(szDevice, WinApi.ENUM_CURRENT_SETTINGS, ref devmode);
            int bpp = devmode.dmBitsPerPel;
            int refreshRate = devmode.dmDisplayFrequency;
            float screenRatio = (float)nCurWidth / nCurHeight;

            int nMaxWidth = 0;
            int nMaxHeight = 0;

            do
            {
                // EnumDisplaySettings takes a growing mode index and returns 0 past the last mode.
                // The do-while stops after that call.
                ret = WinApi.EnumDisplaySettings(szDevice, modeNum, ref devmode);
                modeNum++;
                if (devmode.dmBitsPerPel == bpp && devmode.dmDisplayFrequency == refreshRate)
                {
                    float enumRatio = (float)devmode.dmPelsWidth / devmode.dmPelsHeight;
                    if (devmode.dmPelsWidth * devmode.dmPelsHeight <= 2073600)
                    {
                        if (devmode.dmPelsWidth * devmode.dmPelsHeight > nMaxWidth * nMaxHeight)
                        {
                            nMaxWidth = devmode.dmPelsWidth;
                            nMaxHeight = devmode.dmPelsHeight;
                        }
                        if (Math.Abs(screenRatio - enumRatio) < 0.001 && devmode.dmPelsWidth * devmode.dmPelsHeight > nWidth * nHeight)
                        {
                            nWidth = devmode.dmPelsWidth;
                            nHeight = devmode.dmPelsHeight;
                        }
                    }
                }
            } while (ret != 0);

            if (nWidth == 0 || nHeight == 0)
            {
                nWidth = nMaxWidth;   // max support from os resolution
                nHeight = nMaxHeight;
            }

            return;
        }

        /// <summary>
        /// Lists the monitor's modes at the current depth and refresh rate to set ScrnInfo's
        /// largest mode (widest, then tallest) and a recommended mode. The recommended mode comes
        /// from GetRecommendSize when an exact aspect match exists. Otherwise a size cap is chosen
        /// from the largest mode's aspect and the largest mode within that cap is taken.
        /// </summary>
        public static void GetScrnInfo(IntPtr hMonitor)
        {
            string szDevice;
            if (hMonitor == IntPtr.Zero)
            {
                szDevice = null;
            }
            else
            {
                MONITORINFOEX mix = new MONITORINFOEX();
                mix.szDevice = new string(new char[32]);
                mix.cbSize = Marshal.SizeOf(mix);
                if (!WinApi.GetMonitorInfo(hMonitor, ref mix))
                    return;
                else
                    szDevice = mix.szDevice;
            }
            DEVMODE devmode = new DEVMODE();
            devmode.dmDeviceName = new string(new char[32]);
            devmode.dmFormName = new string(new char[32]);
            devmode.dmSize = Convert.ToInt16(Marshal.SizeOf(devmode));
            WinApi.EnumDisplaySettings(szDevice, WinApi.ENUM_CURRENT_SETTINGS, ref devmode);
            int bpp = devmode.dmBitsPerPel;
            int refreshRate = devmode.dmDisplayFrequency;
            List<Size> listEnumSize = new List<Size>();

            int modeNum = 0; int ret = 0;
            do
            {
                ret = WinApi.EnumDisplaySettings(szDevice, modeNum, ref devmode);
                modeNum++;
                if (devmode.dmBitsPerPel == bpp && devmode.dmDisplayFrequency == refreshRate)
                {
                    listEnumSize.Add(new Size(devmode.dmPelsWidth, devmode.dmPelsHeight));
                    if (devmode.dmPelsWidth > ScrnInfo.maxWidth)
                    {
                        ScrnInfo.maxWidth = devmode.dmPelsWidth;
                        ScrnInfo.maxHeight = devmode.dmPelsHeight;
                    }
                    else if (devmode.dmPelsWidth == ScrnInfo.maxWidth && devmode.dmPelsHeight > ScrnInfo.maxHeight)
                    {
                        ScrnInfo.maxHeight = devmode.dmPelsHeight;
                    }
                }
            } while (ret != 0);
            int nRecommendWidth = 0, nRecommendHeight = 0;
            // The ratio is taken from the largest mode, not the current one. GetRecommendSize is
            // also given the largest mode.
            double maxRatio = (double)ScrnInfo.maxWidth / ScrnInfo.maxHeight;
            if (GetRecommendSize(ScrnInfo.maxWidth, ScrnInfo.maxHeight, listEnumSize, ref nRecommendWidth, ref nRecommendHeight))
            {
                ScrnInfo.rcmdWidth = nRecommendWidth;
                ScrnInfo.rcmdHeight = nRecommendHeight;
            }
            else
            {
                // With a 0.01 margin around 16:10 (1.6), ratios of 1.61 and up cap at 1366x768,
                // ratios of 1.59 and down cap at 1024x768, and anything between caps at 1280x800.
                // A 2560x1080 largest mode (about 2.37) therefore uses the 1366x768 cap.
                double DIFF_SPAN = 0.01;
                // 16 / 10 = 1.6
                if (maxRatio >= 1.6 + DIFF_SPAN)
                {
                    nRecommendWidth = 1366;
                    nRecommendHeight = 768;
                }
                else if (maxRatio <= 1.6 - DIFF_SPAN)
                {
                    nRecommendWidth = 1024;
                    nRecommendHeight = 768;
                }
                else
                {
                    nRecommendWidth = 1280;
                    nRecommendHeight = 800;
                }

                // get rcmd width - 1366 x 768、1280 x 800、1024 x 768
                modeNum = 0;
                // Picks the widest mode whose width and height both fit within the cap, and on
                // equal width the taller one.
                do
                {
                    ret = WinApi.EnumDisplaySettings(szDevice, modeNum, ref devmode);
                    modeNum++;
                    if (devmode.dmBitsPerPel == bpp && devmode.dmDisplayFrequency == refreshRate && devmode.dmPelsWidth <= nRecommendWidth && devmode.dmPelsHeight <= nRecommendHeight)
                    {
                        if (devmode.dmPelsWidth > ScrnInfo.rcmdWidth)
                        {
                            ScrnInfo.rcmdWidth = devmode.dmPelsWidth;
                            ScrnInfo.rcmdHeight = devmode.dmPelsHeight;
                        }
                        else if (devmode.dmPelsWidth == ScrnInfo.rcmdWidth && devmode.dmPelsHeight > ScrnInfo.rcmdHeight)
                        {
                            ScrnInfo.rcmdHeight = devmode.dmPelsHeight;
                        }
                    }
                } while (ret != 0);
            }
        }

        /// <summary>
        /// Sets the outputs to logical-over-physical size of the default display, for example
        /// 1920/2880 = 0.667 at 150% scaling. On Windows 8 and earlier, or when the physical mode
        /// cannot be read, the caller's values are left unchanged, so the caller must set them to 1
        /// before the call.
        /// </summary>
        public static void GetLocalToMonitorDpiFactor(ref float fReverseFactorX, ref float fReverseFactorY)
        {
            if (WinVersion <= WIN_8_VERSION)
            {
                return;
            }
            IntPtr hdc = WinApi.GetDC(IntPtr.Zero);
            int nLogWidth = WinApi.GetDeviceCaps(hdc, WinApi.HORZRES);
            int nLogHeight = WinApi.GetDeviceCaps(hdc, WinApi.VERTRES);
            WinApi.ReleaseDC(IntPtr.Zero, hdc);

            int nPhyWidth = 0; int nPhyHeight = 0;
            if (GetPrimaryMonitorResolution(ref nPhyWidth, ref nPhyHeight))
            {
                fReverseFactorX = (float)nLogWidth / nPhyWidth;
                fReverseFactorY = (float)nLogHeight / nPhyHeight;
            }
        }

        /// <summary>
        /// Centres the form using the primary monitor's size from GetScrnRect. It assumes that
        /// monitor starts at 0,0.
        /// </summary>
        public static void ChangeFormPosToPrimaryCenter(Form actForm)
        {
            int nPrimWidth = GetScrnWidth(IntPtr.Zero); // primary monitor width
            int nPrimHeight = GetScrnHeight(IntPtr.Zero);// primary monitor height
            actForm.Left = (nPrimWidth - actForm.Width) / 2;
            actForm.Top = (nPrimHeight - actForm.Height) / 2;
        }

        /// <summary>
        /// Saves the project settings and then, when a packed project file is set, writes
        /// project.fsp, the cursor, the photo and the index file back into it. This keeps the
        /// packed file in step with the working folder.
        /// </summary>
        public static void FspSaveInSingleProj()
        {
            Fsp.Save("");
            if (Global.SingleProjectFile != "")
            {
                FsApi.SetExtendDataInProject(Global.SingleProjectFile, Global.ProjectFolder + "\\" + "project.fsp", Global.ProjectFolder + "\\" + "icons\\cursor.gif", Global.ProjectFolder + "\\" + Global.Fsp.PhotoFile, Global.ProjectFolder + "\\" + "inteIndex.txt");
            }
        }

        /// <summary>
        /// True when the default display offers exactly scrnWidth by scrnHeight at its current
        /// colour depth and refresh rate.
        /// </summary>
        private static bool ResExists(int scrnWidth, int scrnHeight)
        {
            DEVMODE devmode = new DEVMODE();
            devmode.dmDeviceName = new string(new char[32]);
            devmode.dmFormName = new string(new char[32]);
            devmode.dmSize = Convert.ToInt16(Marshal.SizeOf(devmode));
            int modeNum = 0;
            WinApi.EnumDisplaySettings(null, WinApi.ENUM_CURRENT_SETTINGS, ref devmode);
            int bpp = devmode.dmBitsPerPel;
            int refreshRate = devmode.dmDisplayFrequency;

            int ret;
            do
            {
                ret = WinApi.EnumDisplaySettings(null, modeNum, ref devmode);
                modeNum++;
                if (devmode.dmBitsPerPel == bpp && devmode.dmDisplayFrequency == refreshRate && devmode.dmPelsWidth == scrnWidth && devmode.dmPelsHeight == scrnHeight)
                {
                    return true;
                }
            } while (ret != 0);

            return false;
        }

        /// <summary>
        /// Sets the pen to red (RgbToInt(255,0,0) = 255) before a canvas or whiteboard is created
        /// or removed in MyWindowProc.
        /// </summary>
        private static void InitPenDraw()
        {
            int penColor = RgbToInt(255, 0, 0);
            FsApi.SetPenAttr((int)PenAttr.PenColor, penColor);
        }

        /// <summary>
        /// Packs channels as R + G*256 + B*65536, the Win32 COLORREF layout: (0,0,255) gives
        /// 16711680.
        /// </summary>
        public static int RgbToInt(byte R, byte G, byte B)
        {
            return R + G * 256 + B * 256 * 256;
        }

        /// <summary>
        /// Handles two recovery cases. A leftover media.fs.move marker means an import's move
        /// failed. If the packed file is then missing, both backups are restored, and the marker is
        /// removed either way. A packed file sitting next to a media backup means the editor did
        /// not close normally, so the backups are moved over the current files.
        /// </summary>
        public static void RestoreIfBakExists(string singleProjFile, string projFolder)
        {
            if (System.IO.File.Exists(projFolder + "\\media.fs.move"))
            {
                MessageBox.Show("Move file error during import!", MsgTitle);
                if (!System.IO.File.Exists(singleProjFile) && System.IO.File.Exists(projFolder + MEDIA_BAK))
                {
                    FsMoveFile(projFolder + MEDIA_BAK, singleProjFile);
                    FsMoveFile(projFolder + PROJECT_BAK, projFolder + "\\project.fsp");
                }
                FsDeleteFile(projFolder + "\\media.fs.move");
            }

            // After the first case has restored the backups, they are no longer there, so this
            // second case cannot run again on the same files.
            if (System.IO.File.Exists(singleProjFile) && System.IO.File.Exists(projFolder + MEDIA_BAK))
            {
                MessageBox.Show(Lang.GetResource("frmEditor", "msgRestoreBackup", "Editor failed to shut down correctly last time. The files will be restored to the most recent save point."));
                FsMoveFile(projFolder + MEDIA_BAK, singleProjFile);
                FsMoveFile(projFolder + PROJECT_BAK, projFolder + "\\project.fsp");
            }
        }

        public static bool InitProjectFolder(ref bool isProjUpgraded)
        {
            // A folder without project.fsp is a new project, made from the installed default.fsp.
            return InitProjectFolder(!System.IO.File.Exists(ProjectFolder + "\\" + "project.fsp"), ref isProjUpgraded);
        }

        /// <summary>
        /// Prepares ProjectFolder for use. It checks the folder, write access and space, copies the
        /// default settings for a new project or unpacks them from the packed file, recovers after
        /// an interrupted recording, checks the version and loads Fsp. It ends with fixes to the
        /// media file and template files. Every failure shows a message (or the called helper does)
        /// and returns false, and isProjUpgraded is only ever set to false here.
        /// </summary>
        public static bool InitProjectFolder(bool isNewProject, ref bool isProjUpgraded)
        {
            isProjUpgraded = false;
            if (!System.IO.Directory.Exists(ProjectFolder))
            {
                // Not silent, so the user sees why the folder could not be made. An existing
                // folder is never rebuilt here, because FsCreateFolder would empty it.
                if (!FsCreateFolder(ProjectFolder, false)) return false;
            }
            if (!FolderWritable(SingleProjectFolder))
            {
                MessageBox.Show(Lang.GetResource("frmNewProject", "msgReadOnly", ""));
                return false;
            }
            // Under 100 MB free stops the setup. Network paths always report 101 and pass.
            long spaceLong = FreeSpace(SingleProjectFolder);
            if (spaceLong < 100)
            {
                MessageBox.Show(Lang.GetResource("frmNewProject", "msgDiskSpace", "") + ": " + spaceLong + "MB");
                return false;
            }
            // Clears read-only flags throughout the folder so later copies and saves can overwrite
            // template and project files.
            FsSetAttr(ProjectFolder);

            string videoSize = "";
            if (isNewProject)
            {
                // File.Copy without overwrite throws if project.fsp already exists. Nothing in
                // this method catches that, so isNewProject must only be true for a folder without
                // one.
                System.IO.File.Copy(AppPath + "\\default.fsp", ProjectFolder + "\\" + "project.fsp");
                videoSize = FsRegistry.GetSetting("configure", "videoSize", "");
            }
            else
            {
                int retInt = 0;
                // A leftover recording scratch file means the last recording did not pass through
                // StopEncoder's clean-up. The whole packed file is verified first. If its data
                // cannot be unpacked (-1), the settings copy saved at StartEncoder is packed back
                // in along with the default cursor and photo. Otherwise the scratch file and
                // folder are removed.
                if (System.IO.File.Exists(SingleProjectFile + RECORD_TMP_FILE_NAME))
                {
                    if (!VerifyFile(SingleProjectFile, true))
                        return false;
                    retInt = FsApi.GetExtendDataFromProject(SingleProjectFile, ProjectFolder + "\\" + "project.fsp", ProjectFolder + "\\cursor.gif", ProjectFolder + "\\photo.gif", ProjectFolder + "\\inteIndex.txt");
                    if (retInt == -1)
                    {
                        FsApi.SetExtendDataInProject(SingleProjectFile, SingleProjectFile + RECORD_TMP_FILE_NAME, AppPath + "\\" + "template\\" + "default\\" + "cursor.gif", AppPath + "\\" + "encfiles\\" + "photo.gif", ProjectFolder + "\\" + "inteIndex.txt");
                    }
                    else
                    {
                        System.IO.File.Delete(SingleProjectFile + RECORD_TMP_FILE_NAME);
                        FsDeleteFolder(SingleProjectFile + RECORD_TMP_FOLDER);
                    }
                }
                // A project made before its first recording has no media file to read back yet.
                else if (System.IO.File.Exists(SingleProjectFile))
                {
                    // Unpacks project.fsp, cursor, photo and index from an existing packed file. A
                    // -1 result means it could not be read, and the load stops.
                    retInt = FsApi.GetExtendDataFromProject(SingleProjectFile, ProjectFolder + "\\" + "project.fsp", ProjectFolder + "\\cursor.gif", ProjectFolder + "\\photo.gif", ProjectFolder + "\\inteIndex.txt");
                    if (retInt == -1)
                    {
                        MessageBox.Show(Lang.GetResource("frmCommon", "msgVerifyProjectErr", "Verify project error!"), MsgTitle);
                        return false;
                    }
                }
            }

            // Runs after unpacking, so a backup left by an unfinished session replaces what was
            // just unpacked.
            RestoreIfBakExists(SingleProjectFile, ProjectFolder);

            // project version
            string projVer = ProjectFsp.GetFspVer(ProjectFolder + "\\project.fsp");
            // Only the first character of the version string is read as a digit, so "8.0" gives 8.
            // A project whose major version is above PRODUCT_MAJOR_VERSION is refused.
            int outNum = 0;
            if (!Int32.TryParse(projVer.Substring(0, 1), out outNum))
            {
                MessageBox.Show("Unrecognized project version!", MsgTitle);
                return false;
            }
            int projVerNum = Int32.Parse(projVer.Substring(0, 1));
            if (projVerNum > PRODUCT_MAJOR_VERSION)
            {
                MessageBox.Show(Lang.GetResource("frmCommon", "msgNeedNewVer", "Incompatible project version! Please upgrade your %p!"), MsgTitle);
                return false;
            }
            // project load
            if (!Fsp.Load(ProjectFolder + "\\project.fsp"))
            {
                // Fsp.Load reports its own failure, and setup stops without touching the media
                // file.
                return false;
            }
            // The unpacked photo always arrives as photo.gif. It is renamed to the name the loaded
            // settings expect unless a file with that name is already there.
            if (System.IO.File.Exists(ProjectFolder + "\\" + "photo.gif") && !System.IO.File.Exists(ProjectFolder + "\\" + Fsp.PhotoFile))
            {
                System.IO.File.Move(ProjectFolder + "\\" + "photo.gif", ProjectFolder + "\\" + Fsp.PhotoFile);
            }

            // media file
            if (System.IO.File.Exists(SingleProjectFile) && FsApi.IsEmptyProject(SingleProjectFile) == 0)
            {
                // Runs only for a packed file that has media. An incompatible format stops here.
                // An ECT state of 1 runs the external fsECT tool and fails if the state is still 1
                // afterwards. A state of -1 means the file could not be opened.
                if (!MediaFs.IsFsFmtCompatible(SingleProjectFile)) return false;

                int ectState = FsApi.GetECTState(SingleProjectFile);
                if (ectState == 1)
                {
                    frmExecCmd.Start(Global.AppPath + "\\" + "fsECT.exe", Global.SingleProjectFile);
                    if (FsApi.GetECTState(SingleProjectFile) == 1)
                    {
                        return false;
                    }
                }
                else if (ectState == -1)
                {
                    MessageBox.Show("Failed to get encryption state! (open file error)", MsgTitle);
                    return false;
                }
            }

            if (isNewProject)
            {
                bool isFspChanged = false;
                // For non-"PPT" recordings a new project is titled after its file name, with the
                // 4-character project extension removed, so "Lesson1.ecm" becomes "Lesson1". A
                // video size saved in the registry replaces the default one. The settings are
                // saved only when one of these changed.
                if (Recorder != "PPT")
                {
                    Fsp.Title = System.IO.Path.GetFileName(SingleProjectFile);
                    if (System.IO.Path.GetExtension(Fsp.Title) == DOT_PROJECT_FILE_EXTENSION) Fsp.Title = Fsp.Title.Substring(0, Fsp.Title.Length - 4);
                    isFspChanged = true;
                }
                if (videoSize != "")
                {
                    Fsp.VideoSize = videoSize;
                    isFspChanged = true;
                }
                if (isFspChanged) Fsp.Save("");
            }
            // A non-empty index list is handed to MediaFs.FixProjectFile. A false result there
            // stops the setup.
            if (Fsp.IndexList.Count > 0)
            { // handle pause location which is greater than curLength
                if (!MediaFs.FixProjectFile(Fsp)) return false;
            }

            // index.html marks a folder whose template files are already in place. Without it,
            // CopyTemplate lays them out.
            if (!System.IO.File.Exists(ProjectFolder + "\\" + "index.html"))
                CopyTemplate();

            return true;
        }

        /// <summary>
        /// Copies the shared encoder files and then the project's template into ProjectFolder. The
        /// photo named in the settings is renamed to bak.&lt;name&gt; first and restored
        /// afterwards, so the copied folders cannot overwrite it. A missing template falls back to
        /// "default", and that change is saved into the packed project.
        /// </summary>
        public static void CopyTemplate()
        {
            if (System.IO.File.Exists(ProjectFolder + "\\" + Fsp.PhotoFile))
                FsMoveFile(ProjectFolder + "\\" + Fsp.PhotoFile, ProjectFolder + "\\" + "bak." + Fsp.PhotoFile);
            FsCopyFolder(AppPath + "\\" + "encfiles", ProjectFolder);
            bool isTemplateChanged = false;
            if (!System.IO.Directory.Exists(AppPath + "\\" + "template\\" + Fsp.Template))
            {
                Fsp.Template = "default";
                isTemplateChanged = true;
            }
            FsCopyFolder(AppPath + "\\" + "template\\" + Fsp.Template, ProjectFolder);
            if (System.IO.File.Exists(Global.ProjectFolder + "\\" + "cursor.gif"))
            {
                // A template may place cursor.gif at the folder root. It is moved into icons,
                // where FspSaveInSingleProj reads it from.
                System.IO.File.Copy(Global.ProjectFolder + "\\cursor.gif", Global.ProjectFolder + "\\" + "icons\\cursor.gif", true);
                System.IO.File.Delete(Global.ProjectFolder + "\\" + "cursor.gif");
            }
            FsDeleteFile(Global.ProjectFolder + "\\" + "index.jpg");
            FsDeleteFile(Global.ProjectFolder + "\\" + "pic.jpg");
            if (System.IO.File.Exists(ProjectFolder + "\\" + "bak." + Fsp.PhotoFile))
                FsMoveFile(ProjectFolder + "\\" + "bak." + Fsp.PhotoFile, ProjectFolder + "\\" + Fsp.PhotoFile);
            if (isTemplateChanged) FspSaveInSingleProj();
        }

        /// <summary>
        /// Gets the native encoder ready and starts it. It resets devices, chooses audio and video
        /// from the registry, waits until the encoder is no longer busy, then sets file, area,
        /// frame rate, transparency and system audio. It queries the devices, starts encoding and
        /// arms the state-polling timer. startEncoderPos comes back as the length already recorded,
        /// or 0 for a fresh file. Every failure closes the status form, shows a message and returns
        /// false.
        /// </summary>
        public static bool StartEncoder(ref int startEncoderPos, frmStatus frmStatusObj = null)
        {
            try
            {
                // Display recorder form
                if (Recorder != "PPT")
                {
                    // For non-"PPT" recorders a new status form replaces any form passed in. For
                    // "PPT" the caller's form is used and closed here on both failure and success.
                    // Setting the parameter to null does not affect the caller's variable.
                    frmStatusObj = new frmStatus(Lang.GetResource("frmCommon", "msgPrepareRecord", ""));
                    frmStatusObj.Show();
                    frmStatusObj.Refresh();
                }

                // AV device
                if (FsApi.fsResetAVDevice() == 0)
                {
                    if (frmStatusObj != null)
                    {
                        frmStatusObj.Close();
                        frmStatusObj = null;
                    }
                    MessageBox.Show("ResetAVDevice Error!", MsgTitle);
                    return false;
                }
                bool isAudioOnlyReg = false;
                if (Fsp.VideoSize == "")
                {
                    isAudioOnlyReg = true;
                }
                // SetDeviceFromReg returns -1 when no audio device could be set. A return of 1
                // means audio only. If the project still has a video size in that case, it is
                // switched to audio only at 96 kbps and saved.
                int setDevRet = SetDeviceFromReg(isAudioOnlyReg);
                if (setDevRet < 0)
                {
                    if (frmStatusObj != null)
                    {
                        frmStatusObj.Close();
                        frmStatusObj = null;
                    }
                    MessageBox.Show(Lang.GetResource("frmCommon", "msgAudioErr", ""), MsgTitle);
                    return false;
                }
                if (setDevRet == 1 && Fsp.VideoSize != "" && System.IO.File.Exists(Global.ProjectFolder + "\\" + "project.fsp"))
                {
                    Fsp.VideoSize = ""; // Use audio only size
                    Fsp.VideoBitrate = "96";
                    FspSaveInSingleProj();
                }

                // With no packed file on disk, any index entries belong to media that no longer
                // exists, so they are cleared.
                if (!System.IO.File.Exists(SingleProjectFile) && Fsp.IndexList.Count > 0)
                {
                    Fsp.IndexList.RemoveRange(0, Fsp.IndexList.Count);
                }

                // Check if encoder is busy
                if (FsApi.EncoderState() == -1)
                {
                    // Polls every 100 ms while the encoder reports -1 (busy). The 51st busy poll,
                    // after about 5.1 seconds, gives up with an error.
                    int busyCnt = 0;
                    while (FsApi.EncoderState() == -1)
                    {
                        System.Threading.Thread.Sleep(100);
                        busyCnt++;
                        if (busyCnt > 50)
                        {
                            MessageBox.Show(Lang.GetResource("frmMainBar", "msgFsdError", ""), MsgTitle);
                            if (frmStatusObj != null)
                            {
                                frmStatusObj.Close();
                                frmStatusObj = null;
                            }
                            return false;
                        }
                    }
                }

                FsApi.EnableHotKey(Convert.ToInt32(FsRegistry.GetSetting("configure", "chkEnableHotKey", "1")));
                /* Start FsEncoder SDK for project recording */
                // 1. Set file name
                string newFsFile = SingleProjectFile;
                // An existing packed file that the encoder reports as empty is deleted, and the
                // audio bitrate is reset from the registry. Recording then starts fresh at
                // position 0. A non-empty file continues from its current length.
                startEncoderPos = 0;
                if (System.IO.File.Exists(newFsFile) && FsApi.IsEmptyProject(SingleProjectFile) != 0) // file exists && nil audio & nil video
                {
                    Fsp.AudioBitrate = FsRegistry.GetSetting("configure", "audioBitrate", "32");
                    Fsp.Save("");
                    System.IO.File.Delete(newFsFile);
                }
                if (System.IO.File.Exists(newFsFile))
                {
                    startEncoderPos = FsApi.GetLength(newFsFile);
                }
                int encRet = 0;
                encRet = FsApi.EncoderSetFilename(newFsFile, ProjectFolder + "\\" + "project.fsp", ProjectFolder + "\\" + "inteIndex.txt");
                // 2. Set capture area
                encRet = FsApi.SetCaptureArea(CapLeft, CapTop, CapRight, CapBottom);
                // 3. Set frame rate
                switch (FsRegistry.GetSetting("configure", "frameRateLevel", "medium"))
                {
                    // The registry level maps to 30, 20, 10 or 4 frames per second. Unknown text
                    // gets 10, the same as "medium".
                    case "best": FsApi.SetCaptureFrameRate(30); break;
                    case "high": FsApi.SetCaptureFrameRate(20); break;
                    case "medium": FsApi.SetCaptureFrameRate(10); break;
                    case "low": FsApi.SetCaptureFrameRate(4); break;
                    default: FsApi.SetCaptureFrameRate(10); break;
                }
                // 4. Transparent Window (EverCam can't draw windows with DirectBlt, and DirectBlt will change the 
                //                        capturing window to be opacity)
                if (WinVersion < WIN_8_VERSION && FsRegistry.GetSetting("configure", "chkLayeredWin", "0") == "1" && FsRegistry.GetSetting("configure", "AeroState", "0") == "0")
                    FsApi.EncoderTransparent();
                // 5. Record system audio
                int chkRecSysAudio = Convert.ToInt32(FsRegistry.GetSetting("configure", "chkRecSystemAudio", "0"));
                // System audio is turned on only when the setting is enabled, the system is Vista
                // or later, and the encoder says it can record it. Otherwise it is explicitly
                // turned off.
                if (Convert.ToBoolean(chkRecSysAudio) && WinVersion >= WIN_VISTA_VERSION && Convert.ToBoolean(FsApi.CanRecordSystemAudio()))
                    FsApi.EnableRecSystemAudio(Convert.ToInt32(true));
                else
                    FsApi.EnableRecSystemAudio(Convert.ToInt32(false));
                // 6. Init and config devices
                FsApi.EncoderInitDevice();
                // A zero from EncoderQueryDevice means the chosen devices did not respond. The
                // devices opened by EncoderInitDevice are closed before returning.
                int ret = FsApi.EncoderQueryDevice();
                if (ret == 0)
                {
                    if (frmStatusObj != null)
                    {
                        frmStatusObj.Close();
                        frmStatusObj = null;
                    }
                    MessageBox.Show(Lang.GetResource("frmCommon", "msgAudioErr", ""), MsgTitle);
                    FsApi.EncoderCloseDevice();
                    return false;
                }

                if (frmStatusObj != null)
                {
                    frmStatusObj.Close();
                    frmStatusObj = null;
                }
                Application.DoEvents();
                System.Threading.Thread.Sleep(200);
                if (Recorder == "PPT")
                {
                    // After the short wait, a slide show that has already ended cancels the start.
                    // The devices are closed and the scratch folder is removed.
                    if (!IsSlideShowRunning())
                    {
                        FsApi.EncoderCloseDevice();
                        FsDeleteFolder(SingleProjectFile + RECORD_TMP_FOLDER);
                        return false;
                    }
                }
                DoEncoding = true;
                encRet = FsApi.EncoderStart((int)EncodeMediaFormat.MEDIAFORMAT_FS);
                // Start SendNoopTimer
                if (m_SendNoopTimer == null)
                {
                    // Every 3 seconds SendNoopTimer_Elapsed checks encoder state. The timer is a
                    // System.Timers.Timer with no synchronizing object, so the handler runs on a
                    // thread-pool thread, not the UI thread.
                    m_SendNoopTimer = new System.Timers.Timer(3000);
                    m_SendNoopTimer.Elapsed += new System.Timers.ElapsedEventHandler(SendNoopTimer_Elapsed);
                }
                m_SendNoopTimer.Enabled = true;
                // The PowerPoint registry token records that recording is on, the tick count, and
                // the project folder. IsAppTouching reads that time back, and StopEncoder clears
                // all three. The settings saved just afterwards into the scratch file are what
                // InitProjectFolder re-packs when a recording ends without StopEncoder.
                if (Recorder == "PPT")
                {
                    FsRegistry.SaveSetting("tokens\\PowerPoint", "recording", "1");
                    FsRegistry.SaveSetting("tokens\\PowerPoint", "touchtime", Environment.TickCount.ToString());
                    FsRegistry.SaveSetting("tokens\\PowerPoint", "project", Global.ProjectFolder);
                }
                /* End Start FsEncoder SDK for project recording */

                /* Save project */
                Fsp.Save(SingleProjectFile + RECORD_TMP_FILE_NAME);

            }
            catch (Exception ex)
            {
                if (frmStatusObj != null)
                {
                    frmStatusObj.Close();
                    frmStatusObj = null;
                }
                MessageBox.Show(ex.Message, "StartEncoder()");
                return false;
            }
            return true;
        }

        private static void SendNoopTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // States 0 to 2 are normal. State 3 shows a file error and keeps recording. -1 and any
            // state above 3 call F12Stop first and then show a matching message. States above 13
            // stop recording with no message.
            int state = FsApi.EncoderState();
            if (state > 3 || state == -1) F12Stop();
            switch (state)
            {
                case 0:
                case 1:
                case 2:
                    break;
                case -1:
                    frmMsgBox.ShowEx(Lang.GetResource("frmCommon", "msgFsdCrash", ""));
                    break;
                case 3:
                    frmMsgBox.ShowEx("write, create or open file error!");
                    break;
                case 4:
                    frmMsgBox.ShowEx("WAVE buffer overlow!");
                    break;
                case 5:
                    frmMsgBox.ShowEx("VIDEO buffer overlow!");
                    break;
                case 6:
                    frmMsgBox.ShowEx("AUDIO buffer overlow!");
                    break;
                case 7:
                    frmMsgBox.ShowEx("CURSOR buffer overlow!");
                    break;
                case 8:
                    frmMsgBox.ShowEx("SCREEN buffer overlow!");
                    break;
                case 9:
                    frmMsgBox.ShowEx("MEMORY allocation error!");
                    break;
                case 10:
                    frmMsgBox.ShowEx(Lang.GetResource("frmMainBar", "msgMaxFsSizeOnRecording", ""));
                    break;
                case 11:
                    frmMsgBox.ShowEx("Get cursor icon error!");
                    break;
                case 12:
                    frmMsgBox.ShowEx("EverCam does not have support for changing screen resolution");
                    break;
                case 13:
                    frmMsgBox.ShowEx("There is not enough free disk space! (free disk space < 100MB)");
                    break;
            }
        }

        /// <summary>
        /// Turns off the state timer, clears the volume warning, removes any canvas or whiteboard
        /// and stops the encoder behind a status form. It then hides the masks. The "PPT" recorder
        /// passes 1200 to EncoderStop and others pass 400.
        /// </summary>
        public static void StopEncoder()
        {
            if (m_SendNoopTimer != null)
            {
                m_SendNoopTimer.Enabled = false;
                m_SendNoopTimer = null;
            }
            LVDTimes = 0;
            if (frmVolMsgObj != null)
            {
                frmVolMsgObj.Close();
                frmVolMsgObj = null;
            }

            FsApi.DeleteCanvas();
            FsApi.DeleteWhiteboard();

            // show a message form
            frmStatus frmStatusObj = new frmStatus(Lang.GetResource("frmCommon", "msgEncoderStop", ""));
            frmStatusObj.Show();
            frmStatusObj.Refresh();
            if (Recorder == "PPT")
            {
                FsApi.EncoderStop(1200);
            }
            else
            {
                FsApi.EncoderStop(400);
            }
            frmStatusObj.Close();
            if (frmMaskObj[0].Visible)
            {
                frmMaskObj[0].Hide();
            }
            if (frmMaskObj[1].Visible)
            {
                frmMaskObj[1].Hide();
            }
            int ret = FsApi.EncoderState();
            // On a write error the scratch settings file and folder are kept, so the next
            // InitProjectFolder finds them and runs its recovery branch. Any other state removes
            // them.
            if (ret == (int)ErrorCode.ERR_WRITE_FILE) // write file error, rollback
            {
                MessageBox.Show("Write file error!", Global.MsgTitle);
            }
            else
            {
                if (System.IO.File.Exists(SingleProjectFile + RECORD_TMP_FILE_NAME)) System.IO.File.Delete(SingleProjectFile + RECORD_TMP_FILE_NAME);
                Global.FsDeleteFolder(SingleProjectFile + RECORD_TMP_FOLDER);
            }
            if (IsExpired)
            {
                FsApi.SetFreeTag(SingleProjectFile);
            }
            if (Recorder == "PPT")
            {
                FsRegistry.SaveSetting("tokens\\PowerPoint", "recording", "0");
                FsRegistry.SaveSetting("tokens\\PowerPoint", "touchtime", "0");
                FsRegistry.SaveSetting("tokens\\PowerPoint", "project", "");
            }
        }

        /// <summary>
        /// Called repeatedly while recording. It returns false and resets the count once RecVol
        /// rises above 5. After 51 calls in a row without that, it shows the low-volume form
        /// instead, also returning false and resetting. Otherwise it returns true. The count check
        /// comes first, so the 51st call shows the form whatever the volume is.
        /// </summary>
        public static bool LowVolDetect() // low volumn detect
        {
            LVDTimes++;

            if (LVDTimes > 50)
            {
                LVDTimes = 0;
                // Each warning creates a new form and stores only the newest one. StopEncoder
                // closes that one.
                frmVolMsgObj = new frmVolMsg();

                frmVolMsgObj.Show();
                return false;
            }
            if (RecVol > 5)
            {
                LVDTimes = 0;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Encodes the text as UTF-16 little-endian bytes, two hex digits each, with an &amp;H
        /// prefix. "A" gives &amp;H4100. An empty string stays empty with no prefix.
        /// </summary>
        public static string StrToHex(string inputStr)
        {
            string resultStr = "";
            byte[] tmpBytes = System.Text.Encoding.Unicode.GetBytes(inputStr);
            for (int i = 0; i < tmpBytes.Length; i++)
            {
                resultStr += tmpBytes[i].ToString("X2");
            }
            if (resultStr.Length > 0)
            {
                resultStr = "&H" + resultStr;
            }
            return resultStr;
        }

        /// <summary>
        /// Reverses StrToHex. Each group of four hex digits has its byte pairs swapped back, so
        /// "&amp;H4100" reads "0041" and gives 'A'. Input without the prefix, or only "&amp;H",
        /// gives an empty string.
        /// </summary>
        public static string HexToStr(string inputHex)
        {
            string resultStr = "";
            if (inputHex.Length > 2 && inputHex.Substring(0, 2) == "&H")
            {
                for (int i = 2; i < inputHex.Length; i += 4)
                {
                    string tmpHex = inputHex.Substring(i + 2, 2) + inputHex.Substring(i, 2);
                    resultStr += Convert.ToChar(Convert.ToInt32(tmpHex, 16));
                }
            }
            return resultStr;
        }

        /// <summary>
        /// Asks the native library for the audio or video device list. A result of 1 means success:
        /// the text is split into entries on "_&amp;&amp;_", and each entry is split on "##" into a
        /// name and a category. Any other result sets deviceAry to null and returns false.
        /// </summary>
        public static bool GetDeviceAry(ref AVDevice[] deviceAry, string deviceCategory = "audio")
        {
            int ret = 0;
            StringBuilder deviceStr = new StringBuilder((int)DeviceReturnBufferSize.DEVICE_BUFFER_SIZE);
            if (deviceCategory == "video")
            {
                ret = FsApi.fsQueryVideoDevice(deviceStr, deviceStr.Capacity);
            }
            else
            {
                ret = FsApi.fsQueryAudioDevice(deviceStr, deviceStr.Capacity);
            }
            if (ret == 1)
            {
                string[] deviceStrList, parameters;
                string[] separator1 = new string[] { "_&&_" };
                string[] separator2 = new string[] { "##" };
                deviceStrList = deviceStr.ToString().Split(separator1, StringSplitOptions.RemoveEmptyEntries);
                deviceAry = new AVDevice[deviceStrList.Length];
                for (int i = 0; i < deviceStrList.Length; i++)
                {
                    parameters = deviceStrList[i].Split(separator2, StringSplitOptions.RemoveEmptyEntries);
                    deviceAry[i] = new AVDevice();
                    deviceAry[i].Name = parameters[0];
                    deviceAry[i].Category = parameters[1];
                }
                return true;
            }
            else
            {
                deviceAry = null;
                return false;
            }
        }

        public static int SetDeviceFromReg(bool isAudioOnly)
        {
            AVDevice audioDevice = new AVDevice();
            AVDevice videoDevice = new AVDevice();
            // The saved device names are matched only by name, so categories start empty and are
            // filled from the queried lists in SetCurDevice.
            audioDevice.Name = FsRegistry.GetSetting("configure", "audioDevice", "");
            audioDevice.Category = "";
            videoDevice.Name = FsRegistry.GetSetting("configure", "videoDevice", "");
            videoDevice.Category = "";
            // EverCam should not detect devices every time running, just detect the device that users selects.
            AVDevice[] videoAry = null;
            // A failed query leaves its array null. SetCurDevice then skips that device type, and
            // a null audio list leaves the audio name empty.
            AVDevice[] audioAry = null;
            GetDeviceAry(ref videoAry, "video");
            GetDeviceAry(ref audioAry, "audio");

            SetCurDevice(isAudioOnly, true, videoDevice, audioDevice, videoAry, audioAry);

            // A return of 2 means a DV video device was picked, -1 means no audio device was set,
            // 3 means audio and video are set, and 1 means audio only.
            if (videoDevice.Category == "DV")
            {
                // A DV device also carries sound, so SetCurDevice picks no separate audio device
                // and clears the audio name. Checking DV first is what stops that case from
                // becoming -1.
                return 2;
            }
            if (audioDevice.Name == "")
            {
                return -1;
            }

            if (videoDevice.Name != "")
            {
                return 3;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// A DV video device always wins, even for audio-only projects. Otherwise video is the
        /// saved device if it is in the list, or the first listed device when mustBeCurVideoDevice
        /// is false. Audio is skipped for DV. Otherwise it is the saved device if listed, or else
        /// the first one. Each choice is sent to the native library, and any failure shows an
        /// error, clears the caller's audio name and returns.
        /// </summary>
        public static void SetCurDevice(bool isAudioOnly, bool mustBeCurVideoDevice, AVDevice curVideoDevice, AVDevice curAudioDevice, AVDevice[] videoDeviceAry, AVDevice[] audioDeviceAry)
        {
            AVDevice tempVideoDevice = new AVDevice();
            AVDevice tempAudioDevice = new AVDevice();
            if (videoDeviceAry != null)
            {
                foreach (AVDevice avd in videoDeviceAry)
                {
                    if (avd.Category == "DV")
                    {
                        tempVideoDevice.CopyFrom(avd);
                        break;
                    }
                }
            }

            if (!isAudioOnly && tempVideoDevice.Category != "DV")
            {
                bool found = false;
                if (videoDeviceAry != null)
                {
                    foreach (AVDevice avd in videoDeviceAry)
                    {
                        if (avd.Name == curVideoDevice.Name)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (found)
                    {
                        tempVideoDevice.CopyFrom(curVideoDevice);
                    }
                    else if (!mustBeCurVideoDevice)
                    {
                        // Falls back to the first enumerated device. SetDeviceFromReg passes true
                        // for mustBeCurVideoDevice, so in that path an unlisted saved device means
                        // no video.
                        tempVideoDevice.CopyFrom(videoDeviceAry[0]);
                    }
                }
            }

            int ret = 0;
            if (tempVideoDevice.Name != "")
            {
                ret = FsApi.fsSetVideoDevice(tempVideoDevice.Name);
                if (ret == 0)
                {
                    MessageBox.Show("SetVideoDevice Error");
                    curAudioDevice.Name = "";
                    return;
                }
            }

            if (tempVideoDevice.Category != "DV") // audio
            {
                if (audioDeviceAry != null)
                {
                    bool found = false;
                    foreach (AVDevice avd in audioDeviceAry)
                    {
                        if (avd.Name == curAudioDevice.Name)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        tempAudioDevice.CopyFrom(curAudioDevice);
                    }
                    else
                    {
                        tempAudioDevice.CopyFrom(audioDeviceAry[0]);
                    }
                    ret = FsApi.fsSetAudioDevice(tempAudioDevice.Name);
                    if (ret == 0)
                    {
                        MessageBox.Show("SetAudioDevice Error");
                        curAudioDevice.Name = "";
                        return;
                    }
                }
            }

            // On success the chosen devices are written back into the caller's objects. An early
            // return on an error leaves them unchanged, but for the audio name, which is cleared.
            curVideoDevice.CopyFrom(tempVideoDevice);
            // The copies write the choice into the caller's objects. SetDeviceFromReg reads the
            // audio name and video category back from them, and an audio device left unset arrives
            // there as an empty name.
            curAudioDevice.CopyFrom(tempAudioDevice);
        }

        public static int DoubleCheckAVDevice(IntPtr videoHwnd, int width, int height, char[] charAry, string curAudioDeviceName)
        {
            try
            {
                // On -1, the devices are reset, the given audio device is chosen again and the
                // check runs once more, and that second result is returned. Any exception is
                // reported as -1.
                int retVal = FsApi.CheckAVDevice(videoHwnd, width, height, charAry);
                if (retVal == -1)
                {
                    FsApi.fsResetAVDevice();
                    FsApi.fsSetAudioDevice(curAudioDeviceName);
                    retVal = FsApi.CheckAVDevice(videoHwnd, width, height, charAry);
                }
                return retVal;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Installs the native message hook and then subclasses hWnd so hook messages reach
        /// MyWindowProc. The "PPT" recorder passes flag 0 after a 300 ms pause, and others pass 1.
        /// On F12_HOOK_FAIL the window is not subclassed and DoHook stays false, so a later
        /// StopHook does nothing.
        /// </summary>
        public static short StartHook(IntPtr hWnd)
        {
            DoF12Run = false;
            int isPPTflag = 1;
            if (Recorder == "PPT")
            {
                isPPTflag = 0;
                System.Threading.Thread.Sleep(300);
            }
            short retVal = FsApi.InstallMessageHook(hWnd, isPPTflag);
            if (retVal == (short)(F12HookStatus.F12_HOOK_FAIL))
            {
                return retVal;
            }

            SrcWndProc = FSubClass(hWnd);
            DoHook = true;
            return retVal;
        }

        public static void StopHook(IntPtr hWnd)
        {
            // DoHook makes repeated calls harmless: the hook is removed and the original window
            // procedure restored only once per StartHook.
            if (DoHook)
            {
                FsApi.UnInstallMessageHook();
                PUnSubClass(hWnd);
                DoHook = false;
            }
        }

        public static IntPtr FSubClass(IntPtr hWnd)
        {
            // Replaces the window procedure with the static delegate and returns the previous one,
            // which StartHook stores in SrcWndProc.
            return WinApi.SetWindowLong(hWnd, (int)WindowLongIndex.GWL_WINDOWPROC, pMyWindowProc);
        }

        public static void PUnSubClass(IntPtr hWnd)
        {
            WinApi.SetWindowLong(hWnd, (int)WindowLongIndex.GWL_WINDOWPROC, Global.SrcWndProc);
        }

        /// <summary>
        /// Handles the hook's private messages and passes everything else to the original window
        /// procedure. Handled messages return zero and are not passed on. While recording, pen
        /// messages draw through FsApi and the F12 message stops recording. When not recording, pen
        /// messages go to SendPenOp.
        /// </summary>
        public static IntPtr MyWindowProc(IntPtr hWnd, UInt32 uMsg, System.IntPtr wParam, IntPtr lParam)
        {
            const uint WM_ECODER_VOLUME = 1143;
            const uint WM_ECODER_LMDOWN = 32770;
            const uint WM_ECODER_LMUP = 32771;
            const uint WM_ECODER_EXIT = 32772;
            const uint WM_ECODER_CHANGECANVAS = 32778;
            const uint WM_ECODER_CHANGEWHITEBOARD = 32779;
            const uint WM_ECODER_F12KEY = 32780;

            switch (uMsg)
            {
                // wParam carries the current input volume, which LowVolDetect compares with 5.
                case WM_ECODER_VOLUME:
                    RecVol = wParam.ToInt32();
                    break;
                case WM_ECODER_LMDOWN:
                    if (IsRecording)
                        LMB_Drawing();
                    else
                        SendPenOp(WM_ECODER_LMDOWN);
                    break;
                case WM_ECODER_LMUP:
                    if (IsRecording)
                        FsApi.EndDraw();
                    else
                        SendPenOp(WM_ECODER_LMUP);
                    break;
                case WM_ECODER_EXIT:
                    if (IsRecording)
                        FsApi.EndDraw();
                    else
                        SendPenOp(WM_ECODER_EXIT);
                    break;
                case WM_ECODER_CHANGECANVAS:
                    // Canvas and whiteboard are never both present. An active whiteboard is
                    // removed first, and the loop pumps a few rounds of messages so it can close
                    // before the pen is reset and the canvas is toggled.
                    if (IsRecording)
                    {
                        if (FsApi.WhiteboardEnabled() == 1)
                        {
                            FsApi.DeleteWhiteboard();
                            for (int i = 1; i <= 10; i++)
                            {
                                Application.DoEvents();
                                System.Threading.Thread.Sleep(0);
                            }
                        }
                        InitPenDraw();
                        if (FsApi.CanvasEnabled() == 1)
                        {
                            FsApi.DeleteCanvas();
                        }
                        else
                        {
                            FsApi.CreateCanvas();
                        }
                    }
                    break;
                case WM_ECODER_CHANGEWHITEBOARD:
                    // The same sequence as the canvas message with the roles swapped: any canvas
                    // is removed first, then the whiteboard is toggled.
                    if (IsRecording)
                    {
                        if (FsApi.CanvasEnabled() == 1)
                        {
                            FsApi.DeleteCanvas();
                            for (int i = 1; i <= 10; i++)
                            {
                                Application.DoEvents();
                                System.Threading.Thread.Sleep(0);
                            }
                        }
                        InitPenDraw();
                        if (FsApi.WhiteboardEnabled() == 1)
                        {
                            FsApi.DeleteWhiteboard();
                        }
                        else
                        {
                            FsApi.CreateWhiteboard();
                        }
                    }
                    break;
                case WM_ECODER_F12KEY:
                    // DoF12Run makes any F12 message that arrives while F12Stop is running return
                    // without acting. The 200 ms pause happens before the guard is lifted.
                    // StartHook clears the flag too.
                    if (!DoF12Run)
                    {
                        DoF12Run = true;
                        if (IsRecording)
                        {
                            F12Stop();
                            System.Threading.Thread.Sleep(200);
                        }
                        DoF12Run = false;
                    }
                    break;
                default:
                    return WinApi.CallWindowProc(Global.SrcWndProc, hWnd, uMsg, wParam, lParam);
            }
            return IntPtr.Zero;
        }

        #region VIP
        /// <summary>
        /// Works out the registration result only once. The checked flag is set before
        /// CheckRegisterFree runs, so if that check throws, later reads return 0 without trying
        /// again.
        /// </summary>
        public static int RegisterFree
        {
            get
            {
                if (_hasCheckedRegisterFree)
                { // check only once
                    return _registerFree;
                }
                else
                {
                    _hasCheckedRegisterFree = true;
                    CheckRegisterFree();
                    return _registerFree;
                }
            }
        }

        public static string Organization;

        private static int _registerFree = 0;
        private static bool _hasCheckedRegisterFree = false;

        /// <summary>
        /// Reads the key text from reg.bin in AppPath and decodes it. It sets _registerFree to 1
        /// and stores the decoded organization only when the decoded version equals default.fsp's
        /// version with its dots removed. A missing file leaves the result at 0.
        /// </summary>
        private static void CheckRegisterFree()
        {
            if (File.Exists(Global.AppPath + "\\reg.bin"))
            {
                StreamReader fp = new StreamReader(Global.AppPath + "\\reg.bin");
                string key = fp.ReadToEnd();
                fp.Close();
                string fspVer, expDate, company;
                DecodeKey(key, out fspVer, out expDate, out company);
                if (fspVer == ProjectFsp.GetFspVer(Global.AppPath + "\\default.fsp").Replace(".", ""))
                {
                    _registerFree = 1;
                    Organization = company;
                }
            }
        }

        /// <summary>
        /// The key is hex text. Its first four bytes form key1 and its last four form key2, and the
        /// bytes between them are decoded in groups of four: each becomes (byte - key2[k]) XOR
        /// key1[(j+k)%4], with 256 added when negative. Decoded bytes 0-7 give the version
        /// characters and 8-15 the date characters. Bytes 16-17 give a character count, and each
        /// following pair of bytes gives one character of the company name. Any parse failure is
        /// swallowed, so outputs keep what was filled before it and otherwise stay empty.
        /// </summary>
        private static void DecodeKey(string key, out string fspVer, out string expDate, out string company)
        {
            fspVer = expDate = company = "";
            try
            {
                int[] key1 = new int[4]; int[] key2 = new int[4];
                int i = 0;
                for (; i < 4; i++)
                { key1[i] = Convert.ToInt32(key.Substring(i * 2, 2), 16); }
                int len = key.Length / 2 - 8;
                int[] src = new int[len]; int[] des = new int[len];
                i = 0;
                for (; i < len; i++)
                { src[i] = Convert.ToInt32(key.Substring(8 + i * 2, 2), 16); }
                i = 0;
                for (; i < 4; i++)
                { key2[i] = Convert.ToInt32(key.Substring(key.Length - 8 + i * 2, 2), 16); }
                int j = 0, k = 0, l = 0;
                for (; j < len / 4; j++)
                {
                    for (k = 0; k < 4; k++)
                    { l = 4 * j + k; des[l] = (src[l] - key2[k]) ^ key1[(j + k) % 4];
                        if (des[l] < 0) { des[l] += 256; }
                    }
                }
                k = 0;
                for (; k < 8; k++)
                { fspVer += Convert.ToChar(des[k]); }
                k = 0;
                for (; k < 8; k++)
                { expDate += Convert.ToChar(des[8 + k]); }
                j = 16;
                // The two length bytes are written as hex digits but parsed as decimal. Bytes 00
                // and 12 give "0012", which is 12.
                int crpnyLen = Convert.ToInt32(des[j].ToString("X2") + des[j + 1].ToString("X2"));
                j += 2;
                for (k = 0; k < crpnyLen; k++)
                {
                    // Each name character is built from two bytes, high then low, so 00 and 41
                    // give 0x0041, 'A'.
                    string tmp = Convert.ToChar(Convert.ToInt32(des[j + 2 * k].ToString("X2") + des[j + 2 * k + 1].ToString("X2"), 16)).ToString();
                    company += tmp;
                }
            }
            catch (Exception) { }
        }
        #endregion VIP
    }
}
