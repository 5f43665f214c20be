// Stand-in for the host application's library: a number or string written in a script.
namespace Agilent.B1500.Scripting
{
	using System;
	using Agilent.B1500.DataModels;

	/// <summary>
	/// A number or string literal; each evaluation gives a new value.
	/// </summary>
	internal sealed class LiteralExpression : Expression
	{
		private readonly object value;

		public LiteralExpression(double value)
		{
			this.value = value;
		}

		public LiteralExpression(string value)
		{
			this.value = value;
		}

		public override ScriptDataType DoTypedEvaluation()
		{
			string text = value as string;
			return (text != null) ? (ScriptDataType)new StringType(text) : new NumericType(new QualifiedDouble((double)value));
		}

		public override Type GetTypedEvaluationType()
		{
			return (value is string) ? typeof(StringType) : typeof(NumericType);
		}

		public override bool Contains(IdentifiableScriptObject obj)
		{
			return false;
		}
	}
}
