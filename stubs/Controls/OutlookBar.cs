// Stands in for the Outlook-style navigation bar (namespace OutlookStyleControls): a stack of
// buttons with image and text, painted with gradients, that reports the button clicked.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace OutlookStyleControls
{
    public class OutlookBarButton
    {
        public bool Enabled { get; set; } = true;
        public Image Image { get; set; }
        public object Tag { get; set; }
        public string Text { get; set; }
    }

    public class OutlookBar : UserControl
    {
        public delegate void ButtonClickEventHandler(OutlookBarButton sender, EventArgs e);

        /// <summary>Raised with the enabled button the user clicked.</summary>
        public new event ButtonClickEventHandler Click;

        private OutlookBarButton selected, hover;

        public OutlookBar()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
        }

        public List<OutlookBarButton> Buttons { get; } = new List<OutlookBarButton>();
        public int ButtonHeight { get; set; } = 32;
        public OutlookBarButton SelectedButton { get => selected; set { selected = value; Invalidate(); } }
        public Color GradientButtonNormalLight { get; set; } = Color.White;
        public Color GradientButtonNormalDark { get; set; } = Color.LightSteelBlue;
        public Color GradientButtonHoverLight { get; set; } = Color.LightYellow;
        public Color GradientButtonHoverDark { get; set; } = Color.Orange;
        public Color GradientButtonSelectedLight { get; set; } = Color.Moccasin;
        public Color GradientButtonSelectedDark { get; set; } = Color.DarkOrange;

        private OutlookBarButton ButtonAt(Point p)
        {
            int i = ButtonHeight > 0 && p.Y >= 0 ? p.Y / ButtonHeight : -1;
            return i >= 0 && i < Buttons.Count ? Buttons[i] : null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var b = ButtonAt(e.Location);
            if (b != hover) { hover = b; Invalidate(); }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hover = null;
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            var b = ButtonAt(e.Location);
            if (e.Button != MouseButtons.Left || b == null || !b.Enabled) return;
            SelectedButton = b;
            Click?.Invoke(b, EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ButtonHeight <= 0 || Width <= 0) return;
            for (int i = 0; i < Buttons.Count; i++)
            {
                var b = Buttons[i];
                var r = new Rectangle(0, i * ButtonHeight, Width, ButtonHeight);
                bool sel = b == selected, hot = b == hover && b.Enabled;
                using (var brush = new LinearGradientBrush(r, sel ? GradientButtonSelectedLight : hot ? GradientButtonHoverLight : GradientButtonNormalLight,
                    sel ? GradientButtonSelectedDark : hot ? GradientButtonHoverDark : GradientButtonNormalDark, LinearGradientMode.Vertical))
                    e.Graphics.FillRectangle(brush, r);
                e.Graphics.DrawLine(SystemPens.ControlDark, r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);
                int x = 6;
                if (b.Image != null)
                {
                    int h = Math.Min(b.Image.Height, ButtonHeight - 8), w = b.Image.Height > 0 ? b.Image.Width * h / b.Image.Height : 0;
                    e.Graphics.DrawImage(b.Image, x, r.Top + (ButtonHeight - h) / 2, w, h);
                    x += w + 6;
                }
                TextRenderer.DrawText(e.Graphics, b.Text, Font, new Rectangle(x, r.Top, Width - x, ButtonHeight),
                    b.Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }
    }
}
