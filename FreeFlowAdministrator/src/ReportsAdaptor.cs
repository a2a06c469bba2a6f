/*
 * Groups a report collection under a tree node with the fixed label "Reports", adding one child
 * node per report, and renders the whole collection in a ReportsControl. No ItemDeleted handler is
 * hooked on the control.
 */
using System;
using System.Windows.Forms;

using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Summary description for ReportsAdaptor.
	/// </summary>
	public class ReportsAdaptor : Adaptor
	{
		private ReportCollection reports;

		public ReportsAdaptor(ReportCollection reports)
		{
			this.reports = reports;
		}

		public override string Text
		{
			get
			{
				return "Reports";
			}
		}

		public override void AddChildren(TreeNode node)
		{
			// Children follow the collection's enumeration order; an empty collection adds no
			// child nodes.
			foreach (Report report in reports)
			{
				TreeNode reportNode = TreeNodeFactory.CreateTreeNode(new ReportAdaptor(report));
				node.Nodes.Add(reportNode);
			}
		}

		public override int ImageIndex
		{
			get
			{
				return (int)ImageList.ReportLibrary;
			}
		}

		public override Control GetRenderer()
		{
			ReportsControl reportsControl = new ReportsControl();
			reportsControl.LoadReports(reports);
			return reportsControl;
		}

		public override object Object
		{
			get
			{
				return reports;
			}
		}
	}
}
