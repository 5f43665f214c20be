using Agilent.B1500.Scripting.Program;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// A program step that sets up the display of measurement data.
	/// </summary>
	public interface IDataSetupPlugin : IPluginExecutable
	{
		/// <summary>
		/// Output definition, refreshed with the data of the current script context.
		/// </summary>
		IOutputDefinition Output { get; }

		/// <summary>
		/// One-line description of the step.
		/// </summary>
		string GetLineString();
	}
}
