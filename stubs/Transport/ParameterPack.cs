// Stand-in for the host application's library: the plain parameter pack.
namespace Agilent.B1500.Transport
{
	using System;

	/// <summary>
	/// Keeps its parameters in the order they were added.
	/// </summary>
	[Serializable]
	public class ParameterPack : IParameterPack
	{
		private readonly ParameterCollection parameters = new ParameterCollection();

		public ParameterCollection Parameters
		{
			get { return parameters; }
		}

		public void AddParameter(string name, int index, bool value)
		{
			parameters.Add(new Parameter(name, index, value));
		}

		public void AddParameter(string name, int index, int value)
		{
			parameters.Add(new Parameter(name, index, value));
		}

		public void AddParameter(string name, int index, double value)
		{
			parameters.Add(new Parameter(name, index, value));
		}

		public void AddParameter(string name, int index, string value)
		{
			parameters.Add(new Parameter(name, index, value));
		}
	}
}
