using System.Collections;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// The waveform patterns, keyed by name regardless of case; enumerates them as IAlwgPattern in
	/// the order added.
	/// </summary>
	public interface IAlwgPatternList : IEnumerable
	{
		/// <summary>
		/// Number of patterns.
		/// </summary>
		int Count { get; }

		/// <summary>
		/// Pattern of the given name.
		/// </summary>
		IAlwgPattern this[string name] { get; }

		/// <summary>
		/// Tells whether a pattern of the given name exists.
		/// </summary>
		bool Contains(string name);
	}
}
