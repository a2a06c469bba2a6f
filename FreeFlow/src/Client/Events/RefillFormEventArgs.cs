using System;

namespace FreeFlow.Client.Events
{
	/// <summary>
	/// Names the field whose change asks for the form to be refilled.
	/// </summary>
	public class RefillFormEventArgs : EventArgs
	{
		private string updatedField;

		public RefillFormEventArgs(string updatedField)
		{
			this.updatedField = updatedField;
		}

		public string UpdatedField
		{
			get { return updatedField; }
		}
	}
}
