// Stand-in for the host application's library: scalar script functions keyed by datum.
namespace Agilent.B1500.Analysis.Methods
{
	using Agilent.B1500.Scripting;

	/// <summary>
	/// Functions yielding the scalar values, keyed by datum name.
	/// </summary>
	public class NamedScalarSet : NamedObjectSet<Function>
	{
	}
}
