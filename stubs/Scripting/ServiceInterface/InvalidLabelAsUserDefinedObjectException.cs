// Stand-in for the host application's library: a label unfit for a user-defined object.
namespace Agilent.B1500.Scripting.ServiceInterface
{
	using System;
	using Agilent.B1500.Nls;

	/// <summary>
	/// Thrown when a label is not a plain identifier.
	/// </summary>
	[Serializable]
	public class InvalidLabelAsUserDefinedObjectException : NlsException
	{
		public InvalidLabelAsUserDefinedObjectException(string label) : base("Invalid label: " + label)
		{
		}
	}
}
