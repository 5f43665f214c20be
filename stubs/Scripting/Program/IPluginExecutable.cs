// Stand-in for the host application's library: a plug-in that runs as a program step.
namespace Agilent.B1500.Scripting.Program
{
	using Agilent.B1500.Scripting.Program.ServiceInterface;

	/// <summary>
	/// A plug-in the host runs with the script objects of the running program.
	/// </summary>
	public interface IPluginExecutable : IPlugin
	{
		void Run(IdentifiableScriptObjectPool pool);

		void Abort();
	}
}
