// Stand-in for the host application's library: a plug-in stopped by the user.
namespace Agilent.B1500.Scripting.Program.ServiceInterface
{
	using System;

	/// <summary>
	/// Thrown when a running plug-in was aborted. Not an NlsException: an abort is not an abend.
	/// </summary>
	[Serializable]
	public class PluginAbortedException : Exception
	{
		public PluginAbortedException() : base("The plug-in was aborted.")
		{
		}
	}
}
