// Stand-in for the host application's library: a named object that scripts refer to.
namespace Agilent.B1500.Scripting
{
	using System;
	using System.Text.RegularExpressions;
	using Agilent.B1500.Scripting.ServiceInterface;

	/// <summary>
	/// An object known to scripts by its label.
	/// </summary>
	public abstract class IdentifiableScriptObject
	{
		private static readonly Regex identifier = new Regex(@"^[A-Za-z_][A-Za-z0-9_]*\z");

		private readonly string label;

		protected IdentifiableScriptObject(string label)
		{
			if (label == null)
				throw new ArgumentNullException("label");
			this.label = label;
		}

		public string Label
		{
			get { return label; }
		}

		/// <summary>
		/// Tells whether the object evaluates to a value of the given <see cref="ScriptDataType"/>
		/// subclass.
		/// </summary>
		public abstract bool IsTypedEvaluationType(Type type);

		/// <summary>
		/// Throws <see cref="InvalidLabelAsUserDefinedObjectException"/> unless the label is a plain
		/// identifier: a letter or underscore, then letters, digits or underscores.
		/// </summary>
		public static void AssertLabelAsUserDefinedObject(string label)
		{
			if (label == null || !identifier.IsMatch(label))
				throw new InvalidLabelAsUserDefinedObjectException(label);
		}
	}
}
