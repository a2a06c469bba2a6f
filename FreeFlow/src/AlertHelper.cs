namespace FreeFlow
{
	public static class AlertHelper
	{
		public static string AlertTypeString(AlertType alertType)
		{
			switch (alertType)
			{
			case AlertType.ToDo: return " ";
			case AlertType.Watch: return "!";
			case AlertType.Deletion: return "~";
			default: throw new FreeFlowException("Unrecognized alert type - " + alertType);
			}
		}

		public static AlertType AlertTypeFromString(string alertTypeString)
		{
			switch (alertTypeString)
			{
			case " ": return AlertType.ToDo;
			case "!": return AlertType.Watch;
			case "~": return AlertType.Deletion;
			default: throw new FreeFlowException("Unrecognized alert type string - " + alertTypeString);
			}
		}
	}
}
