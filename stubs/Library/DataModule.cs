// Stand-in for the host application's library: the data part of a library module.
namespace Agilent.B1500.Library.ServiceInterface
{
	/// <summary>
	/// Marks the data part of a function module.
	/// </summary>
	public class DataModule
	{
	}
}
