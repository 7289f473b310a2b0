// Stand-in for the FarPoint Spread grid control (namespace FarPoint.Win): borders and the
// small types the forms build their cells with. Written from the program's calls only.
using System.Drawing;

namespace FarPoint.Win
{
    /// <summary>A cell border: the grid draws it along the cell's edges.</summary>
    public interface IBorder
    {
        void Draw(Graphics g, RectangleF r);
    }

    public enum ComplexBorderSideStyle
    {
        None = 0,
        ThinLine = 6,
        MediumLine = 11,
        DoubleLine = 12
    }

    public class ComplexBorderSide
    {
        public ComplexBorderSideStyle Style { get; private set; }

        public ComplexBorderSide(ComplexBorderSideStyle style)
        {
            Style = style;
        }

        internal void Draw(Graphics g, PointF a, PointF b, bool vertical)
        {
            if (Style == ComplexBorderSideStyle.None)
                return;
            float width = Style == ComplexBorderSideStyle.MediumLine ? 2F : 1F;
            using (Pen pen = new Pen(Color.Black, width))
            {
                g.DrawLine(pen, a, b);
                if (Style == ComplexBorderSideStyle.DoubleLine)
                {
                    SizeF step = vertical ? new SizeF(3F, 0F) : new SizeF(0F, 3F);
                    g.DrawLine(pen, a + step, b + step);
                }
            }
        }
    }

    /// <summary>A border whose four sides each have their own line style.</summary>
    public class ComplexBorder : IBorder
    {
        ComplexBorderSide left, top, right, bottom;

        public ComplexBorder(ComplexBorderSide all) : this(all, all, all, all)
        {
        }

        public ComplexBorder(ComplexBorderSide left, ComplexBorderSide top, ComplexBorderSide right, ComplexBorderSide bottom)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }

        public void Draw(Graphics g, RectangleF r)
        {
            float x2 = r.Right - 1, y2 = r.Bottom - 1;
            left.Draw(g, new PointF(r.Left, r.Top), new PointF(r.Left, y2), true);
            top.Draw(g, new PointF(r.Left, r.Top), new PointF(x2, r.Top), false);
            right.Draw(g, new PointF(x2, r.Top), new PointF(x2, y2), true);
            bottom.Draw(g, new PointF(r.Left, y2), new PointF(x2, y2), false);
        }
    }

    /// <summary>A thin line of one colour around the cell.</summary>
    public class LineBorder : IBorder
    {
        Color color;

        public LineBorder(Color color)
        {
            this.color = color;
        }

        public void Draw(Graphics g, RectangleF r)
        {
            using (Pen pen = new Pen(color))
                g.DrawRectangle(pen, r.Left, r.Top, r.Width - 1, r.Height - 1);
        }
    }

    public enum RenderStyle { Normal }
    public enum HorizontalAlignment { Left }
    public enum VerticalAlignment { Top }
    public enum RadioOrientation { Horizontal }

    /// <summary>A background picture of a cell type; kept, not drawn.</summary>
    public class Picture
    {
        public Picture(Image image, RenderStyle style, Color backColor, int margin, HorizontalAlignment h, VerticalAlignment v)
        {
        }
    }
}
