namespace Library11x11
{
	/// <summary>
	/// Two values held by reference: a list of pairs hands out the stored pair, so changing First
	/// or Second changes the entry in the list.
	/// </summary>
	public class Pair<T1, T2>
	{
		public T1 First { get; set; }
		public T2 Second { get; set; }

		public Pair() { }

		public Pair(T1 first, T2 second)
		{
			First = first;
			Second = second;
		}
	}
}
