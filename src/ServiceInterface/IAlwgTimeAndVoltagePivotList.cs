using System.Collections;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// A waveform shape given by points in ascending time.
	/// </summary>
	public interface IAlwgTimeAndVoltagePivotList : IAlwgPatternShape, ICollection
	{
		/// <summary>
		/// Point at the given index.
		/// </summary>
		IAlwgTimeAndVoltagePivot this[int index] { get; }

		IAlwgTimeAndVoltagePivot Add(double time, double voltage, bool pulseSwitch);

		bool Contains(double time);

		int IndexOf(double time);

		void Remove(double time);

		/// <summary>
		/// Gives the point at time a new time, keeping the list in time order.
		/// </summary>
		void Move(double time, double newTime);

		void Clear();

		double GetMaxTime();

		/// <summary>
		/// The largest absolute voltage.
		/// </summary>
		double GetMaxVoltage();
	}
}
