namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Datum assignments, made in order.
	/// </summary>
	public interface IDatumAssignmentSequence
	{
		/// <summary>
		/// Assignment at the given index.
		/// </summary>
		IDatumAssignment this[int index] { get; }

		/// <summary>
		/// Adds an assignment to the first variable.
		/// </summary>
		IDatumAssignment Add();

		int Count { get; }

		int MaxCount { get; }

		int IndexOf(IDatumAssignment item);

		/// <summary>
		/// Moves the item by step places, wrapping around the ends; returns its new index.
		/// </summary>
		int Move(IDatumAssignment item, int step);

		void Remove(IDatumAssignment item);

		void Clear();
	}
}
