/*
 * Tests ScriptContext: inner scopes that see outer symbols, function macros, the typed evaluation
 * calls and the exception each raises for a result of another kind, look-ups split by variable or
 * constant and by scalar or vector, the Collect calls that walk outward through scopes, and
 * AnalyzeReference. Num, Vec, Set and Names are internal static so other test classes share them.
 */
namespace Agilent.B1500.Test.Methods.Tests
{
	using System;
	using Agilent.B1500.DataModels;
	using Agilent.B1500.Scripting;
	using Agilent.B1500.Scripting.ServiceInterface;
	using Agilent.B1500.Test.Methods.ServiceInterface;
	using Xunit;

	public class ScriptContextTests
	{
		[Fact]
		public void InnerScopeEvaluatesOverOuterVariablesAndAMacro()
		{
			ScriptContext outer = new ScriptContext();
			outer.Add(new Variable("Vg", Vec(1, 2, 3)));
			outer.Add(new Variable("k", Num(2)));
			IScriptContext inner = outer.CreateInnerScopeContext();
			// The macro gives k * 2 = 4, so "twice + sqrt(1)" is 5 and "Vg * twice - Vg" is 3
			// times Vg, namely 3, 6, 9.
			inner.Add(new FunctionMacro("twice", "k * 2"));
			Assert.Equal(5.0, inner.EvaluateAsNumeric("twice + sqrt(1)").Value);
			Assert.Equal(new[] { 3.0, 6.0, 9.0 }, Array.ConvertAll(inner.EvaluateAsNumericVector("Vg * twice - Vg")[0], x => x.Value));
		}

		[Fact]
		public void ResultOfAnotherKindThrowsTheMatchingException()
		{
			ScriptContext context = new ScriptContext();
			context.Add(new Variable("v", Vec(1)));
			context.Add(new Constant("d", new ObjectType(new DatumDescriptor("Id"))));
			context.Add(new Constant("w", new ObjectType(new AlwgData())));
			// Single and double quotes both make strings, and + joins them.
			Assert.Equal("ab", context.EvaluateAsString("'a' + \"b\""));
			Assert.Equal("Id", context.EvaluateAsDescriptor("d").Name);
			Assert.IsType<AlwgData>(context.EvaluateAsAlwgData("w"));
			Assert.IsType<VectorDataType>(context.EvaluateAsScriptDataType("-v"));
			Assert.Throws<NonNumericScriptException>(() => context.EvaluateAsNumeric("v"));
			Assert.Throws<NonNumericVectorScriptException>(() => context.EvaluateAsNumericVector("1"));
			Assert.Throws<NonStringScriptException>(() => context.EvaluateAsString("d"));
			Assert.Throws<NonDescriptorScriptException>(() => context.EvaluateAsDescriptor("'Id'"));
			Assert.Throws<NonAlwgDataScriptException>(() => context.EvaluateAsAlwgData("d"));
			Assert.Throws<UndefinedSymbolException>(() => context.Parse("v + q"));
			Assert.Throws<ArgumentNullException>(() => context.EvaluateAsScriptDataType(null));
			Assert.Throws<ArgumentNullException>(() => new ScriptContext(null));
		}

		[Fact]
		public void LookUpsReturnNullForANameOfTheOtherKind()
		{
			ScriptContext context = new ScriptContext();
			context.Add(new Variable("s", Num(1)));
			context.Add(new Variable("v", Vec(1)));
			context.Add(new Constant("cs", Num(1)));
			context.Add(new Constant("cv", Vec(1)));
			// Builtins such as sqrt are found by LookUp even though none was added.
			Assert.NotNull(context.LookUp("sqrt"));
			Assert.Null(new ScriptContext().LookUp("s"));
			// Variable and constant look-ups skip each other's names, and the scalar and vector
			// variants return null for the other shape.
			Assert.Same(context.LookUpVariable("s"), context.LookUpScalarVariable("s"));
			Assert.Null(context.LookUpVectorVariable("s"));
			Assert.Same(context.LookUpVariable("v"), context.LookUpVectorVariable("v"));
			Assert.Null(context.LookUpScalarVariable("v"));
			Assert.Null(context.LookUpVariable("cs"));
			Assert.Null(context.LookUpConstant("s"));
			Assert.Same(context.LookUpConstant("cs"), context.LookUpScalarConstant("cs"));
			Assert.Null(context.LookUpVectorConstant("cs"));
			Assert.Same(context.LookUpConstant("cv"), context.LookUpVectorConstant("cv"));
			Assert.Null(context.LookUpScalarConstant("cv"));
		}

		[Fact]
		public void CollectWalksOutwardsOnceAndAnalyzeAddsUsedTargetsOnce()
		{
			ScriptContext outer = new ScriptContext();
			outer.Add(new Variable("a", Num(1)));
			outer.Add(new Variable("b", Num(1)));
			outer.Add(new Variable("v", Vec(1)));
			outer.Add(new Constant("c", Num(1)));
			IScriptContext inner = outer.CreateInnerScopeContext();
			inner.Add(new Variable("b", Num(2)));
			inner.Add(new Variable("i", Num(3)));
			inner.Add(new FunctionMacro("m", "b"));
			Assert.Null(outer.LookUp("i"));
			Assert.Equal(2.0, inner.EvaluateAsNumeric("m").Value);
			// The inner b hides the outer b, so b is listed once with inner names first; the
			// constant c shows only under CollectConstants, and the macro comes before the
			// builtins.
			Assert.Equal(new[] { "b", "i", "a" }, Collect(inner.CollectScalars));
			Assert.Equal(new[] { "v" }, Collect(inner.CollectVectors));
			Assert.Equal(new[] { "b", "i", "a", "v" }, Collect(inner.CollectVariables));
			Assert.Equal(new[] { "c" }, Collect(inner.CollectConstants));
			Assert.Equal(new[] { "m", "abs", "sqrt", "exp", "log", "log10" }, Collect(inner.CollectFunctions));

			DatumDescriptorSet results = Set("m");
			// Only candidates the expression uses are added, each once: a is used twice, m is
			// already present, and b is not added even though m refers to it.
			inner.AnalyzeReference("a * abs(a) + m", Set("a", "b", "m", "z"), results);
			Assert.Equal(new[] { "m", "a" }, Names(results));
		}

		internal static NumericType Num(double x)
		{
			return new NumericType(new QualifiedDouble(x));
		}

		/// <summary>
		/// Wraps the values as a single partition.
		/// </summary>
		internal static VectorDataType Vec(params double[] x)
		{
			return new VectorDataType(new QualifiedDoubleVectorCollection(new[] { Array.ConvertAll(x, v => (IQualifiedDouble)new QualifiedDouble(v)) }));
		}

		internal static DatumDescriptorSet Set(params string[] names)
		{
			return new DatumDescriptorSet(Array.ConvertAll(names, n => new DatumDescriptor(n)));
		}

		internal static string[] Names(DatumDescriptorSet set)
		{
			return Array.ConvertAll(set.ToArray(), d => d.Name);
		}

		static string[] Collect(Action<DatumDescriptorSet> collect)
		{
			DatumDescriptorSet set = new DatumDescriptorSet();
			collect(set);
			return Names(set);
		}
	}
}
