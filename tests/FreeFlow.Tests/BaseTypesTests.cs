/*
 * Checks that EnumDescription gives an enum member's description text, and that AlertHelper turns
 * alert types into strings and back, refusing a string it does not know.
 */
using FreeFlow;
using Xunit;

namespace FreeFlow.Tests
{
	public class BaseTypesTests
	{
		[Fact]
		public void EnumDescriptionGivesTheDescriptionOrElseTheName()
		{
			Assert.Equal("Read-only", EnumDescription.GetDescription(FieldUsage.ReadOnly));
			Assert.Equal("Required", EnumDescription.GetDescription(FieldUsage.Required));
		}

		[Fact]
		public void AlertTypesRoundTripAndAnUnknownStringIsRefused()
		{
			foreach (AlertType type in new[] { AlertType.ToDo, AlertType.Watch, AlertType.Deletion })
				Assert.Equal(type, AlertHelper.AlertTypeFromString(AlertHelper.AlertTypeString(type)));
			// A string that names no alert type throws FreeFlowException and does not fall back to
			// a default.
			Assert.Throws<FreeFlowException>(() => AlertHelper.AlertTypeFromString("?"));
		}
	}
}
