namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// A table of output columns.
	/// </summary>
	public interface ITabularOutputDefinition
	{
		/// <summary>
		/// Column at the given index.
		/// </summary>
		IDatumDefinition this[int index] { get; }

		/// <summary>
		/// Adds a column showing the first datum.
		/// </summary>
		IDatumDefinition Add();

		int Count { get; }

		int MaxCount { get; }

		int IndexOf(IDatumDefinition item);

		/// <summary>
		/// Moves the item by step places, wrapping around the ends; returns its new index.
		/// </summary>
		int Move(IDatumDefinition item, int step);

		void Remove(IDatumDefinition item);
	}
}
