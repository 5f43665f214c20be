// Stand-in for the host application's library: a scratch file that removes itself.
namespace Agilent.B1500.InterOpModels
{
	using System.IO;

	/// <summary>
	/// A file stream whose file is deleted when the stream is closed.
	/// </summary>
	public class AutoFileStream : FileStream
	{
		private readonly string path;

		public AutoFileStream(string path, FileMode mode, FileAccess access)
			: base(path, mode, access)
		{
			this.path = path;
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				base.Dispose(disposing);
			}
			finally
			{
				if (File.Exists(path))
					File.Delete(path);
			}
		}
	}
}
