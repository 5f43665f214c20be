// Stand-in for the host application's library: supplies a plug-in with the host's script symbols.
namespace Agilent.B1500.Scripting.Program
{
	/// <summary>
	/// Returns the pool of script objects that a plug-in may refer to.
	/// </summary>
	public delegate IdentifiableScriptObjectPool GetExternalScriptObjectPoolCallBack();
}
