namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// The Y axes of a graph.
	/// </summary>
	public interface IAxisDatumDefinitionSequence
	{
		/// <summary>
		/// Axis at the given index.
		/// </summary>
		IAxisDatumDefinition this[int index] { get; }

		/// <summary>
		/// Adds an axis showing the first datum.
		/// </summary>
		IAxisDatumDefinition Add();

		int Count { get; }

		int MaxCount { get; }

		int IndexOf(IAxisDatumDefinition item);

		/// <summary>
		/// Moves the item by step places, wrapping around the ends; returns its new index.
		/// </summary>
		int Move(IAxisDatumDefinition item, int step);

		void Remove(IAxisDatumDefinition item);

		void Clear();
	}
}
