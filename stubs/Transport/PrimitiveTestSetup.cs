// Stand-in for the host application's library: a named setup of test parameters.
namespace Agilent.B1500.Transport
{
	using System;

	/// <summary>
	/// A named test setup that owns one parameter pack.
	/// </summary>
	[Serializable]
	public class PrimitiveTestSetup
	{
		private readonly string name;
		private readonly ParameterPack parameters = new ParameterPack();

		public PrimitiveTestSetup(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// The setup's own pack: what one caller packs, a later caller reads back.
		/// </summary>
		public IParameterPack CreateTestParameterPack()
		{
			return parameters;
		}
	}
}
