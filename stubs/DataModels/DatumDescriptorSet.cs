// Stand-in for the host application's library: an ordered set of datum descriptors.
namespace Agilent.B1500.DataModels
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// An ordered list of datum descriptors, searched by name.
	/// </summary>
	[Serializable]
	public class DatumDescriptorSet : IDatumDescriptorSet
	{
		private readonly List<DatumDescriptor> items;

		public DatumDescriptorSet()
		{
			items = new List<DatumDescriptor>();
		}

		public DatumDescriptorSet(DatumDescriptor[] items)
		{
			if (items == null)
				throw new ArgumentNullException();
			this.items = new List<DatumDescriptor>(items);
		}

		public int Count
		{
			get { return items.Count; }
		}

		public DatumDescriptor this[int index]
		{
			get { return items[index]; }
		}

		IDatumDescriptor IDatumDescriptorSet.this[int index]
		{
			get { return items[index]; }
		}

		public void Add(DatumDescriptor item)
		{
			if (item == null)
				throw new ArgumentNullException();
			items.Add(item);
		}

		public void Remove(DatumDescriptor item)
		{
			int index = IndexOf(item);
			if (index >= 0)
				items.RemoveAt(index);
		}

		public int IndexOf(IDescriptor item)
		{
			if (item == null)
				return -1;
			return items.FindIndex(x => x.Name == item.Name);
		}

		public bool Contains(IDescriptor item)
		{
			return IndexOf(item) >= 0;
		}

		public DatumDescriptorSet Clone()
		{
			return new DatumDescriptorSet(items.ToArray());
		}

		public DatumDescriptor[] ToArray()
		{
			return items.ToArray();
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}
