// Stand-in for the host application's library: a set of named items.
namespace Agilent.B1500.DataModels
{
	using System.Collections;

	/// <summary>
	/// An ordered set of descriptors, matched by name.
	/// </summary>
	public interface IDescriptorSet : IEnumerable
	{
		int Count { get; }

		int IndexOf(IDescriptor item);

		bool Contains(IDescriptor item);
	}
}
