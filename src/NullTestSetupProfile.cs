/*
 * Supplies a TestSetupProfile with an empty name and description whose test profile is a
 * NullTestProfile; NullTestSetup uses it as its profile.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Agilent.B1500.Library;
using Agilent.B1500.Library.ServiceInterface;

namespace Agilent.B1500.Test.Methods
{
	/// <summary>
	/// Null test setup profile function module.
	/// </summary>
	[Guid("FB94836C-7FE0-479e-BECD-444CA26349C3"),
    FunctionModule(typeof(CodeModule), typeof(DataModule), typeof(PrivateProfile)),
    XmlRoot("NullTestSetupProfile", Namespace="Agilent.B1500.Test.Methods")]
	public class NullTestSetupProfile : TestSetupProfile
	{
		#region Construction
		public NullTestSetupProfile()
		{
			testProfile = new NullTestProfile();
		}

		protected NullTestSetupProfile(NullTestSetupProfile x)
			: base(x)
		{
      // A new NullTestProfile is made instead of copying the source's, so a copy never shares its
      // test profile.
      testProfile = new NullTestProfile();
		}
		#endregion Construction

		#region ICloneable
		public override object Clone()
		{
			return new NullTestSetupProfile(this);
		}
		#endregion ICloneable

		#region Interfaces
		protected override string GetName()
		{
			return string.Empty;
		}

		/// <summary>
		/// The new name is discarded. Rename in the base class still validates it first, so a blank
		/// or over-200-character name throws even here.
		/// </summary>
		protected override string SetName(string value)
		{
			return string.Empty;
		}

		protected override string GetDescription()
		{
			return string.Empty;
		}

		protected override TestProfile GetTestProfile()
		{
			return testProfile;
		}
		#endregion Interfaces

		#region Data
		private TestProfile testProfile;
		#endregion Data
	}
}
