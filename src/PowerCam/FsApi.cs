using System;
using System.Runtime.InteropServices;
using System.Text;

namespace PowerCam
{
    // Imports of the recording SDK (fsEncoder.dll): encoder, devices, hooks and the media file (media.fs)
    public static class FsApi
    {
        private const string DLL = "fsEncoder.dll";

        // Devices: "name##category" entries joined by "_&&_"
        [DllImport(DLL, CharSet = CharSet.Ansi)]
        public static extern int fsQueryAudioDevice(StringBuilder deviceStr, int size);
        [DllImport(DLL, CharSet = CharSet.Ansi)]
        public static extern int fsQueryVideoDevice(StringBuilder deviceStr, int size);
        [DllImport(DLL, CharSet = CharSet.Ansi)]
        public static extern int fsSetAudioDevice(string name);
        [DllImport(DLL, CharSet = CharSet.Ansi)]
        public static extern int fsSetVideoDevice(string name);
        [DllImport(DLL)]
        public static extern int fsResetAVDevice();
        [DllImport(DLL, CharSet = CharSet.Ansi)]
        public static extern int CheckAVDevice(IntPtr hwnd, int width, int height, char[] buf);
        [DllImport(DLL)]
        public static extern int CanRecordSystemAudio();
        [DllImport(DLL)]
        public static extern int EnableRecSystemAudio(int enable);

        // Encoder
        [DllImport(DLL)]
        public static extern int EncoderInitDevice();
        [DllImport(DLL)]
        public static extern int EncoderQueryDevice();
        [DllImport(DLL)]
        public static extern int EncoderCloseDevice();
        [DllImport(DLL, CharSet = CharSet.Ansi)]
        public static extern int EncoderSetFilename(string fsFile, string projectFile, string indexFile);
        [DllImport(DLL)]
        public static extern int SetCaptureArea(int left, int top, int right, int bottom);
        [DllImport(DLL)]
        public static extern int SetCaptureFrameRate(int fps);
        [DllImport(DLL)]
        public static extern int EncoderTransparent();
        [DllImport(DLL)]
        public static extern int EnableHotKey(int enable);
        [DllImport(DLL)]
        public static extern int EncoderStart(int format);
        [DllImport(DLL)]
        public static extern int EncoderState();
        [DllImport(DLL)]
        public static extern int EncoderStop(int waitMs);
        [DllImport(DLL)]
        public static extern int AddKeyFrame();
        [DllImport(DLL)]
        public static extern int SetVolumeMeter(IntPtr hWnd);

        // Message hook of the recorded window (F12, mouse, canvas and whiteboard keys)
        [DllImport(DLL)]
        public static extern short InstallMessageHook(IntPtr hWnd, int isPPT);
        [DllImport(DLL)]
        public static extern int UnInstallMessageHook();

        // Drawing on the recorded screen
        [DllImport(DLL)]
        public static extern int StartDraw();
        [DllImport(DLL)]
        public static extern int EndDraw();
        [DllImport(DLL)]
        public static extern int SetPenAttr(int attr, int value);
        [DllImport(DLL)]
        public static extern int CreateCanvas();
        [DllImport(DLL)]
        public static extern int DeleteCanvas();
        [DllImport(DLL)]
        public static extern int CanvasEnabled();
        [DllImport(DLL)]
        public static extern int CreateWhiteboard();
        [DllImport(DLL)]
        public static extern int DeleteWhiteboard();
        [DllImport(DLL)]
        public static extern int WhiteboardEnabled();

        // Media file
        [DllImport(DLL, CharSet = CharSet.Ansi)]
        public static extern int GetLength(string fsFile);
        [DllImport(DLL, CharSet = CharSet.Ansi)]
        public static extern int GetFileHeaderDim(string fsFile, ref int width, ref int height);
        [DllImport(DLL, CharSet = CharSet.Ansi)]
        public static extern int GetKeyframeDim(string fsFile, int pos, ref int width, ref int height);
        [DllImport(DLL, CharSet = CharSet.Ansi)]
        public static extern int GetKeyframePos(string fsFile, int pos);
        [DllImport(DLL, CharSet = CharSet.Ansi)]
        public static extern int IsEmptyProject(string fsFile);
        [DllImport(DLL, CharSet = CharSet.Ansi)]
        public static extern int verifyFsFile(string fsFile);
        [DllImport(DLL, CharSet = CharSet.Ansi)]
        public static extern int verifyWholeFsFile(string fsFile);
        [DllImport(DLL, CharSet = CharSet.Ansi)]
        public static extern int GetFreeTag(string fsFile);
        [DllImport(DLL, CharSet = CharSet.Ansi)]
        public static extern int SetFreeTag(string fsFile);
        [DllImport(DLL, CharSet = CharSet.Ansi)]
        public static extern int GetECTState(string fsFile);
        [DllImport(DLL, CharSet = CharSet.Ansi)]
        public static extern int GetExtendDataFromProject(string fsFile, string projectFile, string cursorFile, string photoFile, string indexFile);
        [DllImport(DLL, CharSet = CharSet.Ansi)]
        public static extern int SetExtendDataInProject(string fsFile, string projectFile, string cursorFile, string photoFile, string indexFile);
    }
}
