// Stand-in for the host's slide show: its window, view and pointer colour. It shows each slide's
// text on a blank slide, moves with the host's keys and mouse, hands every key and left button to
// stubs/win32 as Windows hands them to hooks, and raises the show's events as the host does.
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

namespace PowerPointStub
{
    public class SlideShow : SlideShowWindow, SlideShowView, ColorFormat
    {
        public readonly PptPresentation Pres;
        public readonly ShowForm Form;
        public bool Ended;
        private int position = 1;
        private PpSlideShowPointerType pointer = PpSlideShowPointerType.ppSlideShowPointerAutoArrow;
        private int rgb = 255;

        public SlideShow(PptPresentation pres)
        {
            Pres = pres;
            Form = new ShowForm(this);
        }

        internal void Start()
        {
            Form.Show();
            Form.Activate();
            Pres.App.Raise("SlideShowBegin", this);
            Pres.App.Raise("SlideShowNextSlide", this);
        }

        // Once the show has ended its view answers nothing, as with the host's released window.
        private void Check()
        {
            if (Ended) throw new COMException("The slide show window is closed.", unchecked((int)0x80048240));
        }

        public SlideShowView View { get { return this; } }
        public Presentation Presentation { get { return Pres; } }
        public float Left { get; set; }
        public float Top { get; set; }
        public void Activate()
        {
            Form.Activate();
            Form.Focus();
        }

        public PptPresentation.PptSlide CurrentSlide { get { return Pres.SlideList[position - 1]; } }
        public Slide Slide { get { Check(); return CurrentSlide; } }
        public int CurrentShowPosition { get { Check(); return position; } }
        /// <summary>
        /// In this stub State always reports running; the host's view also reports paused,
        /// black-screen, white-screen and done states.
        /// </summary>
        public PpSlideShowState State { get { Check(); return PpSlideShowState.ppSlideShowRunning; } }
        public PpSlideShowPointerType PointerType { get { Check(); return pointer; } set { Check(); pointer = value; } }
        public ColorFormat PointerColor { get { Check(); return this; } }
        public int RGB { get { return rgb; } set { rgb = value; } }

        /// <summary>
        /// ResetSlide is ignored in this stub; in the host it chooses whether the slide's
        /// animations start over on arrival.
        /// </summary>
        public void GotoSlide(int Index, MsoTriState ResetSlide)
        {
            Check();
            if (Index < 1 || Index > Pres.SlideList.Count) throw new ArgumentOutOfRangeException("Index");
            position = Index;
            Form.Invalidate();
            Pres.App.Raise("SlideShowNextSlide", this);
        }

        public void Next()
        {
            if (position == Pres.SlideList.Count)
            {
                Exit();
            }
            else
            {
                GotoSlide(position + 1, MsoTriState.msoFalse);
            }
        }

        public void Previous()
        {
            if (position > 1)
            {
                GotoSlide(position - 1, MsoTriState.msoFalse);
            }
        }

        public void Exit()
        {
            Check();
            Ended = true;
            Pres.App.Show = null;
            Form.Close();
            Pres.App.Raise("SlideShowEnd", Pres);
        }

        // A key pressed in the show: hooks see it first, then the show moves on it.
        public void Key(Keys key, bool down)
        {
            Native.StubKey((int)key, down ? 1 : 0);
            if (!down || Ended)
            {
                return;
            }
            switch (key)
            {
                case Keys.Right: case Keys.Down: case Keys.Space: case Keys.PageDown: case Keys.Enter: case Keys.N:
                    Next();
                    break;
                case Keys.Left: case Keys.Up: case Keys.PageUp: case Keys.Back: case Keys.P:
                    Previous();
                    break;
                case Keys.Escape:
                    Exit();
                    break;
            }
        }

        public void Key(Keys key)
        {
            Key(key, true);
            Key(key, false);
        }

        // The left button: a click moves on only while the pointer is the arrow.
        public void Mouse(bool down)
        {
            Native.StubMouse(0, down ? 1 : 0);
            if (!down && !Ended && (pointer == PpSlideShowPointerType.ppSlideShowPointerArrow || pointer == PpSlideShowPointerType.ppSlideShowPointerAutoArrow))
            {
                Next();
            }
        }
    }

    public class ShowForm : Form
    {
        private SlideShow show;

        public ShowForm(SlideShow show)
        {
            this.show = show;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.White;
            DoubleBuffered = true;
            Text = "Slide Show";
            Bounds = Screen.FromPoint(new Point((int)(show.Left * 96 / 72), (int)(show.Top * 96 / 72))).Bounds;
            KeyDown += (s, e) => show.Key(e.KeyCode, true);
            KeyUp += (s, e) => show.Key(e.KeyCode, false);
            MouseDown += (s, e) => { if (e.Button == MouseButtons.Left) show.Mouse(true); };
            MouseUp += (s, e) => { if (e.Button == MouseButtons.Left) show.Mouse(false); };
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!show.Ended)
            {
                Draw(e.Graphics, ClientRectangle, show.CurrentSlide);
            }
        }

        // The slide's texts at their places, the title large; a blank slide otherwise.
        public static void Draw(Graphics g, Rectangle area, PptPresentation.PptSlide slide)
        {
            float scale = Math.Min(area.Width / slide.Pres.SlideWidth, area.Height / slide.Pres.SlideHeight);
            float left = area.Left + (area.Width - slide.Pres.SlideWidth * scale) / 2;
            float top = area.Top + (area.Height - slide.Pres.SlideHeight * scale) / 2;
            g.FillRectangle(Brushes.White, left, top, slide.Pres.SlideWidth * scale, slide.Pres.SlideHeight * scale);
            foreach (PptPresentation.PptShape shape in slide.ShapeList.Where(s => s.Text != ""))
            {
                float size = (shape.IsTitle ? Math.Max(shape.Size, 40) : shape.Size) * scale;
                float y = shape.IsTitle && shape.BoundTop == 0 ? slide.Pres.SlideHeight / 8 : shape.BoundTop;
                using (System.Drawing.Font font = new System.Drawing.Font(FontFamily.GenericSansSerif, Math.Max(size, 1), shape.IsTitle ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel))
                {
                    g.DrawString(shape.Text.Replace('\r', '\n'), font, Brushes.Black, new RectangleF(left + 36 * scale, top + y * scale, (slide.Pres.SlideWidth - 72) * scale, area.Height));
                }
            }
        }
    }
}
