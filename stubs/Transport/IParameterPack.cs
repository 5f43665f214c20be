// Stand-in for the host application's library: a pack of named, indexed setup parameters.
namespace Agilent.B1500.Transport
{
	/// <summary>
	/// A pack of parameters, each a name, an index and a bool, int, double or string value.
	/// </summary>
	public interface IParameterPack
	{
		void AddParameter(string name, int index, bool value);
		void AddParameter(string name, int index, int value);
		void AddParameter(string name, int index, double value);
		void AddParameter(string name, int index, string value);

		ParameterCollection Parameters { get; }
	}
}
