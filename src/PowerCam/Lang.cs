using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace PowerCam
{
    // Strings of the language named in help\lang.txt, from lang\<code>.ini in the install folder
    public static class Lang
    {
        // "section.key" -> value, read once
        private static Dictionary<string, string> _strings = null;

        public static string GetResource(string section, string key, string defaultValue)
        {
            string value;
            if (TryGet(section, key, out value))
            {
                return value;
            }
            return defaultValue.Replace("%p", Global.PRODUCT_NAME);
        }

        // Section = form name: key "this" is the caption, other keys are control names.
        public static void FormCultureLanguage(Form f)
        {
            string text;
            if (TryGet(f.Name, "this", out text))
            {
                f.Text = text;
            }
            SetControlTexts(f.Name, f.Controls);
        }

        private static void SetControlTexts(string section, Control.ControlCollection controls)
        {
            foreach (Control c in controls)
            {
                string text;
                if (TryGet(section, c.Name, out text))
                {
                    c.Text = text;
                }
                SetControlTexts(section, c.Controls);
            }
        }

        private static bool TryGet(string section, string key, out string value)
        {
            if (_strings == null)
            {
                _strings = Load();
            }
            if (!_strings.TryGetValue(section + "." + key, out value))
            {
                return false;
            }
            value = value.Replace("\\n", Environment.NewLine).Replace("%p", Global.PRODUCT_NAME);
            return true;
        }

        private static Dictionary<string, string> Load()
        {
            Dictionary<string, string> strings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // First line of help\lang.txt, as frmLargeCapSize reads it; an unknown code falls back to en.ini.
            string code = "en";
            if (File.Exists(Global.AppPath + "\\help\\lang.txt"))
            {
                using (StreamReader sr = new StreamReader(Global.AppPath + "\\help\\lang.txt"))
                {
                    string line = sr.ReadLine();
                    if (line != null)
                    {
                        code = line.Trim();
                    }
                }
            }
            string path = Global.AppPath + "\\lang\\" + code + ".ini";
            if (!File.Exists(path))
            {
                path = Global.AppPath + "\\lang\\en.ini";
                if (!File.Exists(path))
                {
                    return strings;
                }
            }
            // INI: [section], key=value, lines starting with ';' are comments.
            string section = "";
            foreach (string rawLine in File.ReadAllLines(path))
            {
                string line = rawLine.Trim();
                if (line == "" || line.StartsWith(";"))
                {
                    continue;
                }
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq > 0)
                {
                    strings[section + "." + line.Substring(0, eq).Trim()] = line.Substring(eq + 1);
                }
            }
            return strings;
        }
    }
}
