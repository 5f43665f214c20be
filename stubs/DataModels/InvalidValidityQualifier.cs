// Stand-in for the host application's library: the qualifier of an invalid value.
namespace Agilent.B1500.DataModels
{
	using System;

	/// <summary>
	/// Marks a value as invalid.
	/// </summary>
	[Serializable]
	public class InvalidValidityQualifier : ValidityQualifier
	{
		public InvalidValidityQualifier() : base(false, "Invalid")
		{
		}
	}
}
