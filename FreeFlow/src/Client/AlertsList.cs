/*
 * Requests one kind of alert list from the server. RequestData builds the Where clause: the alert
 * type's code from AlertHelper, plus the optional Filter. The column constants name the data
 * columns of the returned rows.
 */
using System;

namespace FreeFlow.Client
{
	[Serializable]
	public class AlertsList : List
	{
		public const string ProcessColumn = "eMapName";
		public const string SubjectColumn = "eSubject";
		public const string UpdatedColumn = "eAlertTime";
		public const string DeadlineColumn = "eDeadline";
		public const string FolderIdColumn = "eFolderID";
		public const string FolderNameColumn = "eFolderName";
		public const string StageColumn = "eStageName";
		public const string AlertMessageColumn = "eAlertMessage";
		public const string PriorityColumn = "ePriority";

		protected override string RequestData()
		{
			// Example: Watch with Filter "ePriority > 1" gives "eAlertType = '!' AND (ePriority >
			// 1)".
			string where = "eAlertType = '" + AlertTypeStr() + "'";
			// The filter is wrapped in parentheses so that an OR inside it cannot escape the
			// alert-type condition.
			if (Filter != null && Filter.Length > 0) where += " AND (" + Filter + ")";
			return "<Where><![CDATA[ " + where + " ]]> </Where>";
		}

		private string AlertTypeStr()
		{
			return AlertHelper.AlertTypeString(alertListType);
		}

		private AlertType alertListType;
		public AlertType AlertListType
		{
			get { return alertListType; }
			set { alertListType = value; }
		}

		protected override string ListType()
		{
			return "Alert";
		}
	}
}
