using Agilent.B1500.DataModels;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// A user-defined formula macro.
	/// </summary>
	public interface IMacroDefinition
	{
		string Name { get; set; }

		string Unit { get; set; }

		string Procedure { get; set; }

		IDatumDescriptor Datum { get; }
	}
}
