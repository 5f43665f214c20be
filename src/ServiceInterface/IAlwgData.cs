namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Setup of the arbitrary waveform generator: its patterns and the pattern sequence of each
	/// channel.
	/// </summary>
	public interface IAlwgData
	{
		/// <summary>
		/// The pattern sequences, one per channel.
		/// </summary>
		IAlwgPatternSequenceList PatternSequenceList { get; }

		/// <summary>
		/// Packs the setup into a package transporter.
		/// </summary>
		object Export();

		/// <summary>
		/// Reads the setup from a package transporter made by Export.
		/// </summary>
		void Import(object transporter);

		IAlwgPatternList PatternList { get; }
	}
}
