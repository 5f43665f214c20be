// Stand-in for the host application's library: marks script objects that act as functions.
namespace Agilent.B1500.Scripting
{
	/// <summary>
	/// A script object that computes its value when an expression uses it.
	/// </summary>
	public interface IFunction
	{
	}
}
