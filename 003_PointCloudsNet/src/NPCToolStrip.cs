/*
 * Exposes each colour of the professional ToolStrip rendering as a property on the strip. The
 * constructor installs a ToolStripProfessionalRenderer over a nested ColorTable that holds the
 * strip and reads its fields on every call, so a new value shows at the next paint. Every colour
 * setter except the fore-colour one calls Invalidate to force that repaint. A colour that is never
 * set stays Color.Empty, the default of a Color field.
 */
using System.Drawing;

namespace System.Windows.Forms
{
    /// <summary>
    /// A ToolStrip drawn by the professional renderer in the colours set on it.
    /// </summary>
    public class NPCToolStrip : ToolStrip
    {
        /// <summary>
        /// These backing fields are shared with the nested ColorTable, which reads them directly
        /// rather than through the properties.
        /// </summary>
        Color toolStripBorder, buttonSelectedBorder, buttonSelectedGradientBegin, buttonSelectedGradientEnd;
        Color contentPanelGradientBegin, contentPanelGradientEnd, dropDownBackground;
        Color gradientBegin, gradientMiddle, gradientEnd, gripDark, gripLight, separatorDark, separatorLight;

        public NPCToolStrip()
        {
            // The table is given this strip, so it follows later property changes instead of
            // copying the colours once.
            Renderer = new ToolStripProfessionalRenderer(new ColorTable(this));
        }

        public Color ToolStripBorder { get { return toolStripBorder; } set { toolStripBorder = value; Invalidate(); } }
        public Color ToolStripButtonSelectedBorder { get { return buttonSelectedBorder; } set { buttonSelectedBorder = value; Invalidate(); } }
        public Color ToolStripButtonSelectedGradientBegin { get { return buttonSelectedGradientBegin; } set { buttonSelectedGradientBegin = value; Invalidate(); } }
        public Color ToolStripButtonSelectedGradientEnd { get { return buttonSelectedGradientEnd; } set { buttonSelectedGradientEnd = value; Invalidate(); } }
        public Color ToolStripContentPanelGradientBegin { get { return contentPanelGradientBegin; } set { contentPanelGradientBegin = value; Invalidate(); } }
        public Color ToolStripContentPanelGradientEnd { get { return contentPanelGradientEnd; } set { contentPanelGradientEnd = value; Invalidate(); } }
        public Color ToolStripDropDownBackground { get { return dropDownBackground; } set { dropDownBackground = value; Invalidate(); } }
        /// <summary>
        /// This forwards to the control's own ForeColor instead of a field; the colour table below
        /// has no entry for it.
        /// </summary>
        public Color ToolStripForeColor { get { return ForeColor; } set { ForeColor = value; } }
        public Color ToolStripGradientBegin { get { return gradientBegin; } set { gradientBegin = value; Invalidate(); } }
        public Color ToolStripGradientMiddle { get { return gradientMiddle; } set { gradientMiddle = value; Invalidate(); } }
        public Color ToolStripGradientEnd { get { return gradientEnd; } set { gradientEnd = value; Invalidate(); } }
        public Color ToolStripGripDark { get { return gripDark; } set { gripDark = value; Invalidate(); } }
        public Color ToolStripGripLight { get { return gripLight; } set { gripLight = value; Invalidate(); } }
        public Color ToolStripSeparatorDark { get { return separatorDark; } set { separatorDark = value; Invalidate(); } }
        public Color ToolStripSeparatorLight { get { return separatorLight; } set { separatorLight = value; Invalidate(); } }

        /// <summary>
        /// Each override returns the strip's current field. Entries not overridden keep the base
        /// professional table's colours.
        /// </summary>
        class ColorTable : ProfessionalColorTable
        {
            /// <summary>
            /// This is the strip whose fields are read; it is set once in the constructor.
            /// </summary>
            readonly NPCToolStrip strip;

            public ColorTable(NPCToolStrip strip)
            {
                this.strip = strip;
            }

            public override Color ToolStripBorder { get { return strip.toolStripBorder; } }
            public override Color ButtonSelectedBorder { get { return strip.buttonSelectedBorder; } }
            public override Color ButtonSelectedGradientBegin { get { return strip.buttonSelectedGradientBegin; } }
            /// <summary>
            /// There is no middle field, so the begin colour is reused. The selected-button
            /// gradient therefore runs from begin, through begin, to end.
            /// </summary>
            public override Color ButtonSelectedGradientMiddle { get { return strip.buttonSelectedGradientBegin; } }
            public override Color ButtonSelectedGradientEnd { get { return strip.buttonSelectedGradientEnd; } }
            public override Color ToolStripContentPanelGradientBegin { get { return strip.contentPanelGradientBegin; } }
            public override Color ToolStripContentPanelGradientEnd { get { return strip.contentPanelGradientEnd; } }
            public override Color ToolStripDropDownBackground { get { return strip.dropDownBackground; } }
            public override Color ToolStripGradientBegin { get { return strip.gradientBegin; } }
            public override Color ToolStripGradientMiddle { get { return strip.gradientMiddle; } }
            public override Color ToolStripGradientEnd { get { return strip.gradientEnd; } }
            public override Color GripDark { get { return strip.gripDark; } }
            public override Color GripLight { get { return strip.gripLight; } }
            public override Color SeparatorDark { get { return strip.separatorDark; } }
            public override Color SeparatorLight { get { return strip.separatorLight; } }
        }
    }
}
