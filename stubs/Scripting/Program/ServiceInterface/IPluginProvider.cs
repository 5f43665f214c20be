// Stand-in for the host application's library: makes plug-ins of one kind.
namespace Agilent.B1500.Scripting.Program.ServiceInterface
{
	using Agilent.B1500.InterOpModels;

	/// <summary>
	/// Names a kind of plug-in, shows its icon and creates its instances.
	/// </summary>
	public interface IPluginProvider
	{
		string Name { get; }

		string Keyword { get; }

		RasterImageBearer Icon { get; }

		bool IsPluginProvider(IPlugin plugin);

		IPlugin CreatePlugin();
	}
}
