using System;
using System.Data;

namespace FreeFlow.Administration
{
	/// <summary>
	/// Represents a field of a folder.
	/// </summary>
	public class Field
	{
		private string name;
		private string dataValue;
		private string whenChanged;
		private bool isDependent;
		private bool autoRefill;
		private string options;
		private string columnList;
		private int id;
		private string dataSet;

		/// <summary>
		/// Every column read here must be present in the row.
		/// </summary>
		internal Field( IDataReader reader )
		{
			name = reader[ "eFieldName" ].ToString();
			dataValue = reader[ "eDataValue" ].ToString();
			whenChanged = reader[ "eOnUpdate" ].ToString();
			// Convert.ToBoolean throws InvalidCastException on DBNull. A numeric value counts as
			// true when nonzero, and a string must read "True" or "False".
			isDependent = Convert.ToBoolean( reader[ "eDependent" ] );
			// AutoRefill is filled from eHasDependants.
			autoRefill = Convert.ToBoolean( reader[ "eHasDependants" ] );
			options = reader[ "eOptions" ].ToString();
			columnList = reader[ "eColumnList" ].ToString();
			// The ID goes through a 16-bit conversion, so values outside -32768..32767 throw
			// OverflowException.
			id = Convert.ToInt16( reader[ "eFieldID" ] );
			dataSet = reader[ "eDataSet" ].ToString();
		}

		/// <summary>
		/// The name of the field.
		/// </summary>
		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// The data value.
		/// </summary>
		public string DataValue
		{
			get { return dataValue; }
		}

		/// <summary>
		/// The script that runs when the value is changed.
		/// </summary>
		public string WhenChanged
		{
			get { return whenChanged; }
		}

		/// <summary>
		/// Indicates a dependent field.
		/// </summary>
		public bool IsDependent
		{
			get { return isDependent; }
		}

		/// <summary>
		/// Indicates a field that fills automatically.
		/// </summary>
		public bool AutoRefill
		{
			get { return autoRefill; }
		}

		/// <summary>
		/// Field options.
		/// </summary>
		public string Options
		{
			get { return options; }
		}

		/// <summary>
		/// Column list options.
		/// </summary>
		public string ColumnList
		{
			get { return columnList; }
		}

		/// <summary>
		/// The numeric ID of the field.
		/// </summary>
		public int Id
		{
			get { return id; }
		}

		/// <summary>
		/// The dataset assoicated with the field.
		/// </summary>
		public string DataSet
		{
			get { return dataSet; }
		}
	}
}
