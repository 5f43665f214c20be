// Stand-in for the host application's library: a script function backed by code.
namespace Agilent.B1500.Scripting
{
	using System;
	using Agilent.B1500.Scripting.ServiceInterface;

	/// <summary>
	/// A named function whose implementation computes the result from the arguments.
	/// </summary>
	public class Function : IdentifiableScriptObject, IFunction
	{
		private readonly IFunctionImplementation implementation;

		public Function(string label, IFunctionImplementation implementation) : base(label)
		{
			if (implementation == null)
				throw new ArgumentNullException("implementation");
			this.implementation = implementation;
		}

		internal IFunctionImplementation Implementation
		{
			get { return implementation; }
		}

		/// <summary>
		/// Evaluates the function without arguments.
		/// </summary>
		public ScriptDataType DoTypedEvaluation()
		{
			return implementation.DoTypedEvaluation(new ScriptDataType[0]);
		}

		public override bool IsTypedEvaluationType(Type type)
		{
			return Array.IndexOf(implementation.GetPossibleTypedEvaluationTypes(), type) >= 0;
		}
	}
}
