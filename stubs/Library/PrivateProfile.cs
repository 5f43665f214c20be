// Stand-in for the host application's library: the private profile part of a library module.
namespace Agilent.B1500.Library.ServiceInterface
{
	/// <summary>
	/// Marks the private profile part of a function module.
	/// </summary>
	public class PrivateProfile
	{
	}
}
