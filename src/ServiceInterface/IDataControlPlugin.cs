using Agilent.B1500.Scripting.Program;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// A program step that turns the storing of measurement data on or off.
	/// </summary>
	public interface IDataControlPlugin : IPluginExecutable
	{
		/// <summary>
		/// One-line description of the step.
		/// </summary>
		string GetLineString();
	}
}
