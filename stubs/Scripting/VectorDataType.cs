// Stand-in for the host application's library: a vector script value.
namespace Agilent.B1500.Scripting
{
	using Agilent.B1500.DataModels;

	/// <summary>
	/// A script value whose Obj is a <see cref="QualifiedDoubleVectorCollection"/>, one vector per
	/// partition.
	/// </summary>
	public sealed class VectorDataType : ScriptDataType
	{
		public VectorDataType(QualifiedDoubleVectorCollection value) : base(value)
		{
		}
	}
}
