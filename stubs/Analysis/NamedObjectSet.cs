// Stand-in for the host application's library: script values keyed by datum.
namespace Agilent.B1500.Analysis.Methods
{
	using System.Collections.Generic;
	using Agilent.B1500.DataModels;

	/// <summary>
	/// Values keyed by datum name, in the order they were first added.
	/// </summary>
	public abstract class NamedObjectSet<T> where T : class
	{
		private readonly List<IDatumDescriptor> descriptors = new List<IDatumDescriptor>();
		private readonly List<T> values = new List<T>();

		public IDatumDescriptor[] Descriptors
		{
			get { return descriptors.ToArray(); }
		}

		/// <summary>
		/// The value of the datum of that name, or null.
		/// </summary>
		public T this[IDatumDescriptor datum]
		{
			get
			{
				int index = IndexOf(datum);
				return (index < 0) ? null : values[index];
			}
		}

		/// <summary>
		/// Adds the value, or replaces the one held under the same name.
		/// </summary>
		public void Add(IDatumDescriptor datum, T value)
		{
			int index = IndexOf(datum);
			if (index < 0)
			{
				descriptors.Add(datum);
				values.Add(value);
			}
			else
				values[index] = value;
		}

		private int IndexOf(IDatumDescriptor datum)
		{
			return descriptors.FindIndex(x => x.Name == datum.Name);
		}
	}
}
