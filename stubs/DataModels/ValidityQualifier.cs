// Stand-in for the host application's library: tells whether a measured value is valid.
namespace Agilent.B1500.DataModels
{
	using System;

	/// <summary>
	/// A validity flag with its description.
	/// </summary>
	[Serializable]
	public class ValidityQualifier : IValidityQualifier
	{
		private readonly bool valid;
		private readonly string description;

		public ValidityQualifier(bool valid, string description)
		{
			this.valid = valid;
			this.description = (description == null) ? string.Empty : description;
		}

		public bool Valid
		{
			get { return valid; }
		}

		public string Description
		{
			get { return description; }
		}
	}
}
