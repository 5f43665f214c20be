// Stand-in for the host application's library: carries an image to the host's user interface.
namespace Agilent.B1500.InterOpModels
{
	using System;
	using System.Drawing;

	/// <summary>
	/// Holds an image for the host's user interface.
	/// </summary>
	public class RasterImageBearer : AutoMarshalByRefObject
	{
		private readonly Image image;

		public RasterImageBearer(Image image)
		{
			this.image = image;
		}

		public Image Image
		{
			get { return image; }
		}
	}
}
