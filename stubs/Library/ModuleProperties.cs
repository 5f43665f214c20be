// Stand-in for the host application's library: flags that the library keeps for each module.
namespace Agilent.B1500.Library.ServiceInterface
{
	using System;

	/// <summary>
	/// How the library treats a stored module.
	/// </summary>
	[Flags]
	public enum ModuleProperties
	{
		None = 0,
		Edited = 1,
		NeedsServerCondition = 2,
		Optional = 4,
		Actual = 8
	}
}
