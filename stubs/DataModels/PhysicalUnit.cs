// Stand-in for the host application's library: a physical unit by its symbol.
namespace Agilent.B1500.DataModels
{
	using System;

	/// <summary>
	/// A physical unit known by its symbol, such as "V" or "A".
	/// </summary>
	[Serializable]
	public class PhysicalUnit
	{
		public static readonly PhysicalUnit None = new PhysicalUnit(string.Empty);

		private readonly string symbol;

		private PhysicalUnit(string symbol)
		{
			this.symbol = symbol;
		}

		public static PhysicalUnit Parse(string text)
		{
			return string.IsNullOrEmpty(text) ? None : new PhysicalUnit(text.Trim());
		}

		public override string ToString()
		{
			return symbol;
		}
	}
}
