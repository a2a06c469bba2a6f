/*
 * Status-indicator field that picks one of three images (safe, caution or danger) by comparing the
 * field's numeric value with two thresholds. The image file names and the percentage flag come
 * from the field definition at construction. The target process, action, URL, thresholds and
 * hundred-percent scale come from each FillValue call. Images are fetched from the connection as
 * procedure attachments only when first chosen, and are then kept in their fields.
 */
using System;
using System.Xml;
using System.Globalization;

namespace FreeFlow.Client
{
    [Serializable()]
    public class StatusField : Field
    {
        private string process;
        private string action;
        private Uri url;
        private bool percentage;
        private double hundredPercent;
        private double safeThreshold;
        private double dangerThreshold;
        private string safeImageName;
        /// <summary>
        /// Image bytes stay null until CheckImage loads them, and are then reused for every later
        /// read.
        /// </summary>
        private byte[] safeImage;
        private string cautionImageName;
        private byte[] cautionImage;
        private string dangerImageName;
        private byte[] dangerImage;

        internal StatusField(Form form, XmlElement fieldNode)
            : base(form, fieldNode)
        {
            if (fieldNode != null)
            {
                safeImageName = fieldNode.GetAttribute("SafeImage");
                cautionImageName = fieldNode.GetAttribute("CautionImage");
                dangerImageName = fieldNode.GetAttribute("DangerImage");
                // Only the exact value "1" turns the flag on.
                percentage = (fieldNode.GetAttribute("Percentage") == "1");
            }
        }

        internal override void FillValue(XmlElement node)
        {
            base.FillValue(node);
            // If the value node has no StatusField child, the status settings from any earlier
            // fill are kept.
            XmlElement element = node["StatusField"];
            if (element != null)
            {
                process = element.GetAttribute("StatusMap");
                action = element.GetAttribute("StatusAction");
                // The URL is reset first so an empty StatusURL leaves no URL from an earlier fill.
                // A non-empty string that is not a valid absolute URI makes the Uri constructor
                // throw UriFormatException.
                url = null;
                String urlString = element.GetAttribute("StatusURL");
                if (urlString != null && urlString.Length > 0)
                    url = new Uri(urlString);
                // A missing or unparsable attribute leaves the value at 0, because TryParse sets
                // its out value to zero on failure. The invariant culture makes "0.5" parse the
                // same way under every locale.
                Double.TryParse(element.GetAttribute("SafeThreshold"), NumberStyles.Any, CultureInfo.InvariantCulture, out safeThreshold);
                Double.TryParse(element.GetAttribute("DangerThreshold"), NumberStyles.Any, CultureInfo.InvariantCulture, out dangerThreshold);
                Double.TryParse(element.GetAttribute("HundredPercent"), NumberStyles.Any, CultureInfo.InvariantCulture, out hundredPercent);
            }
        }
        public string Process
        {
            get { return process; }
        }

        public string Action
        {
            get { return action; }
        }

        public Uri Url
        {
            get { return url; }
        }

        public bool Percentage
        {
            get { return percentage; }
        }

        public double HundredPercent
        {
            get { return hundredPercent; }
        }

        public double SafeThreshold
        {
            get { return safeThreshold; }
        }

        public double DangerThreshold
        {
            get { return dangerThreshold; }
        }

        private void CheckImage(ref byte[] image, string fileName)
        {
            if (image == null)
            {
                // Without a connection nothing is fetched and the field stays null, so the next
                // read tries again. A null result from the fetch is retried in the same way.
                if (Connection != null)
                    image = Connection.GetAttachment(AttachmentType.Procedure, fileName, Form.Procedure);
            }
        }

        public byte[] Image
        {
            get
            {
                Double percent;
                // An unparsable value counts as 0.
                Double.TryParse(Value, NumberStyles.Any, CultureInfo.InvariantCulture, out percent);
                // This scales the raw value to a percentage of HundredPercent: a value of 30 with
                // HundredPercent 60 gives 50. With HundredPercent at 0 or below, the raw value is
                // used as it is.
                if (hundredPercent > 0)
                    percent = (percent * 100.0) / hundredPercent;

                // Rising scale, where low values are safe. With SafeThreshold 40 and
                // DangerThreshold 80, a value of 40 or less is safe, 50 is caution, and 80 or more
                // is danger.
                if (safeThreshold < dangerThreshold)
                {
                    if (percent <= safeThreshold)
                    {
                        CheckImage(ref safeImage, safeImageName);
                        return safeImage;
                    }
                    else if (percent > safeThreshold && percent < dangerThreshold)
                    {
                        CheckImage(ref cautionImage, cautionImageName);
                        return cautionImage;
                    }
                    else
                    {
                        CheckImage(ref dangerImage, dangerImageName);
                        return dangerImage;
                    }
                }
                else
                {
                    // Falling scale, where high values are safe. With SafeThreshold 80 and
                    // DangerThreshold 40, 80 or more is safe, 50 is caution, and 40 or less is
                    // danger. Equal thresholds also land here and leave no caution range, so after
                    // two failed parses (both thresholds 0) any value of 0 or more is safe and
                    // anything below is danger.
                    if (percent >= safeThreshold)
                    {
                        CheckImage(ref safeImage, safeImageName);
                        return safeImage;
                    }
                    else if (percent < safeThreshold && percent > dangerThreshold)
                    {
                        CheckImage(ref cautionImage, cautionImageName);
                        return cautionImage;
                    }
                    else
                    {
                        CheckImage(ref dangerImage, dangerImageName);
                        return dangerImage;
                    }
                }
            }
        }
    }
}
