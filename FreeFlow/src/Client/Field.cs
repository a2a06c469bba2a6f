using System;
using System.Drawing;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

namespace FreeFlow.Client {
    /// <summary>
    /// The Field class is the base for all fields that can be displayed on a form.
    /// Fields are generally also Connectable and can be connected from a previous workflowstep (As a DynamicConnection) or to a following step.
    /// </summary>
    [Serializable]
    public class Field : Connectable {

        internal const string FieldMustBeCompleted = "The field must be completed";
        /// <summary>
        /// The name of the Color attribute. Useful when processing the field DOM node when parsing Fonts.
        /// </summary>
        public const string ColourAttribute = "Color";

        int height;
        int width;
        int top;
        int left;
        string name;
        string fieldValue;
        string hint;
        FieldUsage usage;
        bool autoRefill;
        Form form;
        string visibilityScript;
        string clientExtensions;

        ClientScriptEvents eventList;

        /// <summary>
        /// With a null node every member keeps its default and ClientScriptEvents stays null. The
        /// form is stored either way.
        /// </summary>
        internal Field(Form form, XmlElement fieldNode) {
            this.form = form;
            if (fieldNode != null) {
                // Height and Width are optional and stay 0 when absent.
                if (fieldNode.Attributes["Height"] != null)
                    height = Int32.Parse(fieldNode.Attributes["Height"].Value);
                if (fieldNode.Attributes["Width"] != null)
                    width = Int32.Parse(fieldNode.Attributes["Width"].Value);

                // Top and Left are required. GetAttribute returns an empty string for a missing
                // attribute, and Int32.Parse then throws FormatException.
                top = Int32.Parse(fieldNode.GetAttribute("Top"));
                left = Int32.Parse(fieldNode.GetAttribute("Left"));
                name = fieldNode.GetAttribute("Field");
                hint = fieldNode.GetAttribute("Hint");
                // Every field starts as Optional here. FillUsage sets the real usage later from a
                // separate usage node.
                usage = FieldUsage.Optional;
                // Only the exact text "1" turns this on. "true", "yes" or a missing attribute
                // leave it off.
                autoRefill = (fieldNode.GetAttribute("AutoRefill") == "1");

                XmlElement visNode = fieldNode["Visibility"];
                if (visNode != null) {
                    visibilityScript = visNode.InnerText;
                }

                // This is constructed even when there is no EventList child, in which case null is
                // passed in.
                this.eventList = new ClientScriptEvents(fieldNode["EventList"]);

                XmlElement clientExtensionsNode = fieldNode["ClientExtensions"];
                if (clientExtensionsNode != null) {
                    this.clientExtensions = clientExtensionsNode.InnerText;
                }
            }
        }

        /// <summary>
        /// Subclasses that carry no user value return false so they are left out of field input.
        /// RuleField does this.
        /// </summary>
        internal virtual bool ShouldAddToFieldInput() {
            return true;
        }

        /// <summary>
        /// The value is left untouched when there is no Value child. An empty Value element sets an
        /// empty string.
        /// </summary>
        internal virtual void FillValue(XmlElement node) {
            XmlElement valueNode = node["Value"];
            if (valueNode != null)
                Value = valueNode.InnerText;
        }

        /// <summary>
        /// Matching is case-sensitive. Unknown text, an empty string or null fall back to Optional
        /// rather than throwing.
        /// </summary>
        internal static FieldUsage UsageFromString(string usage) {
            if (usage == "Required")
                return FieldUsage.Required;
            else if (usage == "ReadOnly")
                return FieldUsage.ReadOnly;
            else if (usage == "Hidden")
                return FieldUsage.Hidden;
            else
                return FieldUsage.Optional;
        }
        /// <summary>
        /// The node must carry a Usage attribute. Without it the indexer returns null and reading
        /// Value throws NullReferenceException.
        /// </summary>
        internal void FillUsage(XmlElement fieldUsageNode) {
            string usage = fieldUsageNode.Attributes["Usage"].Value;
            this.usage = UsageFromString(usage);
        }

        /// <summary>
        /// Checks the field value with respect to the field usage.
        /// </summary>
        /// <returns>Null if fine, or an error message if not.</returns>
        public virtual string GetValidationMessage() {
            // Null and empty values both fail a Required field, but whitespace-only text passes.
            if (this.Usage == FieldUsage.Required) {
                if (String.IsNullOrEmpty(this.Value))
                    return FieldMustBeCompleted;
            }
            return null;
        }
        /// <summary>
        /// Hidden and ReadOnly fields are never checked, even when a subclass's
        /// GetValidationMessage would report an error. A failure throws FreeFlowException with the
        /// field name prefixed.
        /// </summary>
        internal void Validate() {
            if (this.Usage != FieldUsage.Hidden && this.Usage != FieldUsage.ReadOnly) {
                string val = GetValidationMessage();
                if ( val != null)
                    throw new FreeFlowException("Field '" + Name + "' failed validation - " + val);
            }
        }

        /// <summary>
        /// Parses a 6 char string of hex digits (RRGGBB) into a Color value.
        /// </summary>
        /// <param name="color">6 RGB hex characters to convert into a Color.</param>
        /// <returns>A equivalent Color.</returns>
        public static Color ParseColor(string color) {
            // Only the first six characters are read, so longer text is accepted and the rest
            // ignored. A leading '#' is not stripped and makes the hex parse throw
            // FormatException. For example, "FF8000" gives R=255, G=128, B=0, fully opaque.
            if (color == null || color.Length < 6)
                throw new ArgumentException("color must have a length of 6 characters", "color");
            int RR = Int32.Parse(color.Substring(0, 2), NumberStyles.HexNumber);
            int GG = Int32.Parse(color.Substring(2, 2), NumberStyles.HexNumber);
            int BB = Int32.Parse(color.Substring(4, 2), NumberStyles.HexNumber);
            return Color.FromArgb(RR, GG, BB);
        }

        /// <summary>
        /// Converts the DOM XmlElement of <Font> into a windows Font object.
        /// </summary>
        /// <param name="fontNode">The Xml node node containing one or more font definitions. (Can be null, resulting in a null response.)</param>
        /// <returns>The requisite font.</returns>
        public static Font ParseFont(XmlElement fontNode) {
            // A missing Size attribute throws FormatException. Style letters are case-sensitive
            // and may appear in any order, so "BI" gives bold italic. An empty Attributes value
            // leaves the style Regular.
            if (fontNode != null) {
                string name = fontNode.GetAttribute("Name");
                Int32 size = Int32.Parse(fontNode.GetAttribute("Size"));
                string attributes = fontNode.GetAttribute("Attributes");
                FontStyle style = FontStyle.Regular;
                if (attributes.IndexOf("I") > -1)
                    style |= FontStyle.Italic;
                if (attributes.IndexOf("B") > -1)
                    style |= FontStyle.Bold;
                if (attributes.IndexOf("S") > -1)
                    style |= FontStyle.Strikeout;
                if (attributes.IndexOf("U") > -1)
                    style |= FontStyle.Underline;

                // Size in the XML is in pixels. SizeInPoints converts it using the screen DPI, so
                // at 96 DPI 16px becomes 12pt, and 13px becomes 9.75pt, which rounds to 10.
                Font pixelSizedFont = new Font(name, size, style, GraphicsUnit.Pixel);

                // Adjust so that we have a point based font that looks the same on screen (when properly re-sized to a DPI appropriate monitor resolution).
                int ptSize = (int)Math.Round(pixelSizedFont.SizeInPoints);
                pixelSizedFont.Dispose();
                // The size is rounded to whole points, so the result can differ slightly from the
                // pixel size it came from.
                Font pointSizedFont = new Font(name, ptSize, style, GraphicsUnit.Point);

                return pointSizedFont;

            } else
                return null;
        }

        /// <summary>
        /// Converts the Xml node <Font> into a colour based on its Color attribute.
        /// </summary>
        /// <param name="fontNode">The Xml node node containing an Color attribute (as per the FreeFlow XML file specification)</param>
        /// <returns>The requisite Color.</returns>
        public static Color ParseFontColor(XmlElement fontNode) {
            // Unlike ParseFont, a null node throws here. A node without a Color attribute yields
            // an empty string, which ParseColor rejects with ArgumentException.
            if (fontNode == null)
                throw new ArgumentNullException("fontNode", "fontNode can not be null");
            return ParseColor(fontNode.GetAttribute(ColourAttribute));
        }

        /// <summary>
        /// Converts the Align attribute from an Xml node into a FreeFlow.Align value.
        /// </summary>
        /// <param name="align">The attribute value from the Xml node.</param>
        /// <returns>The textual Align as a FreeFlow.Align enumeration value.</returns>
        public static Align ParseAlign(string align) {
            // Matching is case-sensitive. Anything else, including null, gives Left.
            if (align == "Right")
                return Align.Right;
            else if (align == "Center")
                return Align.Center;
            else
                return Align.Left;
        }

        /// <summary>
        /// The list is cleared first, so repeated calls replace its contents rather than append.
        /// With no OptionList child the list ends up empty.
        /// </summary>
        internal static void FillFromOptionList(List<string> list, XmlElement parentNode) {
            list.Clear();
            XmlElement optionListNode = parentNode["OptionList"];
            if (optionListNode != null) {
                // Every child of OptionList must be an element, because a comment or text node
                // fails the cast in this loop.
                foreach (XmlElement option in optionListNode) {
                    list.Add(option.InnerText);
                }
            }
        }

        /// <summary>
        /// The height of the Field.
        /// </summary>
        public int Height {
            get {
                return height;
            }
        }
        /// <summary>
        /// The Width of the Field.
        /// </summary>
        public int Width {
            get {
                return width;
            }
        }
        /// <summary>
        /// The Top coordinate of the Field.
        /// </summary>
        public int Top {
            get {
                return top;
            }
        }
        /// <summary>
        /// The Left coordinate of the Field.
        /// </summary>
        public int Left {
            get {
                return left;
            }
        }
        /// <summary>
        /// The name of the Field.
        /// </summary>
        public string Name {
            get {
                return name;
            }
        }
        /// <summary>
        /// The textual value of the Field.
        /// </summary>
        public virtual String Value {
            get {
                return fieldValue;
            }
            set {
                fieldValue = value;
            }
        }
        /// <summary>
        /// Hint text to be displayed to the user.
        /// </summary>
        public virtual string Hint {
            get {
                return hint;
            }
        }
        /// <summary>
        /// How the field can be used (i.e. Required, Optional, Hidden, ReadOnly).
        /// </summary>
        public FieldUsage Usage {
            get {
                return usage;
            }
        }
        /// <summary>
        /// Should the value survive throughout the step if the user skips this form.
        /// </summary>
        public bool AutoRefill {
            get {
                return autoRefill;
            }
        }
        /// <summary>
        /// The parent form of this Field (has information on the Model as well as previous field values).
        /// </summary>
        public Form Form {
            get {
                return form;
            }
        }
        /// <summary>
        /// The script content for the Visibility node from FreeFlow configuration.
        /// </summary>
        public string VisibilityScript {
            get {
                return visibilityScript;
            }
        }
        /// <summary>
        /// The code or script name content for the ClientExtensions node from FreeFlow configuration.
        /// </summary>
        public string ClientExtensions {
            get {
                return clientExtensions;
            }
        }
        /// <summary>
        /// The list of client event definitions.
        /// </summary>
        public ClientScriptEvents ClientScriptEvents {
            get {
                return eventList;
            }
        }
    }

    /// <summary>
    /// Represents one Event node from FreeFlow's configuration. (Which represents one client script that will run at runtime in specified circumstances [events].)
    /// </summary>
    [Serializable]
    public class ClientScriptEvent {
        string eventName;
        ClientScriptLanguage language;
        string scriptCall;

        /// <summary>
        /// The FreeFlow Client codebase will generally create these itself from its parsing of the configuration file.
        /// </summary>
        /// <param name="eventElement">The Xml from the FreeFlow configuration.</param>
        public ClientScriptEvent(XmlElement eventElement) {
            // With a null element, the name, language and script all keep their defaults.
            if (eventElement != null) {
                this.eventName = eventElement.GetAttribute("Name");
                this.language = ClientScript.ParseLanguage(eventElement.GetAttribute("Language"));
                this.scriptCall = eventElement.InnerText;
            }
        }

        /// <summary>
        /// The name of this event (i.e. Validate, Change, GotFocus, LostFocus, KeyDown).
        /// </summary>
        public string EventName {
            get {
                return eventName;
            }
        }
        /// <summary>
        /// The script language for the event's script.
        /// </summary>
        public ClientScriptLanguage Language {
            get {
                return language;
            }
        }
        /// <summary>
        /// The script itself.
        /// </summary>
        public string ScriptCall {
            get {
                return scriptCall;
            }
        }
    }
}
