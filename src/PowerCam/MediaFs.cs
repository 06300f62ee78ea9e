using System;
using System.Windows.Forms;

namespace PowerCam
{
    // Checks of the media file (media.fs) against the project, through the recording SDK
    public static class MediaFs
    {
        // Position (ms) of the last key frame of the media, -1 when it has none
        public static int GetLastKeyframePos(string fsFile, string projFolder)
        {
            return FsApi.GetKeyframePos(fsFile, FsApi.GetLength(fsFile));
        }

        // The SDK can read the media file's format
        public static bool IsFsFmtCompatible(string fsFile)
        {
            if (FsApi.verifyFsFile(fsFile) == 0)
            {
                MessageBox.Show(Lang.GetResource("frmCommon", "msgNeedNewVer", "Incompatible project version! Please upgrade your %p!"), Global.MsgTitle);
                return false;
            }
            return true;
        }

        // Index entries past the media's length (pause locations beyond what was recorded) are
        // dropped and the duration is capped at the length. False when the media can't be read.
        public static bool FixProjectFile(ProjectFsp fsp)
        {
            int length = 0;
            if (System.IO.File.Exists(Global.SingleProjectFile))
            {
                length = FsApi.GetLength(Global.SingleProjectFile);
                if (length < 0)
                {
                    return false;
                }
            }
            int count = fsp.IndexList.Count;
            fsp.IndexList.RemoveAll(delegate (FspIndex fi) { return fi.Pos > length; });
            bool isChanged = (fsp.IndexList.Count != count);
            if (fsp.Duration > length)
            {
                fsp.Duration = length;
                isChanged = true;
            }
            if (isChanged)
            {
                fsp.Save("");
            }
            return true;
        }
    }
}
