/*
 * Provides a base for test profiles that exposes name, description and icon through protected
 * abstract hooks. The icon is wrapped in a new RasterImageBearer on each read. NullTestProfile
 * fills the hooks with empty strings and a transparent 1x1 bitmap.
 */
namespace Agilent.B1500.Test.Methods
{
	using System;
	using System.Drawing;
	using System.Xml.Serialization;
	using System.Runtime.InteropServices;
	using Agilent.B1500.InterOpModels;
	using Agilent.B1500.Library;
	using Agilent.B1500.Library.ServiceInterface;
	using Agilent.B1500.Test.Methods.ServiceInterface;

	[ Guid( "B03B9E54-D53F-490d-98C7-B6477F5ECFD5" ), XmlRoot( "TestProfile", Namespace="Agilent.B1500.Test.Methods" ) ]
	[ FunctionModule( typeof(CodeModule), typeof(DataModule), typeof(PrivateProfile), ModificationControl=false ) ]
	public abstract class TestProfile : FunctionModule, ITestProfile
	{
		protected TestProfile( ) : base()
		{
		}

		public string Name
		{
			get
			{
				return GetName();
			}
		}

		public string Description
		{
			get
			{
				return GetDescription();
			}
		}

		/// <summary>
		/// A new bearer is built and GetIcon is called on every read; XmlIgnore keeps the image out
		/// of XML serialization.
		/// </summary>
		[ XmlIgnore ]
		public RasterImageBearer IconBearer
		{
			get
			{
				return new RasterImageBearer( GetIcon() );
			}
		}

		protected abstract string GetName();
		protected abstract string GetDescription();
		protected abstract System.Drawing.Image GetIcon();

		protected static System.Drawing.Image GetNullIcon()
		{
			return CreateNullIcon();
		}

		/// <summary>
		/// Each call creates a new 1x1 bitmap and makes it transparent, giving a blank image where
		/// no icon exists.
		/// </summary>
		private static System.Drawing.Image CreateNullIcon()
		{
			Bitmap icon = new Bitmap( 1, 1 );
			icon.MakeTransparent();
			return icon;
		}
	}

	/// <summary>
	/// Implements a profile with empty name and description and the blank icon from GetNullIcon.
	/// </summary>
	[ Guid( "1DCF9764-7685-49f9-8F6E-ED53460ED7D9" ), XmlRoot( "TestProfile", Namespace="Agilent.B1500.Test.Methods" ) ]
	[ FunctionModule( typeof(CodeModule), typeof(DataModule), typeof(PrivateProfile) ) ]
	public class NullTestProfile : TestProfile
	{
		public NullTestProfile()
		{
		}

		#region Public Methods
		protected override string GetName()
		{
			return string.Empty;
		}

		protected override string GetDescription()
		{
			return string.Empty;
		}

		protected override System.Drawing.Image GetIcon()
		{
			return TestProfile.GetNullIcon();
		}
		#endregion
	}
}
