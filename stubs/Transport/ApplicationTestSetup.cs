// Stand-in for the host application's library: a named setup of an application test.
namespace Agilent.B1500.Transport
{
	using System;

	/// <summary>
	/// A named application test setup.
	/// </summary>
	[Serializable]
	public class ApplicationTestSetup
	{
		private readonly string name;

		public ApplicationTestSetup(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return name; }
		}
	}
}
