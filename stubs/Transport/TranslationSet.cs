// Stand-in for the host application's library: translations applied while unpacking.
namespace Agilent.B1500.Transport
{
	/// <summary>
	/// A set of translations from packed values to the values to use when unpacking them.
	/// </summary>
	public class TranslationSet
	{
	}
}
