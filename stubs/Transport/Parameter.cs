// Stand-in for the host application's library: one named, indexed parameter.
namespace Agilent.B1500.Transport
{
	using System;

	/// <summary>
	/// A name, an index and a value.
	/// </summary>
	[Serializable]
	public class Parameter
	{
		private readonly string name;
		private readonly int index;
		private readonly object value;

		internal Parameter(string name, int index, object value)
		{
			this.name = name;
			this.index = index;
			this.value = value;
		}

		public string Name
		{
			get { return name; }
		}

		public int Index
		{
			get { return index; }
		}

		/// <summary>
		/// Assigns the stored value when it is a <typeparamref name="T"/>; otherwise leaves <paramref name="target"/> as it is.
		/// </summary>
		public void GetValue<T>(ref T target)
		{
			if (value is T typed)
				target = typed;
		}
	}
}
