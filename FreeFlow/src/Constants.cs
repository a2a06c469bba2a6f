/*
 * Library-wide constants. NullDateTime is the sentinel that date/time fields use for "no date".
 */
using System;

namespace FreeFlow
{
	public static class Constants
	{
		public const string FreeFlowVersion = "2.0.0.135";
		public const string FreeFlowCategory = "FreeFlow";
		public const string FreeFlowCopyright = "© SellaNo 2005-2009";
		public static readonly DateTime NullDateTime = new DateTime(1753, 1, 1, 0, 1, 0);
	}
}
