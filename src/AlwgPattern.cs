/*
 * A named waveform pattern made of a checked name and a shape, packed under keys from pattern
 * transport traits. Names must not be empty or contain control characters, invalid path
 * characters, volume or directory separators, '?' or '*'. Pack writes the name, then hands the
 * shape its traits and lets it pack itself. Unpack reads the name and the shape type, creates a
 * matching empty shape, and unpacks into it; an argument error while unpacking the shape sets the
 * shape to null. Export and Import wrap Pack and Unpack in a test setup package named
 * "AlwgPattern".
 */
namespace Agilent.B1500.Test.Methods
{
	using System;
	using System.Xml.Serialization;
	using Agilent.B1500.Transport;
	using Agilent.B1500.Transport.ServiceInterface;
	using Agilent.B1500.Test.Methods.ServiceInterface;
	using Agilent.B1500.InterOpModels;

	[Serializable]
	public class AlwgPattern : AutoMarshalByRefObject, IAlwgPattern, ICloneable, IPackable, IPackableItem 
	{
		#region Member Variables
		private string name;
		private AlwgPatternShapeBase shape;
		private AlwgDataTransportTraits.Pattern transportTraits;
		const string PACKAGE_SETUP_NAME = "AlwgPattern";
		#endregion

		#region Constructors and disposer
		public AlwgPattern()
		{
			// Name and shape start null, so IsValid reports false until both are set. Pack needs a
			// shape, because it uses the shape's members.
			this.name = null;
			this.shape = null;
		}

		public AlwgPattern(
			string name,
			AlwgPatternShapeBase  shape
			)
		{
			Throw.ForNullArgs(
				name,
				shape
				);
			AlwgPattern.ValidateName(name);

			this.name = name;
			this.shape = shape;
		}

		AlwgPattern(AlwgPattern pattern)
			: this()
		{
			Throw.ForNull(pattern);

			this.name = pattern.Name;
			// The shape is copied through its own Clone. The traits are not copied, so the clone
			// creates default traits when first needed.
			this.shape = (AlwgPatternShapeBase)pattern.shape.Clone();
		}
		#endregion

		#region Property
		[XmlIgnore()]
		public string Name
		{
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}

				AlwgPattern.ValidateName(value);
				this.name = value;
			}
			get
			{
				return this.name;
			}
		}
		[XmlIgnore()]
		public IAlwgPatternShape Shape
		{
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}

				// A shape that does not derive from AlwgPatternShapeBase fails this cast with
				// InvalidCastException.
				this.shape = (AlwgPatternShapeBase) value;
			}
			get
			{
				return this.shape;
			}
		}
		#endregion

		#region IEquatable Members

		public bool Equals(IAlwgPattern pattern)
		{
			// Names are compared without regard to case through ToLower, and shapes through their
			// own Equals.
			return name.ToLower().Equals(pattern.Name.ToLower()) && shape.Equals(pattern.Shape);
		}
		

		#endregion

		internal void Rename(string newName)
		{
			if (newName == null)
			{
				throw new ArgumentNullException();
			}

			AlwgPattern.ValidateName(newName);
			this.name = newName;
		}


		internal bool IsValid()
		{
			return (this.name != null) && (this.shape != null);
		}
		#region Utility Methods

		static void ValidateName(string name)
		{
			Throw.ForNull(name);

			if (name == string.Empty)
			{
				throw new EmptyAlwgPatternNameException();
			}

			if (!AlwgPattern.AlwgPatternNameTraits.Compliance(name))
			{
				throw new InvalidAlwgPatternNameException(
					name,
					AlwgPattern.AlwgPatternNameTraits.Exceptions
					);
			}
		}
		[XmlIgnore()]
		public AlwgDataTransportTraits.Pattern TransportTraits
		{
			set
			{
				this.transportTraits = value;
			}
			get
			{
				if (this.transportTraits == null)
				{
					// The default traits give the scope "Alwg.Pattern.", so the name key is
					// "Alwg.Pattern.Name".
					this.transportTraits = new AlwgDataTransportTraits().PatternTraits;
				}

				return this.transportTraits;
			}
		}

		class AlwgPatternNameTraits
		{
			public static readonly string Exceptions;
			/// <summary>
			/// The forbidden set is built once. Set skips control characters, because Compliance
			/// rejects those separately, and skips duplicates, so a character that is both a
			/// directory and an alternate separator is stored once.
			/// </summary>
			static AlwgPatternNameTraits()
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();

				foreach (char c in System.IO.Path.GetInvalidPathChars())
				{
					Set(sb, c);
				}

				Set(sb, System.IO.Path.VolumeSeparatorChar);
				Set(sb, System.IO.Path.DirectorySeparatorChar);
				Set(sb, System.IO.Path.AltDirectorySeparatorChar);
				Set(sb, '?');
				Set(sb, '*');

				Exceptions = sb.ToString();
			}

			public static bool Compliance(string value)
			{
				Throw.ForNull(value);

				foreach (char c in value)
				{
					// A name fails on its first forbidden or control character. For example, "a?b"
					// fails on '?'.
					if ((Exceptions.IndexOf(c) >= 0) || (char.IsControl(c)))
					{
						return false;
					}
				}

				return true;
			}

			static void Set(System.Text.StringBuilder exceptions, char c)
			{
				if (!(char.IsControl(c) || (exceptions.ToString().IndexOf(c) >= 0)))
				{
					exceptions.Append(c);
				}
			}
		}
		#endregion

		#region ICloneable Members
		public virtual object Clone()
		{
			return new AlwgPattern(this);
		}
		#endregion

		#region IPackable Members
		public void Pack(IParameterPack package)
		{
			// Packing without an index uses index 0.
			this.Pack(package, 0);
		}
		public void Unpack(IParameterPack package)
		{
			this.Unpack(package, 0);
		}
		#endregion

		#region IPackableItem Members
		public void Pack(IParameterPack package, int index)
		{
			Throw.ForNullArgs(package);

			package.AddParameter(this.TransportTraits.Name, index, this.name);

			// The shape gets this pattern's shape traits first, so its keys nest under
			// "…Pattern.Shape.".
			this.shape.TransportTraits = this.TransportTraits.ShapeTraits;
			this.shape.Pack(package, index);
		}
		public void Unpack(IParameterPack package, int index)
		{
			// AlwgPattern.name
			Parameter parameter = package.Parameters[this.TransportTraits.Name, index];
			// A missing name parameter or a null value keeps the current name. A value that is
			// present goes through the Name setter, so an invalid name throws.
			if (parameter != null)
			{
				string value = null;
				parameter.GetValue(ref value);
				if (value != null)
				{
					this.Name = value;
				}
			}

			// AlwgPattern.shape.type
			parameter = package.Parameters[this.TransportTraits.ShapeTraits.Type, index];
			if (parameter != null)
			{
				string value = null;
				parameter.GetValue(ref value);
				if (value != null)
				{
					// The shape is replaced with a new empty pivot list before unpacking. The type
					// must equal the TimeAndVoltagePivotList.Type constant. Because this call sits
					// outside the try, an unknown type string throws out of Unpack.
					this.SetShapeType(value);

					this.shape.TransportTraits = this.TransportTraits.ShapeTraits;
					try
					{
						this.shape.Unpack(package, index);
					}
					catch (ArgumentOutOfRangeException)
					{
						this.shape = null;
					}
					catch (ArgumentException)
					{
						this.shape = null;
					}
				}
			}
		}
		void SetShapeType(string type)
		{
			if (type == AlwgDataTransportTraits.Pattern.Shape.TimeAndVoltagePivotList.Type)
			{
				this.shape = new AlwgTimeAndVoltagePivotList();
			}
			else
			{
				throw new ArgumentException();
			}
		}
		#endregion

		#region IAlwgPattern Members

		public PackageTransporter Export()
		{
			PrimitiveTestSetup primitiveSetup = new PrimitiveTestSetup(AlwgPattern.PACKAGE_SETUP_NAME);
			Pack(primitiveSetup.CreateTestParameterPack());
			global::Agilent.B1500.Transport.TestSetup testSetup = new global::Agilent.B1500.Transport.TestSetup(AlwgPattern.PACKAGE_SETUP_NAME, primitiveSetup);
			TestSetupPackage testSetupPackage = new TestSetupPackage(testSetup);
			return testSetupPackage.CreateTransporter();
		}

		public void Import(PackageTransporter transporter)
		{
			TestSetupPackage testSetupPackage = new TestSetupPackage(transporter);
			global::Agilent.B1500.Transport.TestSetup testSetup = testSetupPackage.TestSetup;
			PrimitiveTestSetup primitiveSetup = null;
			testSetup.GetSetup(ref primitiveSetup);
			if (primitiveSetup != null)
			{
				Unpack(primitiveSetup.CreateTestParameterPack());
			}
		}

		object IAlwgPattern.Export()
		{
			// Resets the traits so the exported keys always sit under "Alwg.Pattern.", whatever
			// traits were assigned before.
			transportTraits = new AlwgDataTransportTraits().PatternTraits;
			return Export();
		}
		
		#endregion

	}
}
