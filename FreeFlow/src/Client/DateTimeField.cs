/*
 * A date/time field. Its kind comes from the layout's Parts attribute, and optional
 * Earliest/Latest bounds come with each value fill. The value is kept as a string, parsed on read
 * and written in the sortable "s" pattern. Constants.NullDateTime stands for "no date" and "no
 * bound".
 */
using System;
using System.Xml;

namespace FreeFlow.Client
{
	[Serializable]
	public class DateTimeField : Field
	{
		internal DateTimeField(Form form, XmlElement fieldNode)
			: base(form, fieldNode)
		{
			if (fieldNode != null)
			{
				string partsStr = fieldNode.GetAttribute("Parts");
				// Only "Time", "Date" and "Both" are accepted; anything else, including a missing
				// attribute, throws.
				if (partsStr == "Time") dateTimeType = DateTimeType.Time;
				else if (partsStr == "Date") dateTimeType = DateTimeType.Date;
				else if (partsStr == "Both") dateTimeType = DateTimeType.DateTime;
				else throw new FreeFlowException("Unrecognized date-time type - " + partsStr);
			}
		}

		/// <summary>
		/// An empty Earliest or Latest attribute means no bound. The node must not be null.
		/// </summary>
		internal override void FillValue(XmlElement node)
		{
			base.FillValue(node);

			string earliestS = node.GetAttribute("Earliest");
			if (earliestS.Length == 0) earliest = Constants.NullDateTime;
			else earliest = DateTime.Parse(earliestS);

			string latestS = node.GetAttribute("Latest");
			if (latestS.Length == 0) latest = Constants.NullDateTime;
			else latest = DateTime.Parse(latestS);
		}

		/// <summary>
		/// The checks run in order: required, then earliest, then latest, then the base checks. The
		/// first failure wins. Each bound is skipped when it or the value is the sentinel.
		/// </summary>
		public override string GetValidationMessage()
		{
			if (Usage == FieldUsage.Required)
			{
				if (DateTime == Constants.NullDateTime) return FieldMustBeCompleted;
			}

			if (earliest != Constants.NullDateTime && DateTime != Constants.NullDateTime)
				if (DateTime < earliest) return "Field's value is less than the earliest of " + earliest.ToString();

			if (latest != Constants.NullDateTime && DateTime != Constants.NullDateTime)
				if (DateTime > latest) return "Field's value is greater than the latest of " + latest.ToString();

			return base.GetValidationMessage();
		}

		private DateTime earliest = Constants.NullDateTime;
		private DateTime latest = Constants.NullDateTime;
		public DateTimeType DateTimeType
		{
			get { return dateTimeType; }
		}
		private DateTimeType dateTimeType;

		public DateTime DateTime
		{
			get
			{
				// An empty or null value reads as NullDateTime, so a required check catches it.
				if (string.IsNullOrEmpty(this.Value)) return Constants.NullDateTime;
				else return DateTime.Parse(this.Value);
			}
			set { Value = value.ToString("s"); }
		}

		public DateTime Earliest
		{
			get { return earliest; }
		}

		public DateTime Latest
		{
			get { return latest; }
		}
	}
}
