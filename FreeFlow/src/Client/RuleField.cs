using System;
using System.Xml;
using System.Drawing;

namespace FreeFlow.Client {
    /// <summary>
    /// A RuleField provides a decorative line to visually seperate parts of the form or to accentuate certain fields. Not all clients will support all the available options.
    /// </summary>
    [Serializable]
    public class RuleField : Field {
        Color color;
        RuleStyle style;

        /// <summary>
        /// The base constructor runs first, so the Top and Left requirements apply to rules too.
        /// Without a Color attribute the colour stays Color.Empty.
        /// </summary>
        internal RuleField(Form form, XmlElement fieldNode) : base(form, fieldNode) {
            if (fieldNode != null) {
                if (fieldNode.Attributes[ColourAttribute] != null)
                    this.color = ParseColor(fieldNode.Attributes[ColourAttribute].Value);

                // A missing Style keeps the enum default. Unlike alignment and usage, an
                // unrecognised style throws instead of falling back.
                if (fieldNode.Attributes["Style"] != null) {
                    string style = fieldNode.Attributes["Style"].Value;
                    if (style == "Raised")
                        this.style = RuleStyle.Raised;
                    else if (style == "Lowered")
                        this.style = RuleStyle.Lowered;
                    else if (style == "Flat")
                        this.style = RuleStyle.Flat;
                    else
                        throw new FreeFlowException("Unrecognized rule style - " + style);
                }
            }
        }

        /// <summary>
        /// The color value as parsed when the Client loaded from the configuration.
        /// </summary>
        public Color Color {
            get {
                return color;
            }
        }
        /// <summary>
        /// The decorational style to be displayed.
        /// </summary>
        public RuleStyle Style {
            get {
                return style;
            }
        }

        /// <summary>
        /// A rule is decoration with no user value, so it is never added to field input.
        /// </summary>
        internal override bool ShouldAddToFieldInput() {
            return false;
        }
    }
}
