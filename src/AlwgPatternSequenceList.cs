/*
 * Holds a grid of patterns: one AlwgPatternSequence per channel as rows and one repetition count
 * per column, keeping every row's length equal to SequenceLength, the number of repetitions.
 * Adding a channel fills its row with the shared default pattern, and each column operation
 * changes the repetition list first, then applies the same change to every row. Pack writes the
 * repetitions, then each channel name and its row's pattern names; Unpack reads the repetitions
 * first, so adding each channel pads its row to the right length, then swaps in named patterns
 * found in the pattern list.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;
using System.Xml.Serialization;

using Agilent.B1500.DataModels;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Test.Methods;
using Agilent.B1500.Test.Methods.ServiceInterface;
using Agilent.B1500.Transport;

namespace Agilent.B1500.Test.Methods
{
	public class AlwgPatternSequenceList : AutoMarshalByRefObject, IAlwgPatternSequenceList, ICloneable, IPackable
	{
		//---------------------------
		// Private members
		//---------------------------
		private AlwgPattern defaultPattern;
		/// <summary>
		/// Name lookup used by Unpack; Clone(AlwgPatternList) points the clone at a different list.
		/// </summary>
		private AlwgPatternList patternList;
		private AlwgPatternRepetitionList repetitionList;
		private ArrayList sequenceList;
		private AlwgDataTransportTraits transportTraits;

		//---------------------------
		// Construction
		//---------------------------
		public AlwgPatternSequenceList(IAlwgPatternList patternList, IAlwgPattern defaultPattern)
		{
			if (patternList == null || defaultPattern == null) {
				throw new ArgumentNullException();
			}
			// Casts to the concrete types, so other implementations of the interfaces throw
			// InvalidCastException here.
			this.defaultPattern = (AlwgPattern)defaultPattern;
			this.patternList = (AlwgPatternList)patternList;
			sequenceList = new ArrayList();
			repetitionList = new AlwgPatternRepetitionList();
		}
		private AlwgPatternSequenceList(AlwgPatternSequenceList src)
		{
			if (src == null) {
				throw new ArgumentNullException();
			}
			// Pattern list and default pattern are shared by reference, while repetitions and each
			// sequence are cloned; TransportTraits is not copied.
			defaultPattern = src.defaultPattern;
			patternList = src.patternList;
			repetitionList = (AlwgPatternRepetitionList)src.repetitionList.Clone();
			sequenceList = new ArrayList();
			foreach (AlwgPatternSequence sequence in src.sequenceList) {
				sequenceList.Add(sequence.Clone());
			}
		}
		internal AlwgPatternSequenceList Clone(AlwgPatternList newPatternList)
		{
			// Each cell whose pattern name exists in newPatternList is pointed at that list's
			// pattern, and other cells keep the clones made by the copy constructor; a cell
			// holding pattern "A" is rebound only if newPatternList contains "A".
			AlwgPatternSequenceList clone = new AlwgPatternSequenceList(this);
			clone.patternList = newPatternList;
			for (int indexS = 0; indexS < Count; indexS++) {
				AlwgPatternSequence oldSeq = (AlwgPatternSequence)this[indexS];
				AlwgPatternSequence newSeq = (AlwgPatternSequence)clone[indexS];
				for (int indexP = 0; indexP < SequenceLength; indexP++) {
					if (newPatternList.Contains(oldSeq[indexP].Name)) {
						newSeq[indexP] = newPatternList[oldSeq[indexP].Name];
					}
				}

			}
			return clone;
		}

		//---------------------------
		// IAlwgPatternSequenceList members
		//---------------------------
		[XmlIgnore]
		public IAlwgPatternRepetitionList RepetitionList
		{
			get { return repetitionList; }
		}
		[XmlIgnore]
		public IAlwgPattern DefaultPattern
		{
			get { return defaultPattern; }
		}
		[XmlIgnore]
		public int SequenceLength
		{
			get { return repetitionList.Count; }
		}
		[XmlIgnore]
		public int Count
		{
			get { return sequenceList.Count; }
		}
		[XmlIgnore]
		public IAlwgPatternSequence this[int index]
		{
			get {
				ValidateIndex(index);
				return (AlwgPatternSequence)sequenceList[index];
			}
		}
		[XmlIgnore]
		public IAlwgPatternSequence this[IResourceDescriptor channel]
		{
			get {
				// An unknown channel gives -1, which the position indexer rejects with
				// ArgumentOutOfRangeException.
				int index = IndexOf(channel);
				return this[index];
			}
		}
		public void Add(IResourceDescriptor channel)
		{
			// Null and duplicate channels are rejected before anything changes; the
			// AlwgPatternSequence constructor then checks the name.
			ValidateSequenceAddition(channel);
			AlwgPatternSequence seq = new AlwgPatternSequence(channel);
			sequenceList.Add(seq);
			// Pads the new row to the current column count, so 3 columns give a row of 3 default
			// patterns.
			for (int i = 0; i < SequenceLength; i++) {
				seq.Add(defaultPattern);
			}
		}
		public bool Contains(IResourceDescriptor channel)
		{
			for (int i = 0; i < Count; i++) {
				if (this[i].Channel.Equals(channel)) {
					return true;
				}
			}
			return false;
		}
		public int IndexOf(IResourceDescriptor channel)
		{
			for (int i = 0; i < Count; i++) {
				if (this[i].Channel.Equals(channel)) {
					return i;
				}
			}
			return -1;
		}
		public void MoveTo(int oldIndex, int newIndex)
		{
			ValidateIndex(oldIndex);
			ValidateIndex(newIndex);
			if (newIndex == oldIndex) {
				return;
			}
			IAlwgPatternSequence patternSequence = this[oldIndex];
			sequenceList.RemoveAt(oldIndex);
			sequenceList.Insert(newIndex, patternSequence);
		}
		public void RemoveAt(int index) {
			ValidateIndex(index);
			sequenceList.RemoveAt(index);
		}
		public void Rename(IResourceDescriptor oldChannel, IResourceDescriptor newChannel)
		{
			if (oldChannel == null || newChannel == null) {
				throw new ArgumentNullException();
			}
			// Checked before the lookup, so renaming a channel to a descriptor equal to itself
			// throws DuplicateNameException.
			if (Contains(newChannel)) {
				throw new DuplicateNameException(newChannel.Name);
			}
			int index = IndexOf(oldChannel);
			if (index < 0) {
				throw new ArgumentOutOfRangeException();
			}
			AlwgPatternSequence seq = (AlwgPatternSequence)sequenceList[index];
			// The sequence checks the new name's characters and keeps the given descriptor without
			// cloning it.
			seq.Rename(newChannel);
		}
		public void AddColumn(int repetition)
		{
			// The repetition count is checked first, so an out-of-range count throws before any
			// row grows.
			repetitionList.Add(repetition);
			foreach (AlwgPatternSequence seq in sequenceList) {
				seq.Add(defaultPattern);
			}
		}
		public void RemoveColumnAt(int index)
		{
			// A bad index throws from the repetition list before any row is touched, leaving the
			// grid unchanged.
			repetitionList.RemoveAt(index);
			foreach (AlwgPatternSequence seq in sequenceList) {
				seq.RemoveAt(index);
			}
		}
		public void MoveColumnTo(int oldIndex, int newIndex)
		{
			// Repetitions and rows both remove then insert, so a column's count and cells land at
			// the same new position.
			repetitionList.MoveTo(oldIndex, newIndex);
			foreach (AlwgPatternSequence seq in sequenceList) {
				seq.MoveTo(oldIndex, newIndex);
			}
		}

		//---------------------------
		// IAlwgPatternSequenceList range members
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
		// Private members
		//---------------------------
		private void ValidateIndex(int index)
		{
			if (index < 0 || index >= Count) {
				throw new ArgumentOutOfRangeException();
			}
		}
		private void ValidateSequenceAddition(IResourceDescriptor channel)
		{
			if (channel == null) {
				throw new ArgumentNullException();
			}
			if (Contains(channel)) {
				throw new DuplicateNameException(channel.Name);
			}
		}

		//---------------------------
		// Channel name validation
		//---------------------------
		private class AlwgChannelNameTraits
		{
			public static readonly string Exceptions;
			/// <summary>
			/// Collects the platform's invalid path characters, the volume and directory
			/// separators, '?' and '*' into one string.
			/// </summary>
			static AlwgChannelNameTraits()
			{
				StringBuilder builder = new StringBuilder();
				Char[] invalidPathChars = Path.GetInvalidPathChars();
				foreach (Char c in invalidPathChars) {
					Set(builder, c);
				}
				Set(builder, Path.VolumeSeparatorChar);
				Set(builder, Path.DirectorySeparatorChar);
				Set(builder, Path.AltDirectorySeparatorChar);
				Set(builder, '?');
				Set(builder, '*');

				Exceptions = builder.ToString();
			}

			public static bool Compliance(string value)
			{
				Throw.ForNull(value);

				foreach (Char c in value) {
					if (Exceptions.IndexOf(c)>=0 || Char.IsControl(c)) {
						return false;
					}
				}

				return true;
			}
			private static void Set(StringBuilder exceptions, Char c)
			{
				// Skips control characters, which Compliance rejects separately, and characters
				// already collected, so each appears once.
				if (!Char.IsControl(c) && exceptions.ToString().IndexOf(c) < 0) {
					exceptions.Append(c);
				}
			}
		}

		//---------------------------
		// ICloneable members
		//---------------------------
		public object Clone()
		{
			return new AlwgPatternSequenceList(this);
		}

		//---------------------------
		// IPackable members
		//---------------------------

		public void Pack(IParameterPack package)
		{
			string channelTraits;
			string patternTraits;
			int seqRepIndex;
			IAlwgPatternSequence sequence;
			int seqIndex;

			Throw.ForNullArgs(package);

			// The repetition list gets this list's traits so both write under one set of keys; 2
			// channels and 3 columns produce 3 repetition, 2 channel and 6 pattern parameters.
			repetitionList.TransportTraits = this.TransportTraits;
			repetitionList.Pack(package);

			channelTraits = TransportTraits.PatternSequenceTraits().Channel;
			for (seqRepIndex = 0; seqRepIndex < Count; seqRepIndex++)
			{
				sequence = this[seqRepIndex];
				package.AddParameter(channelTraits, seqRepIndex, sequence.Channel.Name);
				// Pattern keys differ per channel position, so each row's names go under its own
				// key with the column as index.
				patternTraits = TransportTraits.PatternSequenceTraits(seqRepIndex).Pattern;
				for (seqIndex = 0; seqIndex < SequenceLength; seqIndex++)
				{
					package.AddParameter(patternTraits, seqIndex, sequence[seqIndex].Name);
				}
			}
		}

		public void Unpack(IParameterPack package)
		{
			string channelTraits;
			int[] seqRepIndices;
			int seqRepIndex;
			IResourceDescriptor channel;
			Parameter parameter;
			string chanString;
			string patternTraits;
			int[] seqIndices;
			IAlwgPatternSequence sequence;
			int seqIndex;
			string patternString;

			Throw.ForNullArgs(package);

			// Repetitions must be read first: SequenceLength comes from them, and Add uses it to
			// pad each new row.
			repetitionList.TransportTraits = this.TransportTraits;
			repetitionList.Unpack(package);

			// Existing rows are discarded; the grid is rebuilt only from the package.
			sequenceList = new ArrayList();
			channelTraits = TransportTraits.PatternSequenceTraits().Channel;
			seqRepIndices = package.Parameters.IndicesOf(channelTraits);
			for (seqRepIndex = 0; seqRepIndex < seqRepIndices.Length; seqRepIndex++)
			{
				channel = null;
				parameter = package.Parameters[channelTraits, seqRepIndex];
				if (parameter != null)
				{
					chanString = null;
					parameter.GetValue<string>(ref chanString);
					if (chanString != null)
					{
						channel = new VoidResourceDescriptor(chanString);
						// Add throws DuplicateNameException if the package names one channel
						// twice, and the sequence constructor throws for an invalid name.
						Add(channel);
					}
				}
				if (channel != null)
				{
					patternTraits = TransportTraits.PatternSequenceTraits(seqRepIndex).Pattern;
					seqIndices = package.Parameters.IndicesOf(patternTraits);
					sequence = this[channel];
					for (seqIndex = 0; seqIndex < seqIndices.Length; seqIndex++)
					{
						parameter = package.Parameters[patternTraits, seqIndex];
						if (parameter != null)
						{
							patternString = null;
							parameter.GetValue<string>(ref patternString);
							// Unknown or missing pattern names leave the default pattern in that
							// cell; more pattern entries than columns make the setter throw
							// ArgumentOutOfRangeException.
							if (patternString != null && patternList.Contains(patternString))
							{
								sequence[seqIndex] = patternList[patternString];
							}
						}
					}
				}
			}
		}
	}
}
