// Stand-in for the host application's library: the code part of a library module.
namespace Agilent.B1500.Library.ServiceInterface
{
	/// <summary>
	/// Marks the code part of a function module.
	/// </summary>
	public class CodeModule
	{
	}
}
