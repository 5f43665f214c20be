/*
 * Turns an IAlwgData into big-endian byte blocks: one sequence block with no channel argument, and
 * one waveform block per channel. The first use of Sequences runs BuildSequences, which gives each
 * sequence column a waveform index. A column reuses an earlier column's index when every channel
 * has an equal pattern in both. The list is cached, so both blocks come from the same numbering.
 * WaveformToByteArray encodes one waveform per newly numbered index, in column order, and checks
 * voltage and time ranges plus a total vector limit. Each block starts with a 20-byte header that
 * holds a 16-bit count.
 */
using System;
using System.Collections;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Test.Methods.ServiceInterface;
using Agilent.B1500.InterOpModels;

namespace Agilent.B1500.Test.Methods
{
	/// <summary>
	/// AlwgData to datablock.
	/// </summary>
	public class AlwgDataByteArray
	{
		#region Member variables
		private IAlwgData source;
		ArrayList sequences;

		/// <summary>
		/// Limit on the pivot count summed over the distinct waveforms of one channel.
		/// WaveformToByteArray throws when it is exceeded.
		/// </summary>
		const int MaxVectorCount = 1024;
		#endregion

		#region Constructor
		public AlwgDataByteArray(IAlwgData source)
		{
			Throw.ForNull(source);

			this.source = source;
			// Null means the sequences are not built yet; the Sequences property builds them on
			// first access.
			this.sequences = null;
		}
		#endregion

		#region Private Class
		/// <summary>
		/// The header is 20 bytes: two zero bytes, the count as a big-endian 16-bit value, then
		/// zeros. The count is cut to ushort, so 70000 would wrap to 4464.
		/// </summary>
		class SequenceHeader
		{
			public const int ByteLength = 20;

			public ushort Count;

			public SequenceHeader(int count)
			{
				this.Count = (ushort)count;
			}

			public byte[] ToByteArray()
			{
				byte[] bytes = new byte[ByteLength];
				bytes[0] = 0;
				bytes[1] = 0;
				bytes[2] = unchecked((byte)(this.Count >> 8));
				bytes[3] = unchecked((byte)(this.Count & 0xFF));
				for (int i = 4; i < ByteLength; i++)
				{
					bytes[i] = 0;
				}

				return bytes;
			}
		}

		/// <summary>
		/// Each entry is 6 bytes: a 16-bit waveform index, then a 32-bit repeat count, both
		/// big-endian. Index 2 with 5 repeats encodes as 00 02 00 00 00 05.
		/// </summary>
		class Sequence
		{
			public const int ByteLength = 6;

			public ushort WaveformIndex;
			public uint RepeatCount;

			public Sequence(int waveformIndex, int repeatCount)
			{
				this.WaveformIndex = (ushort)waveformIndex;
				this.RepeatCount = (uint)repeatCount;
			}

			public byte[] ToByteArray()
			{
				byte[] bytes = new byte[ByteLength];
				bytes[0] = unchecked((byte)(this.WaveformIndex >> 8));
				bytes[1] = unchecked((byte)(this.WaveformIndex & 0xFF));
				bytes[2] = unchecked((byte)(this.RepeatCount >> 24));
				bytes[3] = unchecked((byte)((this.RepeatCount >> 16) & 0xFF));
				bytes[4] = unchecked((byte)((this.RepeatCount >> 8) & 0xFF));
				bytes[5] = unchecked((byte)(this.RepeatCount & 0xFF));

				return bytes;
			}
		}

		/// <summary>
		/// Same layout as SequenceHeader, with the number of distinct waveforms in bytes 2 and 3.
		/// </summary>
		class WaveformHeader
		{
			public const int ByteLength = 20;

			public ushort Count;
			public WaveformHeader(int count)
			{
				this.Count = (ushort)count;
			}

			public byte[] ToByteArray()
			{
				byte[] bytes = new byte[ByteLength];
				bytes[0] = 0;
				bytes[1] = 0;
				bytes[2] = unchecked((byte)(this.Count >> 8));
				bytes[3] = unchecked((byte)(this.Count & 0xFF));
				for (int i = 4; i < ByteLength; i++)
				{
					bytes[i] = 0;
				}

				return bytes;
			}
		}

		class Waveform
		{
			static readonly double MinVoltage = AlwgTimeAndVoltagePivotTraits.MinVoltage;
			static readonly double MaxVoltage = AlwgTimeAndVoltagePivotTraits.MaxVoltage;
			static readonly double MinInterval = AlwgTimeAndVoltagePivotTraits.MinDeltaTime;
			static readonly double MaxInterval = AlwgTimeAndVoltagePivotTraits.MaxDeltaTime;

			/// <summary>
			/// The limits are turned into integer bins once, in the same units the encoder uses:
			/// microvolts for voltage and nanoseconds for time.
			/// </summary>
			static readonly int MinVoltageBin = (int)Math.Round(MinVoltage * 1e6);
			static readonly int MaxVoltageBin = (int)Math.Round(MaxVoltage * 1e6);
			static readonly uint MinIntervalBin = (uint)Math.Round(MinInterval * 1e9);
			static readonly uint MaxIntervalBin = (uint)Math.Round(MaxInterval * 1e9);

			IAlwgTimeAndVoltagePivotList pivotList;
			string patternName;

			/// <summary>
			/// Only shapes that are time-and-voltage pivot lists can be encoded; any other shape
			/// throws NotSupportedException.
			/// </summary>
			public Waveform(IAlwgPattern pattern)
			{
				IAlwgPatternShape shape = pattern.Shape;
				if (shape is IAlwgTimeAndVoltagePivotList)
				{
					this.patternName = pattern.Name;
					this.pivotList = shape as IAlwgTimeAndVoltagePivotList;
				}
				else
				{
					throw new NotSupportedException();
				}
			}

			public int ByteLength
			{
				get
				{
					// The size is 2 bytes of segment count, 4 bytes of start voltage, and 8 bytes
					// for each later pivot (voltage plus delta time). For example, 3 pivots give 2
					// + 4 + 16 = 22 bytes.
					return 2 + 4 + ((this.pivotList.Count - 1) * 8);
				}
			}

			public int VectorCount
			{
				get
				{
					return this.pivotList.Count;
				}
			}

			public bool IsEmpty()
			{
				return this.pivotList.Count == 0;
			}

			public byte[] ToByteArray()
			{
				byte[] bytes = new byte[this.ByteLength];

				int index = 0;
				double previousTime = 0;

				// The stored count is pivots minus one, which is the number of segments after the
				// start point.
				int pivotListLength = (this.pivotList.Count > 0) ? this.pivotList.Count - 1 : 0;
				bytes[index++] = unchecked((byte)(pivotListLength >> 8));
				bytes[index++] = unchecked((byte)(pivotListLength));

				if (this.pivotList.Count == 0)
				{
					VoltageToBytes(0, bytes, ref index);
				}
				else
				{
					VoltageToBytes(this.pivotList[0].Voltage, bytes, ref index);
					previousTime = this.pivotList[0].Time;
				}

				for (int i = 1; i < this.pivotList.Count; i++)
				{
					IAlwgTimeAndVoltagePivot pivot = this.pivotList[i];

					VoltageToBytes(pivot.Voltage, bytes, ref index);

					// Times are written as the gap from the previous pivot, not as absolute times.
					// The pulse-switch flag comes from the pivot that starts the segment, i - 1.
					double time = pivot.Time - previousTime;
					bool pulseSwitch = this.pivotList[i - 1].PulseSwitch;

					DeltaTimeToBytes(time, pulseSwitch, bytes, ref index);

					previousTime = pivot.Time;
				}

				return bytes;
			}

			private void VoltageToBytes(double voltage, byte[] bytes, ref int index)
			{
				// Rounds to microvolts: 1.5 V becomes 1500000, written as 00 16 E3 60. Negative
				// voltages come out in two's complement through the shifts.
				int voltageBin = (int)Math.Round(voltage * 1e6);
				if ((voltageBin < MinVoltageBin) || (MaxVoltageBin < voltageBin))
				{
					throw new AlwgInvalidPatternException(this.patternName);
				}

				bytes[index++] = unchecked((byte)(voltageBin >> 24));
				bytes[index++] = unchecked((byte)((voltageBin >> 16) & 0xFF));
				bytes[index++] = unchecked((byte)((voltageBin >> 8) & 0xFF));
				bytes[index++] = unchecked((byte)((voltageBin) & 0xFF));
			}

			private void DeltaTimeToBytes(double time, bool pulseSwitch, byte[] bytes, ref int index)
			{
				// Rounds to nanoseconds, so 10 µs becomes 10000. The range check runs before the
				// top bit is set for the pulse switch.
				uint timeBin = (uint)Math.Round(time * 1e9);
				if ((timeBin < MinIntervalBin) || (MaxIntervalBin < timeBin))
				{
					throw new AlwgInvalidPatternException(this.patternName);
				}

				if (pulseSwitch == true)
				{
					timeBin |= 0x80000000;
				}

				bytes[index++] = unchecked((byte)(timeBin >> 24));
				bytes[index++] = unchecked((byte)((timeBin >> 16) & 0xFF));
				bytes[index++] = unchecked((byte)((timeBin >> 8) & 0xFF));
				bytes[index++] = unchecked((byte)(timeBin & 0xFF));
			}
		}

		/// <summary>
		/// Treats two patterns as equal when their names match exactly, and otherwise compares
		/// their shapes. Each shape result is cached under the name pair in sorted order, so (A, B)
		/// and (B, A) share one entry. A new comparator is made for each BuildSequences call, so
		/// the cache lasts one build only.
		/// </summary>
		class PatternComparator
		{
			Hashtable cache;

			public PatternComparator()
			{
				this.cache = new Hashtable();
			}

			public bool Compare(IAlwgPattern pattern1, IAlwgPattern pattern2)
			{
				string name1 = pattern1.Name;
				string name2 = pattern2.Name;

				if (pattern1.Name == pattern2.Name)
				{
					return true;
				}
				if (pattern1.Name.CompareTo(pattern2.Name) > 0)
				{
					name1 = pattern2.Name;
					name2 = pattern1.Name;
				}

				DictionaryEntry key = new DictionaryEntry(name1, name2);
				if (this.cache.Contains(key))
				{
					return (bool)this.cache[key];
				}
				else
				{
					bool value = pattern1.Shape.Equals(pattern2.Shape);
					this.cache[key] = value;

					return value;
				}
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// The output is the header plus 6 bytes per sequence column; 3 columns give 20 + 18 = 38
		/// bytes.
		/// </summary>
		public byte[] SequenceToByteArray()
		{
			int length = SequenceHeader.ByteLength + (this.Sequences.Count * Sequence.ByteLength);
			byte[] bytes = new byte[length];

			long index = 0;

			SequenceHeader header = new SequenceHeader(this.Sequences.Count);
			header.ToByteArray().CopyTo(bytes, index);
			index += SequenceHeader.ByteLength;

			foreach (Sequence sequence in this.Sequences)
			{
				sequence.ToByteArray().CopyTo(bytes, index);
				index += Sequence.ByteLength;
			}

			return bytes;
		}

		/// <summary>
		/// Walks the cached sequences in column order next to this channel's patterns. A waveform
		/// index not yet in wfmList marks a new waveform, and that column's pattern is encoded.
		/// Columns that reuse an index are skipped. This relies on BuildSequences numbering new
		/// indices 0, 1, 2 in column order, so a new index equals wfmList.Count. Example: indices
		/// 0, 1, 0, 2 encode the patterns of columns 0, 1 and 3.
		/// </summary>
		public byte[] WaveformToByteArray(IResourceDescriptor channel)
		{
			Throw.ForNull(channel);

			IAlwgPatternSequence patternSequence = this.source.PatternSequenceList[channel];
			ArrayList wfmList = new ArrayList();
			int patternListIndex = 0;
			foreach (Sequence sequenceItem in this.Sequences)
			{
				if (sequenceItem.WaveformIndex >= wfmList.Count)
				{
					IAlwgPattern pattern = patternSequence[patternListIndex];
					// A used column that holds the default pattern, or a pivot list with no
					// pivots, throws with the channel's name.
					if (pattern is AlwgDefaultPattern)
					{
						throw new AlwgEmptyPatternException(((IDescriptor)patternSequence.Channel).Name);
					}

					Waveform waveform = new Waveform(pattern);
					if (waveform.IsEmpty())
					{
						throw new AlwgEmptyPatternException(((IDescriptor)patternSequence.Channel).Name);
					}
					wfmList.Add(waveform);
				}

				patternListIndex++;
			}

			int length = WaveformHeader.ByteLength;
			int vectorCount = 0;
			foreach (Waveform waveform in wfmList)
			{
				length += waveform.ByteLength;
				vectorCount += waveform.VectorCount;
			}
			// Only distinct waveforms are counted. Three waveforms of 400 pivots give 1200, which
			// is over 1024 and throws.
			if (vectorCount > MaxVectorCount)
			{
				throw new AlwgWaveformMemoryOutOfRangeException(((IDescriptor)channel).Name, vectorCount, MaxVectorCount);
			}

			byte[] bytes = new byte[length];

			long index = 0;

			WaveformHeader header = new WaveformHeader(wfmList.Count);
			header.ToByteArray().CopyTo(bytes, index);
			index += WaveformHeader.ByteLength;

			foreach (Waveform waveform in wfmList)
			{
				waveform.ToByteArray().CopyTo(bytes, index);
				index += waveform.ByteLength;
			}

			return bytes;
		}
		#endregion

		#region Private Methods
		ArrayList Sequences
		{
			get
			{
				if (this.sequences == null)
				{
					this.BuildSequences();
				}

				return this.sequences;
			}
		}

		/// <summary>
		/// For each column, looks back from the nearest earlier column. The column repeats one when
		/// every channel's pattern in both columns compares equal, and then it takes that column's
		/// waveform index. Otherwise it gets the next new index. With one channel holding A, B, A,
		/// the indices are 0, 1, 0. With two channels, column 2 matches column 0 only if both
		/// channels match there.
		/// </summary>
		void BuildSequences()
		{
			AssertSequenceValidity();

			this.sequences = new ArrayList();

			IAlwgPatternSequenceList patternSequenceList = this.source.PatternSequenceList;
			PatternComparator comparator = new PatternComparator();

			int waveformIndex = 0;
			for (int column = 0; column < patternSequenceList.SequenceLength; column++)
			{
				int repeatCount = patternSequenceList.RepetitionList[column];

				int index = waveformIndex;
				bool isRepeated = false;

				// Column 0 skips this loop, so it always gets a new index. With no channels, the
				// inner loop finds nothing unequal, so every later column takes the previous
				// column's index.
				for (int j = column - 1; j >= 0; j--)
				{
					isRepeated = true;
					for (int i = 0; i < patternSequenceList.Count; i++)
					{
						IAlwgPatternSequence patternSequence = patternSequenceList[i];
						if (comparator.Compare(patternSequence[column], patternSequence[j]) == false)
						{
							isRepeated = false;
							break;
						}
					}

					if (isRepeated)
					{
						index = ((Sequence)this.sequences[j]).WaveformIndex;
						break;
					}
				}

				if (isRepeated == false)
				{
					// The index was taken before this increment, so new waveforms are numbered 0,
					// 1, 2 and so on with no gaps.
					waveformIndex++;
				}

				Sequence sequence = new Sequence(index, repeatCount);
				this.sequences.Add(sequence);
			}
		}

		/// <summary>
		/// Throws before any list is assigned, so sequences stays null and the next access tries
		/// the build again.
		/// </summary>
		void AssertSequenceValidity()
		{
			IAlwgPatternSequenceList patternSequenceList = this.source.PatternSequenceList;

			if (patternSequenceList.SequenceLength == 0)
			{
				throw new AlwgEmptySequenceException();
			}
		}
		#endregion
	}
}
