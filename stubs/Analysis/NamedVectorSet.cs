// Stand-in for the host application's library: vector script values keyed by datum.
namespace Agilent.B1500.Analysis.Methods
{
	using Agilent.B1500.Scripting;

	/// <summary>
	/// Vector values keyed by datum name.
	/// </summary>
	public class NamedVectorSet : NamedObjectSet<VectorDataType>
	{
	}
}
