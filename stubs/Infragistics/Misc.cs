// Stand-in for the commercial grid/toolbar control library the client forms were built on,
// written from the callers only: buttons, labels, group boxes, the expandable group box with its
// panel, the progress bar and the masked editor, each on the matching standard WinForms control.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public enum GroupBoxViewStyle { XP, Office2003 }

    public class UltraButton : Button { }

    public class UltraLabel : Label { }

    public class UltraGroupBox : GroupBox, ISupportInitialize
    {
        public bool SupportThemes { get; set; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>Panel that holds the contents of an expandable group box.</summary>
    public class UltraExpandableGroupBoxPanel : Panel { }

    /// <summary>Group box whose caption line collapses and expands its panel.</summary>
    public class UltraExpandableGroupBox : GroupBox, ISupportInitialize
    {
        const int HeaderHeight = 20;
        bool expanded = true;

        public Size ExpandedSize { get; set; }
        public bool SupportThemes { get; set; }
        public GroupBoxViewStyle ViewStyle { get; set; }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Y > HeaderHeight) return;
            expanded = !expanded;
            if (!expanded) ExpandedSize = Size;
            foreach (Control c in Controls) c.Visible = expanded;
            if (Dock != DockStyle.Fill)
                Height = expanded ? ExpandedSize.Height : HeaderHeight;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // expand/collapse mark after the caption
            var w = TextRenderer.MeasureText(Text ?? "", Font).Width + 12;
            TextRenderer.DrawText(e.Graphics, expanded ? "[-]" : "[+]", Font, new Point(w, 0), ForeColor);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

namespace Infragistics.Win.UltraWinProgressBar
{
    /// <summary>Progress bar that draws its Text over the fill; PerformStep stops at Maximum.</summary>
    public class UltraProgressBar : Control
    {
        int minimum, maximum = 100, value;

        public UltraProgressBar()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public int Minimum { get => minimum; set { minimum = value; Invalidate(); } }
        public int Maximum { get => maximum; set { maximum = value; Invalidate(); } }
        public int Step { get; set; } = 10;
        public int Value
        {
            get => value;
            set { this.value = Math.Max(minimum, Math.Min(maximum, value)); Invalidate(); }
        }
        public UIElementBorderStyle BorderStyle { get; set; }
        public Appearance FillAppearance { get; set; }
        public bool SupportThemes { get; set; }

        public void PerformStep() => Value = value + Step;

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            int range = Math.Max(1, maximum - minimum);
            int w = (int)((long)(value - minimum) * Width / range);
            using (var b = new SolidBrush(SystemColors.Highlight)) e.Graphics.FillRectangle(b, 0, 0, w, Height);
            TextRenderer.DrawText(e.Graphics, Text ?? "", Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
    }
}

namespace Infragistics.Win.UltraWinMaskedEdit
{
    public enum EditAsType { Text }

    /// <summary>Text box for an input mask; the mask is kept, Value is the text as typed.</summary>
    public class UltraMaskedEdit : TextBox
    {
        public EditAsType EditAs { get; set; }
        public string InputMask { get; set; }
        public object Value => Text;
    }
}
