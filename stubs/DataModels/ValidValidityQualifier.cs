// Stand-in for the host application's library: the qualifier of a valid value.
namespace Agilent.B1500.DataModels
{
	using System;

	/// <summary>
	/// Marks a value as valid.
	/// </summary>
	[Serializable]
	public class ValidValidityQualifier : ValidityQualifier
	{
		public ValidValidityQualifier() : base(true, string.Empty)
		{
		}
	}
}
