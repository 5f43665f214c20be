/*
 * Keeps an ordered list of datum assignments that share one allowed left set and one allowed right
 * set. Replacing either set pushes it to every current item. Add builds items already bound to
 * both sets, with the first left descriptor preselected. Cloning copies each item but keeps the
 * same two set objects.
 */
using System;
using System.Collections;

using Agilent.B1500.DataModels;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Test.Methods.ServiceInterface;

using System.Xml.Serialization;

namespace Agilent.B1500.Test.Methods
{
	/// <summary>
	///	Datum assignment sequence. Specifies a sequence of datum assignments.
	/// </summary>
	[XmlRoot("DatumAssignmentSequence", Namespace = "Agilent.B1500.Test.Methods")]
	public class DatumAssignmentSequence : AutoMarshalByRefObject, IDatumAssignmentSequence, ICloneable
	{
		#region Private Data
		private	DatumDescriptorSet	lhsSet;	// Does not get serialized.
		private	DatumDescriptorSet	rhsSet;	// Does not get serialized.
		private	ArrayList			items;	// Gets serialized by custom methods.
		#endregion	// Private Data
		#region Public Constructor
		public DatumAssignmentSequence()
		{
			lhsSet	= new DatumDescriptorSet();
			rhsSet	= new DatumDescriptorSet();
			items	= new ArrayList();
		}
		protected DatumAssignmentSequence(DatumAssignmentSequence x)
		{
			lhsSet	= x.lhsSet;
			rhsSet	= x.rhsSet;
			items	= new ArrayList(x.CloneItems());
		}
		#endregion	// Public Constructor
		#region Public Properties
		public DatumAssignment[] ItemsIO
		{
			get { return (DatumAssignment[])items.ToArray(typeof(DatumAssignment)); }	// Custom serialization.
			set
			{
				// Replaces the whole list; the incoming items keep whatever sets they already
				// carry and are not re-bound to lhsSet or rhsSet here.
				Throw.ForNullItem(value);
				items.Clear();
				items.AddRange(value);
			}
		}
		public int Count
		{
			get { return items.Count; }
		}
		public int MaxCount
		{
			// With no left set the limit is simply the current count; otherwise it is the number
			// of allowed left descriptors, which Add enforces.
			get { return lhsSet.Count == 0 ? items.Count : lhsSet.Count; }
		}

		[XmlIgnore]
		public DatumDescriptorSet LhsSet
		{
			get { return lhsSet; }
			set
			{
				Throw.ForNull(value);

				lhsSet = value;

				foreach (DatumAssignment da in items)
					da.LhsSet = lhsSet;
			}
		}
		[XmlIgnore]
		public DatumDescriptorSet RhsSet
		{
			get { return rhsSet; }
			set
			{
				Throw.ForNull(value);

				rhsSet = value;

				foreach (DatumAssignment da in items)
					da.RhsSet = rhsSet;
			}
		}

		[XmlIgnore]
		IDatumAssignment IDatumAssignmentSequence.this[int index]
		{
			get { return this[index]; }
		}
		public DatumAssignment this[int index]
		{
			get { return (DatumAssignment)items[index]; }
		}
		#endregion	// Public Members
		#region ICloneable Members
		public object Clone()
		{
			return new DatumAssignmentSequence(this);
		}
		#endregion	// ICloneable Members
		#region Public Operations
		public int IndexOf(IDatumAssignment item)
		{
			return items.IndexOf(item);
		}

		IDatumAssignment IDatumAssignmentSequence.Add()
		{
			return Add();
		}
		public DatumAssignment Add()
		{
			// At most one item per left descriptor. With an empty left set every call throws, so
			// lhsSet[0] below is never read on an empty set.
			if (items.Count >= lhsSet.Count) throw new InvalidOperationException();

			DatumAssignment	item = new DatumAssignment(lhsSet[0], lhsSet, new DatumDescriptor(), rhsSet);
			items.Add(item);

			return item;
		}
		public int Move(IDatumAssignment item, int step)
		{
			int	index	= items.IndexOf(item);
			if (index < 0)
				throw new ArgumentException(); // No such item.

			// The target position wraps around. With 4 items, index 3 moved by +1 lands at 0, and
			// index 0 moved by -1 lands at 3.
			int	newIndex = CirculateIndex(index + step);
			items.RemoveAt(index);
			items.Insert(newIndex, item);

			return newIndex;
		}
		public void Remove(IDatumAssignment item)
		{
			items.Remove(item);
		}
		public void Clear()
		{
			items.Clear();
		}
		#endregion	// Public Operations
		#region Private
		private DatumAssignment[] CloneItems()
		{
			DatumAssignment[]	clones = new DatumAssignment[items.Count];
			for (int i = 0; i < clones.Length; i++)
				clones[i] = (DatumAssignment)(items[i] as DatumAssignment).Clone();

			return clones;
		}
		/// <summary>
		/// Move calls this only after finding the item, so the count is at least one. The %
		/// operator keeps the dividend's sign, so a negative remainder is shifted up by the count.
		/// For example, with 5 items, -7 gives -2 and then 3.
		/// </summary>
		private int CirculateIndex(int index)
		{
			index %= items.Count;
			return index < 0 ? items.Count + index : index;
		}
		#endregion	// Private
	}
}
