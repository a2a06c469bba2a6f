/*
 * Wraps a single Report so it can appear as a tree entry. The report's name becomes the label, the
 * report itself is exposed as Object, and GetRenderer builds a ReportControl loaded with that same
 * report. The constructor stores the report unchecked, so a null report only fails later, when
 * Text or GetRenderer reads it.
 */
using System;
using FreeFlow.Administration;
using System.Windows.Forms;

namespace FreeFlowAdministrator
{
    /// <summary>
    /// ReportAdaptor
    /// </summary>
    public class ReportAdaptor : Adaptor
    {
        Report report;

        /// <summary>
        /// ReportAdaptor - Constructor
        /// </summary>
        public ReportAdaptor(Report report)
        {
            this.report = report;
        }

        /// <summary>
        /// Text
        /// </summary>
        public override string Text
        {
            get { return this.report.Name; }
        }

        /// <summary>
        /// GetRenderer
        /// </summary>
        public override Control GetRenderer()
        {
            // Each call builds a fresh control, so two renderings of one report never share a
            // control.
            ReportControl control = new ReportControl();
            control.LoadReport(this.report);

            return control;
        }

        /// <summary>
        /// ImageIndex
        /// </summary>
        public override int ImageIndex
        {
            get { return 27; }
        }

        /// <summary>
        /// Object
        /// </summary>
        public override object Object
        {
            get { return this.report; }
        }
    }
}
