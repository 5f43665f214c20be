// Stand-in for the host application's library: a string script value.
namespace Agilent.B1500.Scripting
{
	/// <summary>
	/// A script value whose Obj is a string.
	/// </summary>
	public sealed class StringType : ScriptDataType
	{
		public StringType(string value) : base(value)
		{
		}
	}
}
