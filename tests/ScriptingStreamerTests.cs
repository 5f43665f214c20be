/*
 * Tests streamers that slide samples through a window vector bound to a script variable. Each
 * Shift takes a sample, or none to flush, and returns a delayed output; ImmediateStreamer windows
 * its input, ExpressionStreamer windows the value of a parsed expression over the pool, and
 * ScriptingStreamerSet shifts a row through all its members together.
 */
namespace Agilent.B1500.Test.Methods.Tests
{
	using System;
	using Agilent.B1500.DataModels;
	using Agilent.B1500.Scripting;
	using Agilent.B1500.Test.Methods.ServiceInterface;
	using Xunit;

	public class ScriptingStreamerTests
	{
		const double NaN = double.NaN;

		static IQualifiedDouble[] Q(params double[] values)
		{
			return Array.ConvertAll(values, x => (IQualifiedDouble)new QualifiedDouble(x));
		}

		static double[] Values(IQualifiedDouble[] values)
		{
			return Array.ConvertAll(values, x => x.Value);
		}

		/// <summary>
		/// Registers an empty window vector as a variable so expressions can read it.
		/// </summary>
		static VectorDataType Attach(IdentifiableScriptObjectPool pool, string name)
		{
			VectorDataType value = new VectorDataType(new QualifiedDoubleVectorCollection(new[] { Q() }));
			pool.Add(new Variable(name, value));
			return value;
		}

		static double[] Window(VectorDataType vector)
		{
			return Values(((QualifiedDoubleVectorCollection)vector.Obj)[0]);
		}

		[Fact]
		public void SetFiltersASequenceStepByStep()
		{
			IdentifiableScriptObjectPool pool = ScriptContext.CreatePoolWithBuiltins();
			VectorDataType x = Attach(pool, "x"), y = Attach(pool, "y");
			ScriptingStreamerSet set = new ScriptingStreamerSet(new ScriptingStreamer[] { new ImmediateStreamer(1, x), new ExpressionStreamer(1, y, new ScriptContext(pool).Parse("x * 2")) });
			// x has a window of 3 that the first input fills, so x outputs 1, 1, 1, 2, 3 as
			// [1,1,1] becomes [3,4,5]; y stays NaN until the set is ready after two shifts.
			double[][] expected = { new[] { 1, NaN }, new[] { 1, NaN }, new[] { 1.0, 2 }, new[] { 2.0, 4 }, new[] { 3.0, 6 } };
			for (int n = 0; n < expected.Length; n++)
			{
				Assert.Equal(n >= 2, set.Ready);
				Assert.Equal(expected[n], Values(set.Shift(Q(n + 1, 0))));
			}
			Assert.Equal(new[] { 3.0, 4, 5 }, Window(x));
			Assert.Equal(new[] { 6.0, 8, 10 }, Window(y));
			// A shift without input repeats the last sample, flushing [4,5,5] and then [5,5,5].
			Assert.Equal(new[] { 4.0, 8 }, Values(set.Shift()));
			Assert.Equal(new[] { 5.0, 10 }, Values(set.Shift()));
			set.Reset();
			Assert.False(set.Ready);
			Assert.Equal(new[] { 7, NaN }, Values(set.Shift(Q(7, 0))));
		}

		[Fact]
		public void WindowEdgesAndErrors()
		{
			IdentifiableScriptObjectPool pool = ScriptContext.CreatePoolWithBuiltins();
			VectorDataType x = Attach(pool, "x"), y = Attach(pool, "y"), z = Attach(pool, "z");
			Variable s = new Variable("s", new NumericType(new QualifiedDouble(3)));
			pool.Add(s);
			ScriptContext context = new ScriptContext(pool);

			ImmediateStreamer immediate = new ImmediateStreamer(2, x);
			// Rank 2 gives a window of five, NaN until the first shift.
			Assert.Equal(new[] { NaN, NaN, NaN, NaN, NaN }, Window(x));
			double[] outputs = new double[6];
			for (int n = 0; n < outputs.Length; n++)
				outputs[n] = immediate.Shift(Q(n + 1)[0]).Value;
			// The first input fills the window and each shift outputs its oldest sample, so input
			// 6 leaves [2,3,4,5,6] and outputs 2.
			Assert.Equal(new double[] { 1, 1, 1, 1, 1, 2 }, outputs);
			Assert.Equal(3, immediate.Shift().Value);
			Assert.Equal(new double[] { 3, 4, 5, 6, 6 }, Window(x));
			immediate.Reset();
			Assert.Equal(9, immediate.Shift(Q(9)[0]).Value);

			ExpressionStreamer scalar = new ExpressionStreamer(1, y, context.Parse("s"));
			Assert.True(double.IsNaN(scalar.Shift().Value));
			Assert.True(double.IsNaN(scalar.Shift(Q(0)[0]).Value));
			Assert.True(double.IsNaN(scalar.Shift(Q(0)[0]).Value));
			Assert.Equal(3, scalar.Shift(Q(0)[0]).Value);
			Assert.Equal(new double[] { 3, 3, 3 }, Window(y));
			// The changed s shows in the window before it reaches the output.
			s.Assign(new NumericType(new QualifiedDouble(4)));
			Assert.Equal(3, scalar.Shift(Q(0)[0]).Value);
			Assert.Equal(new double[] { 3, 4, 4 }, Window(y));
			Assert.Equal(4, scalar.Shift().Value);
			scalar.Reset();
			Assert.True(double.IsNaN(scalar.Shift(Q(0)[0]).Value));

			// Rank 0 returns the expression at once, 4 * 2 = 8; the set's Rank is its largest
			// member rank, 2.
			ExpressionStreamer immediateExpression = new ExpressionStreamer(0, z, context.Parse("s * 2"));
			Assert.Equal(8, immediateExpression.Shift(Q(0)[0]).Value);
			Assert.Equal(2, new ScriptingStreamerSet(new ScriptingStreamer[] { immediateExpression, immediate, scalar }).Rank);
			Assert.Throws<NonNumericScriptException>(() => new ExpressionStreamer(0, z, context.Parse("\"a\"")).Shift(Q(0)[0]));
			Assert.Throws<ArgumentException>(() => new ImmediateStreamer(-1, x));
			Assert.Throws<ArgumentException>(() => new ScriptingStreamerSet(new ScriptingStreamer[] { immediate, null }));
			Assert.Throws<ArgumentNullException>(() => new ScriptingStreamerSet(null));
		}
	}
}
