namespace Avocadow.Type
{
	public class Tuple<T0, T1>
	{
		public T0 v0;
		public T1 v1;

		public Tuple(T0 v0, T1 v1)
		{
			this.v0 = v0;
			this.v1 = v1;
		}
	}
}
