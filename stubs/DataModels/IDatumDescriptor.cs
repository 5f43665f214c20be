// Stand-in for the host application's library: describes one measured or computed datum.
namespace Agilent.B1500.DataModels
{
	/// <summary>
	/// A datum's name and unit.
	/// </summary>
	public interface IDatumDescriptor : IDescriptor
	{
		string UnitString { get; }
	}
}
