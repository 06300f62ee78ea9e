using System;
using System.IO;
using Microsoft.Win32;

namespace PowerCam
{
    // Per-user settings in the registry, by section and key
    public static class FsRegistry
    {
        private const string SETTINGS_KEY = "Software\\SymeRex\\EverCam";

        // A section may name subkeys, e.g. "tokens\\PowerPoint".
        public static string GetSetting(string section, string key, string defaultValue)
        {
            return ReadValue(Registry.CurrentUser, SETTINGS_KEY + "\\" + section, key) ?? defaultValue;
        }

        public static void SaveSetting(string section, string key, string value)
        {
            using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(SETTINGS_KEY + "\\" + section))
            {
                rk.SetValue(key, value);
            }
        }

        // The value as text, or "" when the key or value is absent.
        public static string Read(RegistryKey root, string path, string name)
        {
            return ReadValue(root, path, name) ?? "";
        }

        // null when the key or value is absent
        private static string ReadValue(RegistryKey root, string path, string name)
        {
            using (RegistryKey rk = root.OpenSubKey(path))
            {
                object value = (rk == null) ? null : rk.GetValue(name);
                return (value == null) ? null : value.ToString();
            }
        }

        // Called right before recording: until the project holds recorded media, the user's
        // current recording settings become the project's own.
        public static void USaveProjSetting(string projectFile)
        {
            string mediaFile = projectFile.Substring(0, projectFile.LastIndexOf('\\') + 1) + "media.fs";
            if (File.Exists(mediaFile) && FsApi.IsEmptyProject(mediaFile) == 0)
            {
                return;
            }
            Global.Fsp.VideoSize = GetSetting("configure", "videoSize", "");
            Global.Fsp.AudioBitrate = GetSetting("configure", "audioBitrate", "32");
            Global.Fsp.Save(projectFile);
        }
    }
}
