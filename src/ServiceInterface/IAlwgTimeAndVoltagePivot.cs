namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// One point of a waveform: time, voltage and pulse switch state.
	/// </summary>
	public interface IAlwgTimeAndVoltagePivot
	{
		/// <summary>
		/// Time of the point in seconds.
		/// </summary>
		double Time { get; set; }

		/// <summary>
		/// Voltage of the point in volts.
		/// </summary>
		double Voltage { get; set; }

		/// <summary>
		/// State of the pulse switch from this point on.
		/// </summary>
		bool PulseSwitch { get; set; }
	}
}
