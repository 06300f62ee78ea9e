// Stand-in for the host's main window: the slide list (its selection is the document window's
// selection) and the ribbon built from the add-in's GetCustomUI, whose callbacks are called by
// name as the host does.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Core;

namespace PowerPointStub
{
    public class MainForm : Form, IRibbonUI
    {
        private const int RowHeight = 28;
        public readonly ListBox SlideList = new ListBox();
        private readonly PptApplication app;
        private readonly Panel ribbon = new Panel();
        private readonly Label tabLabel = new Label();
        private readonly List<RibbonItem> items = new List<RibbonItem>();
        private readonly Timer pump = new Timer();

        public MainForm(PptApplication app)
        {
            this.app = app;
            Text = "PowerPoint";
            Size = new Size(1024, 700);
            ribbon.Dock = DockStyle.Top;
            ribbon.Height = RowHeight * 3 + 54;
            ribbon.AutoScroll = true;
            tabLabel.SetBounds(6, 2, 400, 18);
            tabLabel.Font = new System.Drawing.Font(Font, FontStyle.Bold);
            ribbon.Controls.Add(tabLabel);
            Button slideShow = new Button();
            slideShow.Text = "Slide Show (F5)";
            slideShow.SetBounds(420, 0, 120, 22);
            slideShow.Click += (s, e) => StartShow();
            ribbon.Controls.Add(slideShow);
            KeyPreview = true;
            KeyDown += (s, e) => { if (e.KeyCode == Keys.F5) StartShow(); };
            SlideList.Dock = DockStyle.Fill;
            SlideList.SelectionMode = SelectionMode.MultiExtended;
            Controls.Add(SlideList);
            Controls.Add(ribbon);
            Activated += (s, e) => { if (app.Pres != null) app.Raise("WindowActivate", app.Pres, app); };
            FormClosing += (s, e) => app.Quit();
            // Windows' message loop runs the stand-in's own timers (the microphone level).
            pump.Interval = 100;
            pump.Tick += (s, e) => Native.StubPump();
            pump.Start();
        }

        private void StartShow()
        {
            if (app.Pres != null)
            {
                app.Guard("Slide Show", true, () => app.StartShow());
            }
        }

        public void ShowPresentation()
        {
            SlideList.Items.Clear();
            Text = app.Pres == null ? "PowerPoint" : System.IO.Path.GetFileName(app.Pres.FullName) + " - PowerPoint";
            if (app.Pres != null)
            {
                for (int i = 0; i < app.Pres.SlideList.Count; i++)
                {
                    PptPresentation.PptShape title = app.Pres.SlideList[i].TitleShape;
                    SlideList.Items.Add((i + 1) + "  " + (title == null ? "" : title.Text.Split('\r')[0]));
                }
                if (SlideList.Items.Count > 0)
                {
                    SlideList.SelectedIndex = 0;
                }
            }
        }

        // The add-in's tab: tab and group labels, a button per control, onLoad first.
        public void BuildRibbon()
        {
            foreach (GroupBox box in ribbon.Controls.OfType<GroupBox>().ToList())
            {
                box.Dispose();
            }
            items.Clear();
            IRibbonExtensibility ext = app.AddIn as IRibbonExtensibility;
            string xml = null;
            if (ext == null || !app.Guard("GetCustomUI", true, () => xml = ext.GetCustomUI("Microsoft.PowerPoint.Presentation")))
            {
                return;
            }
            XElement root = XElement.Parse(xml);
            // Only the first tab element in the XML is built in this stub, whereas PowerPoint
            // shows every tab the custom UI defines.
            XElement tab = root.Descendants().First(e => e.Name.LocalName == "tab");
            tabLabel.Text = (string)tab.Attribute("label");
            foreach (XElement group in tab.Elements().Where(e => e.Name.LocalName == "group"))
            {
                GroupBox box = new GroupBox();
                box.Text = (string)group.Attribute("label");
                ribbon.Controls.Add(box);
                foreach (XElement control in group.Descendants().Where(e => e.Attribute("id") != null))
                {
                    RibbonItem item = new RibbonItem(control);
                    item.Button.Text = (string)control.Attribute("label");
                    item.Button.Click += (s, e) => ClickControl(item.Id);
                    box.Controls.Add(item.Button);
                    items.Add(item);
                }
            }
            string onLoad = (string)root.Attribute("onLoad");
            if (onLoad != null)
            {
                Callback(onLoad, "onLoad", false, this);
            }
            foreach (RibbonItem item in items)
            {
                Refresh(item);
            }
            LayoutRibbon();
        }

        // Asks the control's getVisible and getImage again, as InvalidateControl makes the host do.
        private void Refresh(RibbonItem item)
        {
            string getVisible = (string)item.Xml.Attribute("getVisible"), getImage = (string)item.Xml.Attribute("getImage");
            if (getVisible != null)
            {
                object visible = Callback(getVisible, item.Id, false, item);
                item.Visible = !(visible is bool) || (bool)visible;
            }
            if (getImage != null)
            {
                object image = Callback(getImage, item.Id, false, item);
                item.Button.TextImageRelation = TextImageRelation.ImageAboveText;
                // An IPictureDisp would need OLE, which Mono lacks: only an Image gives an icon.
                item.Button.Image = image as Image;
            }
        }

        private void LayoutRibbon()
        {
            int x = 4;
            foreach (GroupBox box in items.Select(i => (GroupBox)i.Button.Parent).Distinct())
            {
                int col = 6, row = 0, colWidth = 0;
                foreach (RibbonItem item in items.Where(i => i.Button.Parent == box))
                {
                    item.Button.Visible = item.Visible;
                    if (!item.Visible)
                    {
                        continue;
                    }
                    bool large = (string)item.Xml.Attribute("size") == "large";
                    Size size = TextRenderer.MeasureText(item.Button.Text, item.Button.Font);
                    if (large || row == 3)
                    {
                        col += colWidth;
                        row = 0;
                        colWidth = 0;
                    }
                    item.Button.SetBounds(col, 18 + row * RowHeight, size.Width + 16, large ? RowHeight * 3 - 2 : RowHeight - 2);
                    colWidth = Math.Max(colWidth, size.Width + 20);
                    row = large ? 3 : row + 1;
                }
                box.SetBounds(x, 22, col + colWidth + 6, RowHeight * 3 + 24);
                x += box.Width + 4;
            }
        }

        public void ClickControl(string id)
        {
            RibbonItem item = items.First(i => i.Id == id);
            string onAction = (string)item.Xml.Attribute("onAction");
            if (onAction != null)
            {
                Callback(onAction, id, true, item);
            }
        }

        public bool IsControlVisible(string id)
        {
            return items.First(i => i.Id == id).Visible;
        }

        // IRibbonUI, as handed to the add-in's onLoad.
        public void InvalidateControl(string id)
        {
            // This stub calls the control's callbacks again at once and lays the ribbon out anew,
            // whereas PowerPoint's InvalidateControl only marks the control and asks its callbacks
            // when the control is next shown.
            foreach (RibbonItem item in items.Where(i => i.Id == id))
            {
                Refresh(item);
            }
            LayoutRibbon();
        }

        // A callback named in the ribbon XML, called on the add-in object by name.
        private object Callback(string name, string id, bool show, object arg)
        {
            object result = null;
            app.Guard(name + " (" + id + ")", show, () =>
            {
                System.Reflection.MethodInfo method = app.AddIn.GetType().GetMethod(name);
                if (method == null)
                {
                    throw new MissingMethodException(app.AddIn.GetType().FullName, name);
                }
                result = method.Invoke(app.AddIn, new object[] { arg });
            });
            return result;
        }

        private class RibbonItem : IRibbonControl
        {
            public readonly XElement Xml;
            public readonly Button Button = new Button();
            public bool Visible = true;

            public RibbonItem(XElement xml)
            {
                Xml = xml;
            }

            public string Id { get { return (string)Xml.Attribute("id"); } }
        }
    }
}
