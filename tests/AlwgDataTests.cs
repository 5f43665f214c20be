/*
 * Exercises the pattern editing model: its checks, its packing and copying, and its conversion to
 * sequence and waveform bytes. Each test builds pivot shapes through Add, registers them as named
 * patterns in an AlwgData and places them in the channel cells of its pattern sequence list. It
 * then reads the result back through Dump, the byte converter or a parameter pack. Channels are
 * always addressed by fresh descriptors from Ch, so the lists find them by name rather than by
 * reference.
 */
namespace Agilent.B1500.Test.Methods.Tests
{
	using System;
	using System.Linq;
	using System.Text;
	using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
	using Agilent.B1500.Test.Methods.ServiceInterface;
	using Agilent.B1500.Transport;
	using Xunit;

	public class AlwgDataTests
	{
		/// <summary>
		/// One cell of the Dump output: pattern A from Sample, its pivots printed as
		/// time/voltage/switch.
		/// </summary>
		const string A = "A 0/1/True 1E-08/-2/False";
		/// <summary>
		/// Sample after unpacking: repetitions 1, 7 and 2, then each channel's three cells, with
		/// the cells that held "Late" and "Slow" fallen back to the default pattern.
		/// </summary>
		const string Unpacked = "1,7,2;CH1|" + A + "|__DEFAULT__|__DEFAULT__;CH2|__DEFAULT__|" + A + "|__DEFAULT__";

		[Fact]
		public void TwoChannelsWithARepeatedColumnGiveSequenceAndWaveformBytes()
		{
			AlwgData data = new AlwgData();
			// Pivots come as time, voltage and switch triples, a nonzero switch meaning true, so A
			// has three pivots and B two.
			AlwgPattern a = Add(data, "A", 0, .5, 1, 100e-9, -1.5, 0, 300e-9, 2, 0);
			AlwgPattern b = Add(data, "B", 0, 1, 0, .67108863, 0, 1);
			AlwgPattern sameShapeAsA = Add(data, "C", 0, .5, 1, 100e-9, -1.5, 0, 300e-9, 2, 0);
			IAlwgPatternSequenceList list = data.PatternSequenceList;
			list.Add(Ch("CH1"));
			list.Add(Ch("CH2"));
			// A fresh list already has one column of one repetition, so the columns repeat 1, 3
			// and 5 times; these counts close the three 6-byte sequence entries checked below.
			list.AddColumn(3);
			list.AddColumn(5);
			IAlwgPattern[] row1 = { a, b, sameShapeAsA };
			for (int i = 0; i < 3; i++)
			{
				list[Ch("CH1")][i] = row1[i];
				list[Ch("CH2")][i] = b;
			}

			AlwgDataByteArray bytes = new AlwgDataByteArray(data);
			// The third column equals the first in every channel, so it reuses waveform 0.
			Assert.Equal(Header(3) + "000000000001" + "000100000003" + "000000000005", Hex(bytes.SequenceToByteArray()));
			// In a waveform image a pattern takes a 2-byte field, then 4 bytes, then 8 bytes per
			// pivot after the first: A with three pivots gives 2 + 4 + 16 = 22 bytes, and B with
			// two gives 14.
			string wa = "0002" + "0007A120" + "FFE91CA0" + "80000064" + "001E8480" + "000000C8";
			string wb = "0001" + "000F4240" + "00000000" + "27FFFFF6";
			// Header(2) counts two waveforms for three columns.
			Assert.Equal(Header(2) + wa + wb, Hex(bytes.WaveformToByteArray(Ch("CH1"))));
			// Waveforms follow the distinct columns across all channels, not one channel's
			// distinct patterns, so CH2 repeats B's bytes twice.
			Assert.Equal(Header(2) + wb + wb, Hex(bytes.WaveformToByteArray(Ch("CH2"))));
		}

		[Fact]
		public void EditingKeepsPivotsInTimeOrderAndColumnsAlignedAcrossChannels()
		{
			IAlwgTimeAndVoltagePivotList s = new AlwgTimeAndVoltagePivotList();
			s.Add(4e-8, -5, true);
			s.Add(0, 3, true);
			s.Add(1e-8, 1, false);
			// Pivots added out of time order come back sorted by time, both through the indexer
			// and through enumeration.
			Assert.Equal(new[] { 0, 1e-8, 4e-8 }, Enumerable.Range(0, 3).Select(i => s[i].Time));
			Assert.Equal(new[] { 0, 1e-8, 4e-8 }, s.Cast<IAlwgTimeAndVoltagePivot>().Select(p => p.Time));
			// A refused time leaves every pivot in place.
			Assert.Throws<ArgumentException>(() => s.Move(0, 1e-8));
			// A negative time is out of range, which is a different exception from a clash.
			Assert.Throws<ArgumentOutOfRangeException>(() => s.Move(0, -1));
			// Replacing a pivot through the indexer is checked for clashing times, the same as
			// Move.
			Assert.Throws<ArgumentException>(() => ((AlwgTimeAndVoltagePivotList)s)[0] = new AlwgTimeAndVoltagePivot(1e-8, 9, true));
			Assert.Equal(new[] { 0, 1e-8, 4e-8 }, Enumerable.Range(0, 3).Select(i => s[i].Time));
			Assert.True(s.PulseSwitchNormalState);
			Assert.True(s.PulseSwitchTransition);
			// Move takes the pivot's current time, not its position; moving 1e-8 to 8e-8 makes
			// that pivot the last, so index 2 now holds voltage 1.
			s.Move(s[1].Time, 8e-8);
			Assert.Equal(1, s[2].Voltage);
			Assert.Equal(8e-8, s.GetMaxTime());
			// GetMaxVoltage goes by magnitude: voltages 3, -5 and 1 give 5.
			Assert.Equal(5, s.GetMaxVoltage());
			// Only the last pivot differs now, and its state reaches past the shape's end.
			Assert.False(s.PulseSwitchTransition);
			// Removing the -5 pivot at 4e-8 leaves 3 and 1, so the maximum drops to 3.
			s.Remove(s[1].Time);
			Assert.Equal(3, s.GetMaxVoltage());

			AlwgData data = new AlwgData();
			IAlwgPatternSequenceList l = data.PatternSequenceList;
			Assert.Equal(1, l.SequenceLength);
			Assert.Equal(0, l.Count);
			AlwgPattern a = Add(data, "A", 0, 1, 1), b = Add(data, "B", 0, 2, 1);
			// Pattern lookup by name ignores case.
			Assert.Same(b, data.PatternList["b"]);
			l.Add(Ch("CH1"));
			l.AddColumn(2);
			l.Add(Ch("CH2"));
			l.AddColumn(3);
			l[0][0] = a;
			l[1][1] = b;
			l[0][2] = b;
			// Traced: the repetitions start as 1,2,3, with CH1 holding A, default, B and CH2
			// holding default, B, default. Moving column 0 to position 2 gives 2,3,1; removing
			// column 1 leaves 2,1; moving channel 1 to the front puts CH2 first.
			l.MoveColumnTo(0, 2);
			l.RemoveColumnAt(1);
			l.MoveTo(1, 0);
			Assert.Equal("2,1;CH2|B 0/2/True|__DEFAULT__;CH1|__DEFAULT__|A 0/1/True", Dump(data));
			l.Rename(Ch("CH1"), Ch("CH3"));
			// RemoveAt goes by position, so this drops CH2, which is now first.
			l.RemoveAt(0);
			Assert.Equal("2,1;CH3|__DEFAULT__|A 0/1/True", Dump(data));
		}

		[Fact]
		public void PackUnpackKeepsOnlyUsedValidPatternsUnderTheIndexedScope()
		{
			AlwgData data = Sample();
			ParameterPack pack = new ParameterPack();
			data.Pack(pack);
			// Only the three patterns placed in cells are packed; "Unused" is left out.
			Assert.Equal(3, pack.Parameters.IndicesOf("Alwg.Pattern.Name").Length);
			AlwgData copy = new AlwgData();
			copy.Unpack(pack);
			// "Late" starts after 0 and "Slow" steps 1 s: both are dropped and their cells fall back.
			Assert.Equal(Unpacked, Dump(copy));
			Assert.Equal(1, copy.PatternList.Count);
			// Unpacked cells share the one unpacked pattern instance.
			Assert.Same(copy.PatternList["a"], copy.PatternSequenceList[1][1]);

			AlwgData other = new AlwgData();
			other.PatternSequenceList.Add(Ch("X"));
			pack = new ParameterPack();
			// Index 2 packs under the "Alwg2." prefix, so two setups can share one pack without
			// mixing, as the two unpacks below show.
			data.Pack(pack, 2);
			other.Pack(pack, 0);
			Assert.NotNull(pack.Parameters["Alwg2.PatternSequence.Channel", 0]);
			copy = new AlwgData();
			copy.Unpack(pack, 2);
			Assert.Equal(Unpacked, Dump(copy));
			copy.Unpack(pack, 0);
			Assert.Equal("1;X|__DEFAULT__", Dump(copy));
		}

		[Fact]
		public void ExportImportAndCloneCarryTheWholeSetup()
		{
			AlwgData data = Sample();
			// A prior indexed pack leaves Export unaffected: the import below still yields the
			// Unpacked layout.
			data.Pack(new ParameterPack(), 4);
			IAlwgData copy = new AlwgData();
			copy.Import(((IAlwgData)data).Export());
			// Import drops invalid patterns the same way Unpack does.
			Assert.Equal(Unpacked, Dump(copy));

			string before = Dump(data);
			IAlwgData clone = (IAlwgData)data.Clone();
			// Clone keeps the invalid "Late" and "Slow" patterns, which the unfiltered dump in
			// before still shows.
			Assert.Equal(before, Dump(clone));
			// Patterns are copied, not shared, and the clone's cells point at the clone's own
			// copy.
			Assert.NotSame(data.PatternList["a"], clone.PatternList["a"]);
			Assert.Same(clone.PatternList["a"], clone.PatternSequenceList[1][1]);
			((AlwgPattern)clone.PatternList["a"]).Name = "A2";
			((IAlwgTimeAndVoltagePivotList)clone.PatternList["A2"].Shape)[0].Voltage = 7;
			// Removing column 0 shifts A2, which sat in CH2's column 1, to column 0.
			clone.PatternSequenceList.RemoveColumnAt(0);
			clone.PatternSequenceList.Rename(Ch("CH2"), Ch("CH9"));
			Assert.Equal("A2", clone.PatternSequenceList[Ch("CH9")][0].Name);
			// None of the clone's edits reach the original.
			Assert.Equal(before, Dump(data));
		}

		[Fact]
		public void InvalidValuesNamesAndWaveformsAreRefused()
		{
			IAlwgTimeAndVoltagePivotList s = new AlwgTimeAndVoltagePivotList();
			// Times run from 0 up to 686.52366849 inclusive and voltages from -40 to 40 inclusive;
			// values just outside either range are refused.
			Assert.Throws<ArgumentOutOfRangeException>(() => s.Add(-1e-8, 0, true));
			Assert.Throws<ArgumentOutOfRangeException>(() => s.Add(686.5236685, 0, true));
			Assert.Throws<ArgumentOutOfRangeException>(() => s.Add(0, 40.000001, true));
			Assert.Throws<ArgumentOutOfRangeException>(() => s.Add(0, -40.000001, true));
			s.Add(686.52366849, -40, true);
			// Two pivots may not share a time.
			Assert.Throws<ArgumentException>(() => s.Add(686.52366849, 40, true));
			// Pattern names must be non-empty and free of '/' and tab characters.
			Assert.Throws<EmptyAlwgPatternNameException>(() => new AlwgPattern("", new AlwgTimeAndVoltagePivotList()));
			Assert.Throws<InvalidAlwgPatternNameException>(() => new AlwgPattern("a/b", new AlwgTimeAndVoltagePivotList()));
			Assert.Throws<InvalidAlwgPatternNameException>(() => new AlwgPattern("a\tb", new AlwgTimeAndVoltagePivotList()));

			AlwgData data = new AlwgData();
			IAlwgPatternSequenceList l = data.PatternSequenceList;
			Add(data, "Empty");
			Add(data, "B");
			// Pattern names clash regardless of case.
			Assert.Throws<DuplicateNameException>(() => Add(data, "empty"));
			Assert.Throws<EmptyAlwgChannelNameException>(() => l.Add(Ch("")));
			// Channel names may not contain spaces.
			Assert.Throws<InvalidAlwgChannelNameException>(() => l.Add(Ch("CH 1")));
			l.Add(Ch("CH1"));
			l.Add(Ch("CH2"));
			Assert.Throws<DuplicateNameException>(() => l.Add(Ch("CH1")));
			Assert.Throws<DuplicateNameException>(() => l.Rename(Ch("CH2"), Ch("CH1")));
			// Column repetitions range from 1 to 1048576.
			Assert.Throws<ArgumentOutOfRangeException>(() => l.AddColumn(0));
			Assert.Throws<ArgumentOutOfRangeException>(() => l.AddColumn(1048577));
			l.AddColumn(1048576);
			// Adding a column extends every channel, CH2 included.
			Assert.Equal(2, l[1].Length);
			l.RemoveAt(1);

			// A default cell counts as an empty pattern, and so does the pivotless "Empty" pattern
			// below.
			Assert.Throws<AlwgEmptyPatternException>(() => Waveform(data));
			l[0][0] = data.PatternList["empty"];
			Assert.Throws<AlwgEmptyPatternException>(() => Waveform(data));
			// Big holds 1023 pivots 1e-8 apart, and the failing Add shows that 1023 is the most a
			// shape can hold.
			AlwgPattern big = Add(data, "Big", Enumerable.Range(0, 1023).SelectMany(i => new[] { i * 1e-8, 1, 1.0 }).ToArray());
			Assert.Throws<ArgumentOutOfRangeException>(() => ((IAlwgTimeAndVoltagePivotList)big.Shape).Add(1, 0, true));
			l[0][0] = big;
			l[0][1] = Add(data, "One", 0, 1, 1);
			// A 20-byte header, Big's 2 + 4 + 1022 * 8 bytes, and 6 bytes for One's single pivot.
			Assert.Equal(20 + 2 + 4 + 1022 * 8 + 6, Waveform(data).Length);
			l[0][1] = Add(data, "Two", 0, 1, 1, 1e-8, 1, 1);
			// Two has one pivot more than One, and that extra pivot pushes the waveforms past the
			// memory limit.
			Assert.Throws<AlwgWaveformMemoryOutOfRangeException>(() => Waveform(data));
			l.RemoveColumnAt(0);
			l[0][0] = Add(data, "Slow", 0, 1, 1, 1, 1, 1);
			// Slow's step is refused only when the bytes are built, not when it is added.
			Assert.Throws<AlwgInvalidPatternException>(() => Waveform(data));
			l.RemoveColumnAt(0);
			// Removing the last column leaves no sequence to convert.
			Assert.Throws<AlwgEmptySequenceException>(() => new AlwgDataByteArray(data).SequenceToByteArray());
		}

		/// <summary>
		/// CH1 holds A, Late and Slow in columns repeated 1, 7 and 2 times; CH2 holds A only in
		/// column 1; Unused is registered but placed nowhere.
		/// </summary>
		static AlwgData Sample()
		{
			AlwgData data = new AlwgData();
			AlwgPattern a = Add(data, "A", 0, 1, 1, 1e-8, -2, 0);
			Add(data, "Unused", 0, 1, 1);
			IAlwgPatternSequenceList l = data.PatternSequenceList;
			l.Add(Ch("CH1"));
			l.Add(Ch("CH2"));
			l.AddColumn(7);
			l.AddColumn(2);
			l[0][0] = a;
			l[0][1] = Add(data, "Late", 1e-8, 1, 1, 2e-8, 0, 1);
			l[0][2] = Add(data, "Slow", 0, 1, 1, 1, 0, 1);
			l[1][1] = a;
			return data;
		}

		/// <summary>
		/// The array length must be a multiple of 3, and the pattern goes straight into the list,
		/// which applies its name rules.
		/// </summary>
		static AlwgPattern Add(AlwgData data, string name, params double[] pivots)
		{
			IAlwgTimeAndVoltagePivotList shape = new AlwgTimeAndVoltagePivotList();
			for (int i = 0; i < pivots.Length; i += 3)
			{
				shape.Add(pivots[i], pivots[i + 1], pivots[i + 2] != 0);
			}
			AlwgPattern pattern = new AlwgPattern(name, (AlwgPatternShapeBase)shape);
			((AlwgPatternList)data.PatternList).Add(pattern);
			return pattern;
		}

		static IResourceDescriptor Ch(string name)
		{
			return new VoidResourceDescriptor(name);
		}

		static byte[] Waveform(AlwgData data)
		{
			return new AlwgDataByteArray(data).WaveformToByteArray(Ch("CH1"));
		}

		/// <summary>
		/// The count as 8 hex digits, then 32 zeros: a 20-byte header.
		/// </summary>
		static string Header(int count)
		{
			return count.ToString("X8") + new string('0', 32);
		}

		/// <summary>
		/// Uppercase hex digits with no separators.
		/// </summary>
		static string Hex(byte[] bytes)
		{
			return BitConverter.ToString(bytes).Replace("-", "");
		}

		/// <summary>
		/// Repetitions, then each channel with its cells' pattern names and pivots.
		/// </summary>
		static string Dump(IAlwgData data)
		{
			IAlwgPatternSequenceList l = data.PatternSequenceList;
			// Each channel adds ";name", and each cell adds "|pattern" plus " time/voltage/switch"
			// per pivot; default cells print "__DEFAULT__" with no pivots.
			StringBuilder text = new StringBuilder(string.Join(",", l.RepetitionList.Cast<int>()));
			for (int i = 0; i < l.Count; i++)
			{
				text.Append(";" + l[i].Channel.Name);
				for (int j = 0; j < l.SequenceLength; j++)
				{
					text.Append("|" + l[i][j].Name);
					IAlwgTimeAndVoltagePivotList pivots = (IAlwgTimeAndVoltagePivotList)l[i][j].Shape;
					for (int k = 0; k < pivots.Count; k++)
					{
						text.AppendFormat(" {0}/{1}/{2}", pivots[k].Time, pivots[k].Voltage, pivots[k].PulseSwitch);
					}
				}
			}
			return text.ToString();
		}
	}
}
