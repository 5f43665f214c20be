// Stand-in for the host application's library: the envelope that carries a plug-in's data.
namespace Agilent.B1500.Transport
{
	using System;

	/// <summary>
	/// A named envelope holding one plug-in's data.
	/// </summary>
	[Serializable]
	public class PluginData
	{
		private readonly string name;
		private readonly object data;

		public PluginData(string name, object data)
		{
			this.name = name;
			this.data = data;
		}

		public string Name
		{
			get { return name; }
		}

		public object GetData()
		{
			return data;
		}

		/// <summary>
		/// Assigns the held data when it is a <typeparamref name="T"/>; otherwise leaves <paramref name="target"/> as it is.
		/// </summary>
		public void GetData<T>(ref T target)
		{
			if (data is T typed)
				target = typed;
		}
	}
}
