// Stand-in for the host application's library: one measured sample.
namespace Agilent.B1500.Transport
{
	using System;

	/// <summary>
	/// A sample value with parameters that qualify it.
	/// </summary>
	[Serializable]
	public class Data : ParameterPack
	{
		private readonly double value;

		internal Data(double value)
		{
			this.value = value;
		}

		public double Value
		{
			get { return value; }
		}
	}
}
