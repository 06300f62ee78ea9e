// Stand-in for the host's presentation objects: it reads a real .pptx (slide order and size,
// title placeholders, text shapes with their top and font size, document properties, Mark as
// Final, transitions); SaveAs to PNG writes blank images, as no renderer is rebuilt here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

namespace PowerPointStub
{
    public class PptPresentation : Presentation, PageSetup, SlideShowSettings, Slides, Master
    {
        private static readonly XNamespace P = "http://schemas.openxmlformats.org/presentationml/2006/main";
        private static readonly XNamespace A = "http://schemas.openxmlformats.org/drawingml/2006/main";
        private static readonly XNamespace R = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        private static readonly XNamespace Rel = "http://schemas.openxmlformats.org/package/2006/relationships";
        private const float EmuPerPoint = 12700f;

        public readonly PptApplication App;
        public readonly List<PptSlide> SlideList = new List<PptSlide>();
        public readonly Dictionary<string, string> Properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public PptPresentation(PptApplication app, string path)
        {
            App = app;
            FullName = path;
            Saved = MsoTriState.msoTrue;
            ShowType = PpSlideShowType.ppShowTypeSpeaker;
            using (ZipArchive zip = ZipFile.OpenRead(path))
            {
                XElement pres = Read(zip, "ppt/presentation.xml");
                XElement size = pres.Element(P + "sldSz");
                SlideWidth = (float)size.Attribute("cx") / EmuPerPoint;
                SlideHeight = (float)size.Attribute("cy") / EmuPerPoint;
                Dictionary<string, string> rels = Read(zip, "ppt/_rels/presentation.xml.rels").Elements(Rel + "Relationship")
                    .ToDictionary(r => (string)r.Attribute("Id"), r => (string)r.Attribute("Target"));
                foreach (XElement id in pres.Descendants(P + "sldId"))
                {
                    string target = rels[(string)id.Attribute(R + "id")];
                    SlideList.Add(new PptSlide(this, Read(zip, target.StartsWith("/") ? target.Substring(1) : "ppt/" + target)));
                }
                // Core and app properties under the names the host gives them; Mark as Final is a custom one.
                string[] names = { "title", "title", "creator", "author", "category", "category", "description", "comments", "keywords", "keywords", "Manager", "manager", "Company", "company" };
                foreach (XElement e in Read(zip, "docProps/core.xml").Elements().Concat(Read(zip, "docProps/app.xml").Elements()))
                {
                    int i = Array.IndexOf(names, e.Name.LocalName);
                    if (i % 2 == 0 && e.Value != "")
                    {
                        Properties[names[i + 1]] = e.Value;
                    }
                }
                Final = Read(zip, "docProps/custom.xml").Elements().Any(e => (string)e.Attribute("name") == "_MarkAsFinal" && e.Value.Trim() == "true");
            }
        }

        // A part of the package; a missing one reads as empty.
        private static XElement Read(ZipArchive zip, string name)
        {
            ZipArchiveEntry entry = zip.GetEntry(name);
            if (entry == null)
            {
                return new XElement("missing");
            }
            using (Stream s = entry.Open())
            {
                return XDocument.Load(s).Root;
            }
        }

        public string FullName { get; private set; }
        public MsoTriState Saved { get; set; }
        public bool Final { get; set; }
        public PageSetup PageSetup { get { return this; } }
        public SlideShowSettings SlideShowSettings { get { return this; } }
        public Slides Slides { get { return this; } }
        public dynamic BuiltInDocumentProperties { get { return new DocumentProperty(Properties, null); } }
        public float SlideWidth { get; set; }
        public float SlideHeight { get; set; }
        float Master.Height { get { return SlideHeight; } }

        int Slides.Count { get { return SlideList.Count; } }
        /// <summary>
        /// Only a 1-based number is taken as the index in this stub; PowerPoint's Slides also takes
        /// a slide's name, which Convert.ToInt32 here rejects with an exception.
        /// </summary>
        Slide Slides.this[object Index] { get { return SlideList[Convert.ToInt32(Index) - 1]; } }
        IEnumerator IEnumerable.GetEnumerator() { return SlideList.GetEnumerator(); }

        public PpSlideShowType ShowType { get; set; }

        // Starts the show, or gives the window of the one already running.
        public SlideShowWindow Run()
        {
            if (App.Show == null)
            {
                App.Show = new SlideShow(this);
                App.Show.Start();
            }
            return App.Show;
        }

        public void SaveAs(string FileName, PpSaveAsFileType FileFormat, MsoTriState EmbedTrueTypeFonts)
        {
            // Every format but PNG throws in this stub, while PowerPoint's SaveAs writes the other
            // formats it lists too.
            if (FileFormat != PpSaveAsFileType.ppSaveAsPNG)
            {
                throw new NotSupportedException("Only ppSaveAsPNG is stood in for.");
            }
            Directory.CreateDirectory(FileName);
            for (int i = 0; i < SlideList.Count; i++)
            {
                using (Bitmap bmp = new Bitmap((int)(SlideWidth * 96 / 72), (int)(SlideHeight * 96 / 72)))
                using (Graphics g = Graphics.FromImage(bmp))
                using (FileStream fs = File.Create(Path.Combine(FileName, "Slide" + (i + 1) + ".PNG")))
                {
                    g.Clear(Color.White);
                    bmp.Save(fs, ImageFormat.Png);
                }
            }
        }

        // The document's properties, read late-bound: [name].value; an unset one throws.
        public class DocumentProperty
        {
            private Dictionary<string, string> values;
            private string name;

            public DocumentProperty(Dictionary<string, string> values, string name)
            {
                this.values = values;
                this.name = name;
            }

            public DocumentProperty this[string name] { get { return new DocumentProperty(values, name); } }

            // Lower case as the add-in spells it; COM would bind it case-insensitively.
            public string value
            {
                get
                {
                    if (!values.ContainsKey(name)) throw new COMException("Unspecified error", unchecked((int)0x80004005));
                    return values[name];
                }
            }
        }

        public class PptSlide : Slide, Shapes, SlideShowTransition
        {
            public readonly PptPresentation Pres;
            public readonly List<PptShape> ShapeList = new List<PptShape>();
            private PpEntryEffect effect;

            public PptSlide(PptPresentation pres, XElement xml)
            {
                Pres = pres;
                foreach (XElement sp in xml.Descendants(P + "sp"))
                {
                    ShapeList.Add(new PptShape(sp));
                }
                // Any transition element reads as Fade and its absence as None in this stub,
                // whereas PowerPoint reports the effect the slide actually has.
                effect = xml.Element(P + "transition") != null ? PpEntryEffect.ppEffectFade : PpEntryEffect.ppEffectNone;
            }

            public PptShape TitleShape { get { return ShapeList.FirstOrDefault(s => s.IsTitle); } }
            public Shapes Shapes { get { return this; } }
            public SlideShowTransition SlideShowTransition { get { return this; } }
            public Master Master { get { return Pres; } }
            public int Count { get { return ShapeList.Count; } }
            /// <summary>
            /// As with Slides, only a 1-based number is taken here, not a shape's name as
            /// PowerPoint also allows.
            /// </summary>
            public Shape this[object Index] { get { return ShapeList[Convert.ToInt32(Index) - 1]; } }
            public MsoTriState HasTitle { get { return TitleShape != null ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
            public Shape Title { get { return TitleShape; } }
            public IEnumerator GetEnumerator() { return ShapeList.GetEnumerator(); }

            public PpEntryEffect EntryEffect
            {
                get { return effect; }
                set
                {
                    if (value != effect)
                    {
                        effect = value;
                        Pres.Saved = MsoTriState.msoFalse;
                    }
                }
            }
        }

        public class PptShape : Shape, TextFrame, TextRange, Microsoft.Office.Interop.PowerPoint.Font
        {
            public readonly bool IsTitle;
            public readonly bool HasBody;

            public PptShape(XElement sp)
            {
                string type = sp.Descendants(P + "ph").Select(ph => (string)ph.Attribute("type")).FirstOrDefault();
                IsTitle = type == "title" || type == "ctrTitle";
                XElement body = sp.Element(P + "txBody");
                HasBody = body != null;
                XElement off = sp.Descendants(A + "off").FirstOrDefault();
                BoundTop = off == null ? 0 : (float)off.Attribute("y") / EmuPerPoint;
                XAttribute sz = sp.Descendants(A + "rPr").Select(r => r.Attribute("sz")).FirstOrDefault(a => a != null);
                // The size comes from the first run that sets one, or 18 when none does, in this
                // stub; PowerPoint resolves sizes inherited from the layout and master.
                Size = sz == null ? 18 : (float)sz / 100;
                // Paragraphs are separated by a carriage return, as the host gives them.
                Text = HasBody ? string.Join("\r", body.Elements(A + "p").Select(p => string.Concat(p.Descendants(A + "t").Select(t => t.Value)))) : "";
            }

            public TextFrame TextFrame { get { return this; } }
            public MsoTriState HasTextFrame { get { return HasBody ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
            public MsoTriState HasText { get { return Text != "" ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
            public TextRange TextRange { get { return this; } }
            public string Text { get; private set; }
            public float BoundTop { get; private set; }
            public Microsoft.Office.Interop.PowerPoint.Font Font { get { return this; } }
            public float Size { get; set; }
        }
    }
}
