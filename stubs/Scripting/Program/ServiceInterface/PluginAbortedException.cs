// Stand-in for the host application's library: a plug-in stopped by the user.
namespace Agilent.B1500.Scripting.Program.ServiceInterface
{
	using System;
	using Agilent.B1500.Nls;

	/// <summary>
	/// Thrown when a running plug-in was aborted.
	/// </summary>
	[Serializable]
	public class PluginAbortedException : NlsException
	{
		public PluginAbortedException() : base("The plug-in was aborted.")
		{
		}
	}
}
