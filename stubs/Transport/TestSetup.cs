// Stand-in for the host application's library: the envelope that carries a test setup.
namespace Agilent.B1500.Transport
{
	using System;

	/// <summary>
	/// A named envelope holding one setup.
	/// </summary>
	[Serializable]
	public class TestSetup
	{
		private readonly string name;
		private readonly object setup;

		public TestSetup(string name, object setup)
		{
			this.name = name;
			this.setup = setup;
		}

		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// Assigns the held setup when it is a <typeparamref name="T"/>; otherwise leaves <paramref name="target"/> as it is.
		/// </summary>
		public void GetSetup<T>(ref T target)
		{
			if (setup is T typed)
				target = typed;
		}
	}
}
