// Stand-in for the third-party UIComponents library (XPPanel, XPPanelGroup and their helper types),
// which no registry serves. Only the members ValteRen's clsXpPanelFactory calls, as plain Panels:
// an XPPanel collapses to its caption band and expands to the height it was made with, raising
// Collapsed / Expanded; the caption, gradient and glyph settings are kept but not drawn.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace UIComponents
{
    public enum CornerType { None, Top, Bottom, All }

    public enum XPPanelStyle { Default, Custom }

    public enum XPPanelState { Expanded, Collapsed }

    public class GradientColor
    {
        public Color Start;
        public Color End;

        public GradientColor(Color color)
        {
            Start = color;
            End = color;
        }
    }

    public class PanelGlyphs
    {
        public ImageList ImageSet;
    }

    public class ImageItems
    {
        public int Normal;
        public int Highlight;
        public int Pressed;
    }

    public class PanelColors
    {
        public Color Foreground;
    }

    public class XPPanelGroup : Panel
    {
        public GradientColor PanelGradient = new GradientColor(Color.Empty);
    }

    public class XPPanel : Panel
    {
        public const int CaptionHeight = 25;

        private readonly int expandedHeight;
        private XPPanelState panelState = XPPanelState.Expanded;

        public event EventHandler Collapsed;
        public event EventHandler Expanded;

        public int AnimationRate;
        public string Caption = "";
        public CornerType CaptionCornerType;
        public GradientColor CaptionGradient = new GradientColor(Color.Empty);
        public LinearGradientMode CaptionGradientMode;
        public Color CaptionUnderline;
        public PanelGlyphs CollapsedGlyphs = new PanelGlyphs();
        public StringAlignment HorzAlignment;
        public StringAlignment VertAlignment;
        public ImageItems ImageItems = new ImageItems();
        public GradientColor PanelGradient = new GradientColor(Color.Empty);
        public LinearGradientMode PanelGradientMode;
        public PanelColors TextColors = new PanelColors();
        public PanelColors TextHighlightColors = new PanelColors();
        public XPPanelStyle XPPanelStyle;

        public XPPanel(int expandedHeight)
        {
            this.expandedHeight = expandedHeight;
            Height = expandedHeight;
        }

        public XPPanelState PanelState
        {
            get { return panelState; }
            set
            {
                if (panelState == value)
                    return;
                panelState = value;
                Height = value == XPPanelState.Collapsed ? CaptionHeight : expandedHeight;
                EventHandler handler = value == XPPanelState.Collapsed ? Collapsed : Expanded;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        public void TogglePanelState()
        {
            PanelState = panelState == XPPanelState.Collapsed ? XPPanelState.Expanded : XPPanelState.Collapsed;
        }
    }
}
