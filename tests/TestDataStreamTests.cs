/*
 * Tests TestDataStream and TestDataChunk: writing rows until a stop condition holds, sealing
 * through an AnalysisSuite and DataSet, packing into and out of MeasurementData, compressing
 * samples, each stop-condition kind, and DataStreaming, which lays named vectors and scalars out
 * as rows and rewrites columns of a chunk. Row, Column and AssertSample build rows, pull one datum
 * across all rows and compare every qualifier of a sample.
 */
namespace Agilent.B1500.Test.Methods.Tests
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Linq;
	using System.Runtime.Serialization;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Threading.Tasks;
	using Agilent.B1500.Analysis.Methods;
	using Agilent.B1500.Compression.Zip;
	using Agilent.B1500.DataModels;
	using Agilent.B1500.Scripting;
	using Agilent.B1500.Scripting.ServiceInterface;
	using Agilent.B1500.Test.Methods.ServiceInterface;
	using Agilent.B1500.Transport;
	using Xunit;

	public class TestDataStreamTests
	{
		/// <summary>
		/// Both descriptors carry units so unit strings can be checked after a round trip.
		/// </summary>
		static readonly DatumDescriptor v = new DatumDescriptor("V", PhysicalUnit.Parse("V"));
		static readonly DatumDescriptor i = new DatumDescriptor("I", PhysicalUnit.Parse("A"));

		static IQualifiedDouble[] Row(params double[] values)
		{
			return Array.ConvertAll(values, x => (IQualifiedDouble)new QualifiedDouble(x));
		}

		static double[] Column(TestDataChunk chunk, int datum)
		{
			return Array.ConvertAll(chunk.DataSamples, row => row[datum].Value);
		}

		static void AssertSample(IQualifiedDouble expected, IQualifiedDouble actual)
		{
			Assert.Equal(expected.Value, actual.Value);
			Assert.Equal(expected.SignificantDigits, actual.SignificantDigits);
			Assert.Equal(expected.Resolution, actual.Resolution);
			Assert.Equal(expected.Validity.Valid, actual.Validity.Valid);
			Assert.Equal(expected.Validity.Description, actual.Validity.Description);
		}

		[Fact]
		public void StoppedRowsSurviveMeasurementDataThroughDataSet()
		{
			// The clipped sample has its own digits, resolution and invalid validity, all of which
			// must survive packing.
			IQualifiedDouble clipped = new QualifiedDouble(0.75, 3, 0.25, new ValidityQualifier(false, "clip"));
			TestDataStream stream = new TestDataStream(new DatumDescriptorSet(new[] { v, i }), 2, DatumStopCondition.CreateDatumGreaterStopCondition(i, new QualifiedDouble(0.5)));
			Assert.Equal(1, stream.Write(Row(0, 0.1)));
			Assert.Equal(-1, stream.Write(new[] { Row(1, 0.2), new[] { new QualifiedDouble(2), clipped }, Row(3, 0.9) }));
			Assert.Equal(-1, stream.Write(Row(4, 1)));
			// Before sealing each GetChunk returns a new chunk; the stream is sealed once the
			// DataSet exists and from then on returns one instance.
			Assert.NotSame(stream.GetChunk(), stream.GetChunk());
			AnalysisSuite suite = new AnalysisSuite();
			suite.Setup.Title = "IV";
			suite.SetDataStream(stream);
			DataSet set = new DataSet(suite);
			Assert.Same(set, new DataSet.Binding(set).Bound);
			Assert.Same(stream, set.Stream);
			Assert.True(stream.Sealed);
			Assert.Same(stream.GetChunk(), stream.GetChunk());
			Assert.Same(stream, set.PresetAnalysis().Setup.Vector.Stream);
			Assert.True(new DataSet().PresetAnalysis().Setup.Vector.Stream.Sealed);

			MeasurementData package = new MeasurementData();
			// R is added after packing and unpacks as a third datum; its one value fills row 0 and
			// the other rows get invalid NaN.
			set.Pack(package);
			package.AddDataVector("R", 5, 1, "Ohm").AddData(7);
			DataSet copy = new DataSet().Unpack(package);
			Assert.Equal("IV", copy.Analysis.Setup.Title);
			TestDataChunk chunk = copy.Stream.GetChunk();
			Assert.Equal(new[] { "V", "I", "R" }, Array.ConvertAll(chunk.Data.ToArray(), d => d.Name));
			Assert.Equal(new[] { "V", "A", "Ohm" }, Array.ConvertAll(chunk.Data.ToArray(), d => d.UnitString));
			Assert.Equal(2, chunk.PartitionSize);
			Assert.Equal(new[] { 0, 1, 2.0 }, Column(chunk, 0));
			Assert.Equal(new[] { 0.1, 0.2, 0.75 }, Column(chunk, 1));
			AssertSample(clipped, chunk.DataSamples[2][1]);
			Assert.Equal(new[] { 7, double.NaN, double.NaN }, Column(chunk, 2));
			Assert.False(chunk.DataSamples[1][2].Validity.Valid);

			TestDataStream viaChunk = new TestDataStream();
			// Assigning ChunkIO loads a chunk into an empty stream.
			viaChunk.ChunkIO = chunk;
			Assert.Equal(Column(chunk, 1), Column(viaChunk.GetChunk(), 1));
		}

		[Fact]
		public void CompressedSamplesRestoreChunksOfAnyShapeAndRefuseOtherTypes()
		{
			// Shapes cover no rows, 5000 rows, 4097 columns and a row with no columns; even
			// columns hold valid n, odd columns invalid -n with their own digits and resolution.
			foreach (int[] shape in new[] { new[] { 0, 2 }, new[] { 5000, 2 }, new[] { 2, 4097 }, new[] { 1, 0 } })
			{
				int rows = shape[0];
				QualifiedDouble[][] samples = new QualifiedDouble[rows][];
				for (int n = 0; n < rows; n++)
					samples[n] = Enumerable.Range(0, shape[1]).Select(c => c % 2 == 0 ? new QualifiedDouble(n) : new QualifiedDouble(-n, 4, 0.5, new InvalidValidityQualifier())).ToArray();
				TestDataChunk copy = new TestDataChunk();
				// Compressing runs on a worker with a one-minute limit, so a hang fails the test
				// instead of blocking the run.
				Task<byte[]> compressed = Task.Run(() => new TestDataChunk(new DatumDescriptorSet(new[] { v, i }), 10, samples).CompressedBinaryFormattedSamples);
				Assert.True(compressed.Wait(TimeSpan.FromMinutes(1)), "compressing does not end");
				copy.CompressedBinaryFormattedSamples = compressed.Result;
				Assert.Equal(rows, copy.DataSamples.Length);
				for (int n = 0; n < rows; n++)
				{
					Assert.Equal(shape[1], copy.DataSamples[n].Length);
					for (int c = 0; c < shape[1]; c++)
						AssertSample(samples[n][c], copy.DataSamples[n][c]);
				}
			}
			// A zipped payload of another type under the same entry name is refused with
			// SerializationException.
			using (MemoryStream formatted = new MemoryStream(), zipped = new MemoryStream())
			{
				new BinaryFormatter().Serialize(formatted, new ArrayList { 1.0 });
				formatted.Position = 0;
				new ZipCompressor().Compress(formatted, zipped, TestDataChunk.CompressionEntry);
				Assert.Throws<SerializationException>(() => new TestDataChunk().CompressedBinaryFormattedSamples = zipped.ToArray());
			}
		}

		/// <summary>
		/// Writes one row per current with V at 0 and returns how many rows the stream kept.
		/// </summary>
		static int Kept(IStopCondition condition, params double[] currents)
		{
			TestDataStream stream = new TestDataStream(new DatumDescriptorSet(new[] { v, i }), 1, condition);
			foreach (double x in currents)
				stream.Write(Row(0, x));
			return stream.GetChunk().DataSamples.Length;
		}

		[Fact]
		public void StopConditionsKeepTheRowThatMeetsThem()
		{
			QualifiedDouble two = new QualifiedDouble(2);
			// Each condition stops on the third row and keeps it; AbsoluteLess with -2 compares
			// magnitudes, so |-2| < 2 fails and |-1.5| < 2 stops. EventStopCondition(3) stops on
			// the third write, and FalseStopCondition never stops.
			Assert.Equal(3, Kept(DatumStopCondition.CreateDatumLessStopCondition(i, two), 3, 2, 1, 0));
			Assert.Equal(3, Kept(DatumStopCondition.CreateDatumGreaterStopCondition(i, two), 1, 2, 3, 4));
			Assert.Equal(3, Kept(DatumStopCondition.CreateDatumAbsoluteLessStopCondition(i, new QualifiedDouble(-2)), 3, -2, -1.5, 0));
			Assert.Equal(3, Kept(DatumStopCondition.CreateDatumAbsoluteGreaterStopCondition(i, two), -1, -2, -3, 5));
			Assert.Equal(3, Kept(new NanStopCondition(i), 1, 2, double.NaN, 3));
			Assert.Equal(3, Kept(new EventStopCondition(3), 1, 1, 1, 1, 1));
			Assert.Equal(4, Kept(new FalseStopCondition(), 1, 1, 1, 1));
			// OrStopCondition stops when either member holds: 9 > 2, or NaN, on the second row.
			Assert.Equal(2, Kept(new OrStopCondition(new NanStopCondition(i), DatumStopCondition.CreateDatumGreaterStopCondition(i, two)), 1, 9, 1));
			Assert.Equal(2, Kept(new OrStopCondition(new NanStopCondition(i), DatumStopCondition.CreateDatumGreaterStopCondition(i, two)), 1, double.NaN, 1));
			StopConditionGroup group = new StopConditionGroup(DatumStopCondition.CreateDatumGreaterStopCondition(i, new QualifiedDouble(0)));
			group.Add(DatumStopCondition.CreateDatumLessStopCondition(i, new QualifiedDouble(3)));
			group.Add(DatumStopCondition.CreateDatumAbsoluteGreaterStopCondition(i, new QualifiedDouble(1)));
			// The group stops only when all members hold: -1, 5 and 0.5 each fail one test, and 2
			// passes > 0, < 3 and |2| > 1, so four rows are kept.
			Assert.Equal(4, Kept(group, -1, 5, 0.5, 2, 1));
			// A condition on a datum the stream lacks throws.
			Assert.Throws<ArgumentException>(() => Kept(new NanStopCondition(new DatumDescriptor("X")), 1));
		}

		/// <summary>
		/// Yields a string, used as a non-numeric scalar.
		/// </summary>
		class Text : IFunctionImplementation
		{
			public void TestEvaluation(Type[] types) { }
			public ScriptDataType DoTypedEvaluation(ScriptDataType[] args) { return new StringType("x"); }
			public Type GetTypedEvaluationType(Type[] types) { return typeof(StringType); }
			public Type[] GetPossibleTypedEvaluationTypes() { return new[] { typeof(StringType) }; }
		}

		static VectorDataType Vector(params double[][] partitions)
		{
			return new VectorDataType(new QualifiedDoubleVectorCollection(Array.ConvertAll(partitions, Row)));
		}

		static Function Number(string name, double value)
		{
			return new Function(name, new ScalarProxy(new NumericType(new QualifiedDouble(value))));
		}

		[Fact]
		public void DataStreamingLaysOutAndRewritesSamples()
		{
			NamedVectorSet vectors = new NamedVectorSet();
			vectors.Add(v, Vector(new double[] { 1, 2, 3 }, new double[] { 4, 5, 6 }));
			vectors.Add(i, Vector(new double[] { 10, 20 }, new double[] { 40 }));
			NamedScalarSet scalars = new NamedScalarSet();
			scalars.Add(new DatumDescriptor("T"), Number("T", 7));
			scalars.Add(new DatumDescriptor("V"), Number("V", 8));
			TestDataStream stream = DataStreaming.CreateSealedStream(vectors, scalars);
			Assert.True(stream.Sealed);
			TestDataChunk chunk = stream.GetChunk();
			Assert.Equal(new[] { "V", "I", "T" }, Array.ConvertAll(chunk.Data.ToArray(), d => d.Name));
			// The partition size is the longest partition, 3; shorter ones are padded with invalid
			// NaN, and T repeats on all 6 rows of the 2 partitions.
			Assert.Equal(3, chunk.PartitionSize);
			Assert.Equal(new double[] { 1, 2, 3, 4, 5, 6 }, Column(chunk, 0));
			Assert.Equal(new[] { 10, 20, double.NaN, 40, double.NaN, double.NaN }, Column(chunk, 1));
			Assert.False(chunk.DataSamples[2][1].Validity.Valid);
			Assert.Equal(new double[] { 7, 7, 7, 7, 7, 7 }, Column(chunk, 2));
			DatumDescriptorSet data;
			int size, count;
			QualifiedDouble[][] laidOut = DataStreaming.CreateSamples(vectors, scalars, out data, out size, out count);
			Assert.Equal(6, laidOut.Length);
			Assert.Equal(2, count);
			Assert.False(DataStreaming.CreateStream(vectors, scalars).Sealed);

			// A scalar overwrites every row of a datum.
			DataStreaming.OverwriteSamples(chunk, 0, new QualifiedDouble(9));
			Assert.Equal(new double[] { 9, 9, 9, 9, 9, 9 }, Column(chunk, 0));
			// Partitions are written in row order from row 0, ignoring the partition layout: [1,2]
			// and [3] fill rows 0 to 2, and rows 3 to 5 keep 7.
			DataStreaming.OverwriteSamples(chunk, 2, new QualifiedDoubleVectorCollection(new[] { Row(1, 2), Row(3) }));
			Assert.Equal(new double[] { 1, 2, 3, 7, 7, 7 }, Column(chunk, 2));
			TestDataChunk fresh = new TestDataChunk(data, size, laidOut);
			DataStreaming.OverwriteSamples(fresh, 1, new QualifiedDoubleVectorCollection(new[] { Row(1, 2, 3), Row(4) }));
			Assert.Equal(new[] { 1, 2, 3, 4, double.NaN, double.NaN }, Column(fresh, 1));
			// The datum index must lie within the chunk's data, here 0 to 2.
			Assert.Throws<ArgumentOutOfRangeException>(() => DataStreaming.OverwriteSamples(chunk, 3, new QualifiedDouble(9)));
			Assert.Throws<ArgumentOutOfRangeException>(() => DataStreaming.OverwriteSamples(chunk, -1, new QualifiedDoubleVectorCollection(new[] { Row(1) })));

			TestDataStream matched = new TestDataStream(new DatumDescriptorSet(new[] { new DatumDescriptor("T"), new DatumDescriptor("X") }));
			// Only columns with matching names are copied: T gets the rewritten values and X stays
			// NaN.
			DataStreaming.WriteMatchingData(matched, chunk);
			TestDataChunk result = matched.GetChunk();
			Assert.Equal(new double[] { 1, 2, 3, 7, 7, 7 }, Column(result, 0));
			Assert.All(Column(result, 1), x => Assert.True(double.IsNaN(x)));

			scalars.Add(new DatumDescriptor("S"), new Function("S", new Text()));
			// A non-numeric scalar makes CreateStream throw.
			Assert.Throws<NonNumericScriptException>(() => DataStreaming.CreateStream(vectors, scalars));
		}
	}
}
