namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// The shape of a waveform pattern.
	/// </summary>
	public interface IAlwgPatternShape
	{
		/// <summary>
		/// Tells whether the shape equals another.
		/// </summary>
		bool Equals(IAlwgPatternShape shape);

		/// <summary>
		/// Whether the pulse switch changes within the shape.
		/// </summary>
		bool PulseSwitchTransition { get; }

		/// <summary>
		/// State of the pulse switch at the start of the shape.
		/// </summary>
		bool PulseSwitchNormalState { get; }
	}
}
