// Stand-in for the host application's library: the parameters of a pack.
namespace Agilent.B1500.Transport
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// The parameters of a pack in the order they were added, found by position or by name and index.
	/// </summary>
	[Serializable]
	public class ParameterCollection
	{
		private readonly List<Parameter> items = new List<Parameter>();

		public int Count
		{
			get { return items.Count; }
		}

		public Parameter this[int position]
		{
			get { return items[position]; }
		}

		/// <summary>
		/// The first parameter added with this name, or null.
		/// </summary>
		public Parameter this[string name]
		{
			get { return items.Find(item => item.Name == name); }
		}

		/// <summary>
		/// The first parameter added with this name and index, or null.
		/// </summary>
		public Parameter this[string name, int index]
		{
			get { return items.Find(item => item.Name == name && item.Index == index); }
		}

		/// <summary>
		/// The positions of the parameters of this name, in order.
		/// </summary>
		public int[] IndicesOf(string name)
		{
			List<int> positions = new List<int>();
			for (int position = 0; position < items.Count; position++)
			{
				if (items[position].Name == name)
					positions.Add(position);
			}
			return positions.ToArray();
		}

		internal void Add(Parameter parameter)
		{
			items.Add(parameter);
		}
	}
}
