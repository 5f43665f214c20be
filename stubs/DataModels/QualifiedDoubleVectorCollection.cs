// Stand-in for the host application's library: vectors of qualified numbers.
namespace Agilent.B1500.DataModels
{
	using System;

	/// <summary>
	/// A collection of vectors; Count is the number of vectors and Dimension the length of the
	/// longest.
	/// </summary>
	[Serializable]
	public class QualifiedDoubleVectorCollection : IQualifiedDoubleVectorCollection
	{
		private readonly IQualifiedDouble[][] vectors;

		public QualifiedDoubleVectorCollection(IQualifiedDouble[][] vectors)
		{
			if (vectors == null)
				throw new ArgumentNullException();
			this.vectors = vectors;
		}

		public int Count
		{
			get { return vectors.Length; }
		}

		public int Dimension
		{
			get
			{
				int dimension = 0;
				foreach (IQualifiedDouble[] vector in vectors)
					dimension = Math.Max(dimension, vector.Length);
				return dimension;
			}
		}

		public IQualifiedDouble[] this[int index]
		{
			get { return vectors[index]; }
		}
	}
}
