using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace PowerCam
{
    // One entry of the project's index: a slide title at a media position (ms)
    public class FspIndex
    {
        public string Title;
        public int Pos;
        public string Time;
        // Two further texts of an entry, kept as given
        public string S1;
        public string S2;

        public FspIndex(string title, int pos, string time, string s1, string s2)
        {
            Title = title;
            Pos = pos;
            Time = time;
            S1 = s1;
            S2 = s2;
        }
    }

    // The project file project.fsp:
    // <project version="8.0.0.0"><abstract>..</abstract><settings>..</settings><index><item .../></index></project>
    public class ProjectFsp
    {
        public List<FspIndex> IndexList = new List<FspIndex>();
        public int Duration;
        public string MaxScreenSize = "";
        public string Title = "";
        public string Author = "";
        public string Manager = "";
        public string Company = "";
        public string Category = "";
        public string Comments = "";
        public string Keywords = "";
        public string VideoSize = "";
        public string VideoBitrate = "";
        public string AudioBitrate = "";
        public string PhotoFile = "";
        public string Template = "";

        // The version is kept as loaded; a project never loaded gets this product's.
        private string _version = Global.PRODUCT_MAJOR_VERSION + "." + Global.PRODUCT_MINOR_VERSION + ".0.0";

        // The root's version, or "0" when the file cannot be read or has none: older than any
        // product, so InitProjectFolder goes on to Load, which reports the fault.
        public static string GetFspVer(string path)
        {
            try
            {
                string version = ReadXml(path).DocumentElement.GetAttribute("version");
                return (version == "") ? "0" : version;
            }
            catch
            {
                return "0";
            }
        }

        public bool Load(string path)
        {
            try
            {
                XmlElement root = ReadXml(path).DocumentElement;
                if (root.Name != "project")
                {
                    throw new FormatException("not a project file");
                }
                List<FspIndex> indexList = new List<FspIndex>();
                foreach (XmlElement item in root.SelectNodes("index/item"))
                {
                    indexList.Add(new FspIndex(item.GetAttribute("title"), Int32.Parse(item.GetAttribute("pos")), item.GetAttribute("time"), item.GetAttribute("s1"), item.GetAttribute("s2")));
                }
                Duration = Int32.Parse(Field(root, "settings/duration", "0"));
                MaxScreenSize = Field(root, "settings/maxScreenSize", "");
                VideoSize = Field(root, "settings/videoSize", "");
                VideoBitrate = Field(root, "settings/videoBitrate", "");
                AudioBitrate = Field(root, "settings/audioBitrate", "");
                PhotoFile = Field(root, "settings/photoFile", "");
                Template = Field(root, "settings/template", "");
                Title = Field(root, "abstract/title", "");
                Author = Field(root, "abstract/author", "");
                Manager = Field(root, "abstract/manager", "");
                Company = Field(root, "abstract/company", "");
                Category = Field(root, "abstract/category", "");
                Comments = Field(root, "abstract/comments", "");
                Keywords = Field(root, "abstract/keywords", "");
                _version = root.GetAttribute("version");
                IndexList = indexList;
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Cannot open the project file \"" + path + "\"! (" + ex.Message + ")", Global.MsgTitle);
                return false;
            }
        }

        // "" saves to the project folder's project.fsp.
        public void Save(string path)
        {
            if (path == "")
            {
                path = Global.ProjectFolder + "\\project.fsp";
            }
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = doc.CreateElement("project");
            root.SetAttribute("version", _version);
            doc.AppendChild(root);

            XmlElement group = AddElement(root, "abstract", null);
            AddElement(group, "title", Title);
            AddElement(group, "author", Author);
            AddElement(group, "manager", Manager);
            AddElement(group, "company", Company);
            AddElement(group, "category", Category);
            AddElement(group, "comments", Comments);
            AddElement(group, "keywords", Keywords);

            group = AddElement(root, "settings", null);
            AddElement(group, "duration", Duration.ToString());
            AddElement(group, "maxScreenSize", MaxScreenSize);
            AddElement(group, "videoSize", VideoSize);
            AddElement(group, "videoBitrate", VideoBitrate);
            AddElement(group, "audioBitrate", AudioBitrate);
            AddElement(group, "photoFile", PhotoFile);
            AddElement(group, "template", Template);

            group = AddElement(root, "index", null);
            foreach (FspIndex fi in IndexList)
            {
                XmlElement item = AddElement(group, "item", null);
                item.SetAttribute("title", fi.Title);
                item.SetAttribute("pos", fi.Pos.ToString());
                item.SetAttribute("time", fi.Time);
                item.SetAttribute("s1", fi.S1);
                item.SetAttribute("s2", fi.S2);
            }
            Global.FsXmlSave(doc, path);
        }

        // The last index entry takes the new title, position, time and text.
        public void SetLastItem(string title, int pos, string time, string s)
        {
            FspIndex last = IndexList[IndexList.Count - 1];
            last.Title = title;
            last.Pos = pos;
            last.Time = time;
            last.S1 = s;
        }

        // Read through a stream: a backslash path is no URI.
        private static XmlDocument ReadXml(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            using (StreamReader sr = new StreamReader(path))
            {
                doc.Load(sr);
            }
            return doc;
        }

        private static string Field(XmlElement root, string xpath, string defaultValue)
        {
            XmlNode node = root.SelectSingleNode(xpath);
            return (node == null) ? defaultValue : node.InnerText;
        }

        private static XmlElement AddElement(XmlElement parent, string name, string text)
        {
            XmlElement e = parent.OwnerDocument.CreateElement(name);
            if (!String.IsNullOrEmpty(text))
            {
                e.InnerText = text;
            }
            parent.AppendChild(e);
            return e;
        }
    }
}
