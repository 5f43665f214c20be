// Stand-in for the host application's library: tells whether a measured value is valid.
namespace Agilent.B1500.DataModels
{
	/// <summary>
	/// Whether a value is valid, and why not.
	/// </summary>
	public interface IValidityQualifier
	{
		bool Valid { get; }

		string Description { get; }
	}
}
