// Stand-in for the host application's library: vectors of qualified numbers.
namespace Agilent.B1500.DataModels
{
	/// <summary>
	/// A collection of vectors, one per partition of a sweep.
	/// </summary>
	public interface IQualifiedDoubleVectorCollection
	{
		int Count { get; }

		IQualifiedDouble[] this[int index] { get; }
	}
}
