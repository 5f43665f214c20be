using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.Library;
using Agilent.B1500.Library.ServiceInterface;
using Agilent.B1500.Test.Methods.ServiceInterface;

namespace Agilent.B1500.Test.Methods
{
	/// <summary>
	/// Function module for test setup profile. Define a test setup by name and description.
	/// </summary>
	[Guid("46BF4B20-402E-4859-96AF-383C62165810"),
    FunctionModule(typeof(CodeModule), typeof(DataModule), typeof(PrivateProfile), ModificationControl=false),
    XmlRoot("TestSetupProfile", Namespace="Agilent.B1500.Test.Methods")]
	public abstract class TestSetupProfile : FunctionModule, ICloneable, ITestSetupProfile
	{
		#region Interface
		/// <summary>
		/// Test binding for a test setup profile. The reason for this binding is to serialize test setup profile binding within TestSuite object.
		/// </summary>
      [XmlRoot("Binding", Namespace = "Agilent.B1500.Test.Methods.TestSetupProfile")]
		public class Binding : ModuleBinding, ICloneable
		{
			public Binding() { }

			public Binding(TestSetupProfile target)
				: base(target)
			{ }

			protected Binding(Binding x)
				: base(x.ModuleId)
			{ }

			public TestSetupProfile Bound
			{
				get { return (TestSetupProfile)FunctionModule; }
			}

			public virtual Binding Clone()
			{
				return new Binding(this);
			}

			object ICloneable.Clone()
			{
				return Clone();
			}
		}
		#endregion Interface

		#region Construction
		/// <summary>
		/// Default constructor.
		/// </summary>
		protected TestSetupProfile()
		{ }

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="x">Object to copy.</param>
		protected TestSetupProfile(TestSetupProfile x)
		{ }
		#endregion Construction

		#region ICloneable
		public abstract object Clone();
		#endregion ICloneable

		#region ITestSetupProfile
		public string Name
		{
			get { return GetName(); }
		}

		public string Description
		{
			get { return GetDescription(); }
		}

		[XmlIgnore]
		ITestProfile ITestSetupProfile.TestProfile
		{
			get { return GetTestProfile(); }
		}

		public TestProfile TestProfile
		{
			get { return GetTestProfile(); }
		}

		public void Rename(string value)
		{
			// Null is rejected before trimming, since VerifyName would otherwise throw a
			// NullReferenceException.
			Throw.ForNull(value);
			SetName(VerifyName(value));
		}
		#endregion ITestSetupProfile

		#region IFunctionModule & IModule
		/// <summary>
		/// OnSave hook. Prepares the internal state for storage. 
		/// </summary>
		protected override void OnSave()
		{
			SetProperty(ModuleProperties.Edited);
			base.OnSave();
		}
		#endregion IFunctionModule & IModule

		#region Implementation
		/// <summary>
		/// Surrounding whitespace is trimmed, then the name must be 1 to 200 characters long; the
		/// trimmed value is what gets stored. For example, "  IdVg  " is stored as "IdVg", and "
		/// " is rejected as empty.
		/// </summary>
		protected static string VerifyName(string value)
		{
			value = value.Trim();
			if (value.Length == 0)
			{
				throw new InvalidTestSetupNameException();
			}
			else if (value.Length > maxNameLength)
			{
				throw new TooLongTestSetupNameException(maxNameLength);
			}
			return value;
		}
		#endregion Implementation

		#region Data
		/// <summary>
		/// Limit on the trimmed length, not the raw input length.
		/// </summary>
		private const int maxNameLength = 200;
		#endregion Data

		#region Interfaces to be implemented in the subclass
		protected abstract string GetName();
		protected abstract string SetName(string value);
		protected abstract string GetDescription();
		protected abstract TestProfile GetTestProfile();
		#endregion Interfaces to be implemented in the subclass
	}
}
