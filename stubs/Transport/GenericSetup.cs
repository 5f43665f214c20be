// Stand-in for the host application's library: a named setup of generic parameters.
namespace Agilent.B1500.Transport
{
	using System;

	/// <summary>
	/// A named setup that owns one parameter pack.
	/// </summary>
	[Serializable]
	public class GenericSetup
	{
		private readonly string name;
		private readonly ParameterPack parameters = new ParameterPack();

		public GenericSetup(string name)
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
		public IParameterPack CreateParameterPack()
		{
			return parameters;
		}
	}
}
