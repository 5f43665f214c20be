// Stand-in for the host application's library: a reference to a script variable or constant.
namespace Agilent.B1500.Scripting
{
	using System;

	/// <summary>
	/// Refers to a variable or constant; evaluation gives its value as it is at that time.
	/// </summary>
	internal sealed class ValueExpression : Expression
	{
		private readonly IdentifiableScriptObject obj;
		private readonly ScriptDataType value;

		public ValueExpression(IdentifiableScriptObject obj, ScriptDataType value)
		{
			this.obj = obj;
			this.value = value;
		}

		public override ScriptDataType DoTypedEvaluation()
		{
			return value;
		}

		public override Type GetTypedEvaluationType()
		{
			return value.GetType();
		}

		public override bool Contains(IdentifiableScriptObject obj)
		{
			return this.obj == obj;
		}
	}
}
