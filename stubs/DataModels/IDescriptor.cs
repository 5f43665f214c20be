// Stand-in for the host application's library: anything known by a name.
namespace Agilent.B1500.DataModels
{
	/// <summary>
	/// Describes an item by its name.
	/// </summary>
	public interface IDescriptor
	{
		string Name { get; }
	}
}
