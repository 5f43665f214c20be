// Stand-in for the host application's library: a plug-in of a program step.
namespace Agilent.B1500.Scripting.Program.ServiceInterface
{
	using System;
	using Agilent.B1500.Scripting.Program;
	using Agilent.B1500.Transport;

	/// <summary>
	/// A plug-in whose setup travels in a <see cref="PluginData"/> envelope.
	/// </summary>
	public interface IPlugin : ICloneable
	{
		PluginData Export();

		void Import(PluginData envelope);

		void SetGetExternalScriptObjectPoolCallBack(GetExternalScriptObjectPoolCallBack callback);
	}
}
