// Stand-in for the host application's library: a numeric script value.
namespace Agilent.B1500.Scripting
{
	using Agilent.B1500.DataModels;

	/// <summary>
	/// A script value whose Obj is an <see cref="IQualifiedDouble"/>.
	/// </summary>
	public sealed class NumericType : ScriptDataType
	{
		public NumericType(IQualifiedDouble value) : base(value)
		{
		}
	}
}
