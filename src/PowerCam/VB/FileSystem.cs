using System;

namespace PowerCam.VB
{
    // Folder helpers, handed on to Microsoft.VisualBasic
    public static class FileSystem
    {
        // Copies the folder's contents into dst (created when absent).
        public static void CopyFolder(string src, string dst, bool overwrite)
        {
            Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(src, dst, overwrite);
        }
    }
}
