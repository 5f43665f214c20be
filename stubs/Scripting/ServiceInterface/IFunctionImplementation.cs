// Stand-in for the host application's library: the code behind a script function.
namespace Agilent.B1500.Scripting.ServiceInterface
{
	using System;

	/// <summary>
	/// Computes a script function from its arguments. Argument types are the
	/// <see cref="ScriptDataType"/> subclasses; a signature the function does not take throws
	/// <see cref="FunctionSignatureMismatchException"/>.
	/// </summary>
	public interface IFunctionImplementation
	{
		void TestEvaluation(Type[] types);

		ScriptDataType DoTypedEvaluation(ScriptDataType[] args);

		Type GetTypedEvaluationType(Type[] types);

		Type[] GetPossibleTypedEvaluationTypes();
	}
}
