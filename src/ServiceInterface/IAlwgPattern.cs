using System;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// A named waveform pattern.
	/// </summary>
	public interface IAlwgPattern : IEquatable<IAlwgPattern>
	{
		/// <summary>
		/// Name of the pattern.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Shape of the pattern.
		/// </summary>
		IAlwgPatternShape Shape { get; }

		/// <summary>
		/// Packs the pattern into a package transporter.
		/// </summary>
		object Export();
	}
}
