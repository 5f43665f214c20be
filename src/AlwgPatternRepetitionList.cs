/*
 * Keeps an ordered list of repetition counts, each held between 1 and 1048576 by both Add and the
 * indexer setter. Pack writes each count as a parameter under the PatternRepetition key with its
 * position as index, and Unpack rebuilds the list from such parameters, so both sides need
 * matching TransportTraits. The traits object is created lazily on first read unless one is set,
 * and a clone copies only the counts.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

using Agilent.B1500.InterOpModels;
using Agilent.B1500.Test.Methods.ServiceInterface;
using Agilent.B1500.Transport;

namespace Agilent.B1500.Test.Methods
{
	public class AlwgPatternRepetitionList : AutoMarshalByRefObject, IAlwgPatternRepetitionList, ICloneable, IPackable
	{
		//---------------------------
		// Private members
		//---------------------------
		private const int MinLoopCount = 1;
		private const int MaxLoopCount = 1048576;
		/// <summary>
		/// Holds boxed int values; every value entering through Add or the setter lies in
		/// MinLoopCount..MaxLoopCount.
		/// </summary>
		private ArrayList repetitions;
		private AlwgDataTransportTraits transportTraits;

		//---------------------------
		// Construction
		//---------------------------
		public AlwgPatternRepetitionList()
		{
			repetitions = new ArrayList();
		}

		/// <summary>
		/// ArrayList.Clone is shallow, but the elements are boxed ints, so changing the copy leaves
		/// the source alone; transportTraits stays null, so the clone falls back to default traits.
		/// </summary>
		private AlwgPatternRepetitionList(AlwgPatternRepetitionList src)
		{
			repetitions = (ArrayList)src.repetitions.Clone();
		}

		//---------------------------
		// IAlwgPatternRepetitionList members
		//---------------------------
		public int Count
		{
			get { return repetitions.Count; }
		}
		[XmlIgnore]
		public int this[int index]
		{
			get {
				if (index < 0 || index >= Count) {
					throw new ArgumentOutOfRangeException();
				}
				return (int)repetitions[index];
			}
			set {
				if (index < 0 || index >= Count) {
					throw new ArgumentOutOfRangeException();
				}
				if (value < MinLoopCount || value > MaxLoopCount) {
					throw new ArgumentOutOfRangeException();
				}
				repetitions[index] = value;
			}
		}
		public int Add(int repetition)
		{
			if (repetition < MinLoopCount || repetition > MaxLoopCount) {
				throw new ArgumentOutOfRangeException();
			}
			return repetitions.Add(repetition);
		}
		public void RemoveAt(int index)
		{
			// No range check of its own; ArrayList.RemoveAt throws ArgumentOutOfRangeException for
			// a bad index.
			repetitions.RemoveAt(index);
		}
		public void MoveTo(int index, int newIndex)
		{
			if (index < 0 || index >= Count) {
				throw new ArgumentOutOfRangeException();
			}
			if (newIndex < 0 || newIndex >= Count) {
				throw new ArgumentOutOfRangeException();
			}
			if (index == newIndex) {
				return;
			}
			// Removing first shifts later items down, then Insert uses the position in the
			// shortened list: [5,7,9] with MoveTo(0,2) gives [7,9,5].
			int repetition = this[index];
			repetitions.RemoveAt(index);
			repetitions.Insert(newIndex, repetition);
		}

		//---------------------------
		// IAlwgPatternRepetitionList range members
		//---------------------------
		[XmlIgnore]
		public AlwgDataTransportTraits TransportTraits
		{
			get
			{
				if (transportTraits == null)
				{
					transportTraits = new AlwgDataTransportTraits();
				}
				return transportTraits;
			}
			set { transportTraits = value; }
		}

		//---------------------------
		// ICloneable members
		//---------------------------
		public object Clone()
		{
			return new AlwgPatternRepetitionList(this);
		}

		//---------------------------
		// IEnumerable members
		//---------------------------
		public IEnumerator GetEnumerator()
		{
			return repetitions.GetEnumerator();
		}

		//---------------------------
		// ICollection members
		//---------------------------
		public bool IsSynchronized
		{
			get { return false; }
		}

		public void CopyTo(Array array, int index)
		{
			repetitions.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get { return this; }
		}

		//---------------------------
		// IPackable members
		//---------------------------
		public void Pack(IParameterPack package)
		{
			int index;

			Throw.ForNullArgs(package);

			// Position is the parameter index, so counts 4 and 10 become PatternRepetition index 0
			// = 4 and index 1 = 10.
			for (index = 0; index < Count; index++)
				package.AddParameter(TransportTraits.PatternRepetition, index, this[index]);
		}

		public void Unpack(IParameterPack package)
		{
			int[] indices;
			int index;
			Parameter parameter;
			int repetition;

			Throw.ForNullArgs(package);

			// Replaces the current contents, so counts not present in the package are dropped
			// rather than merged.
			repetitions = new ArrayList();
			indices = package.Parameters.IndicesOf(TransportTraits.PatternRepetition);
			// Only the number of indices found is used; values are then fetched by positions 0, 1,
			// 2 and so on under the same key.
			for (index = 0; index < indices.Length; index++)
			{
				parameter = package.Parameters[TransportTraits.PatternRepetition, index];
				if (parameter != null)
				{
					repetition = 0;
					parameter.GetValue<int>(ref repetition);
					// Zero, negative or unset values are skipped, shifting later counts down; a
					// value above MaxLoopCount makes Add throw.
					if (repetition > 0) {
						Add(repetition);
					}
				}
			}
		}
	}
}
