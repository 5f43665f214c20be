// Stand-in for the host application's library: a set of datum descriptors.
namespace Agilent.B1500.DataModels
{
	/// <summary>
	/// An ordered set of datum descriptors.
	/// </summary>
	public interface IDatumDescriptorSet : IDescriptorSet
	{
		IDatumDescriptor this[int index] { get; }
	}
}
