// Stand-in for the host application's library: a built-in one-argument math function.
namespace Agilent.B1500.Scripting
{
	using System;
	using Agilent.B1500.Scripting.ServiceInterface;

	/// <summary>
	/// Applies a math function to a number, or to each element of a vector.
	/// </summary>
	internal sealed class MathFunction : IFunctionImplementation
	{
		private readonly Func<double, double> function;

		public MathFunction(Func<double, double> function)
		{
			this.function = function;
		}

		public void TestEvaluation(Type[] types)
		{
			if (types == null || types.Length != 1 || (types[0] != typeof(NumericType) && types[0] != typeof(VectorDataType)))
				throw new FunctionSignatureMismatchException();
		}

		public ScriptDataType DoTypedEvaluation(ScriptDataType[] args)
		{
			TestEvaluation((args == null) ? null : Array.ConvertAll(args, x => x.GetType()));
			return Arithmetic.Map(args[0], function);
		}

		public Type GetTypedEvaluationType(Type[] types)
		{
			TestEvaluation(types);
			return types[0];
		}

		public Type[] GetPossibleTypedEvaluationTypes()
		{
			return new Type[] { typeof(NumericType), typeof(VectorDataType) };
		}
	}
}
