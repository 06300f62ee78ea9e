/*
 * Edits a control-list XML file in place, by loading it, changing it and writing it back to the
 * same path. SetPowerPointQat swaps an "x1:rec" control for an "fsp:rec" control bound to the
 * "PowerCamPPT.Connect" namespace. RemovePowerPointQat takes that control back out. Both methods
 * walk to the same fixed node.
 */
using System.Xml;

namespace SymeRex
{
    public class AddIn
    {
        public static void SetPowerPointQat(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver keeps Load from fetching any external DTD or entity the file names.
            doc.XmlResolver = null;
            doc.Load(fileName);
            bool isChanged = false;
            // The control list is the root's first child's first child's first child; a file
            // without that nesting makes this line throw.
            XmlNode node = doc.DocumentElement.FirstChild.FirstChild.FirstChild;
            foreach (XmlNode child in node.ChildNodes)
            {
                // Only the first "x1:rec" match is removed, and the break stops the foreach right
                // after the list it walks has changed.
                if ((child.Attributes["idQ"] != null) && (child.Attributes["idQ"].InnerText == "x1:rec"))
                {
                    node.RemoveChild(child);
                    doc.DocumentElement.RemoveAttribute("xmlns:x1");
                    isChanged = true;
                    break;
                }
            }
            XmlAttribute attr = doc.DocumentElement.Attributes["xmlns:fsp"];
            // An existing fsp declaration holding any other value is rewritten.
            if ((attr != null) && (attr.InnerText != "PowerCamPPT.Connect"))
            {
                attr.InnerText = "PowerCamPPT.Connect";
                isChanged = true;
            }
            bool found = false;
            foreach (XmlNode control in node.ChildNodes)
            {
                if ((control.Attributes["idQ"] != null) && (control.Attributes["idQ"].InnerText == "fsp:rec"))
                {
                    found = true;
                    break;
                }
            }
            // With no "fsp:rec" control present, one is appended in the list's own namespace and
            // the fsp declaration is prepended to the root.
            if (!found)
            {
                XmlElement element = doc.CreateElement("mso:control", node.NamespaceURI);
                element.SetAttribute("idQ", "fsp:rec");
                element.SetAttribute("visible", "true");
                element.SetAttribute("getImage", "GetImage");
                node.AppendChild(element);
                XmlAttribute nsAttr = doc.CreateAttribute("xmlns:fsp");
                nsAttr.InnerText = "PowerCamPPT.Connect";
                doc.DocumentElement.Attributes.Prepend(nsAttr);
                isChanged = true;
            }
            // A file that needed no change is not rewritten.
            if (isChanged)
            {
                doc.Save(fileName);
            }
        }

        public static void RemovePowerPointQat(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(fileName);
            XmlNode node = doc.DocumentElement.FirstChild.FirstChild.FirstChild;
            foreach (XmlNode child in node.ChildNodes)
            {
                // With no "fsp:rec" control, nothing is removed and the file is not saved.
                if ((child.Attributes["idQ"] != null) && (child.Attributes["idQ"].InnerText == "fsp:rec"))
                {
                    node.RemoveChild(child);
                    doc.DocumentElement.RemoveAttribute("xmlns:fsp");
                    doc.Save(fileName);
                    break;
                }
            }
        }
    }
}
