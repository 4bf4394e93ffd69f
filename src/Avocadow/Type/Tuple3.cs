namespace Avocadow.Type
{
	public class Tuple<T0, T1, T2>
	{
		public T0 v0;
		public T1 v1;
		public T2 v2;

		public Tuple(T0 v0, T1 v1, T2 v2)
		{
			Set(v0, v1, v2);
		}

		public void Set(T0 v0, T1 v1, T2 v2)
		{
			this.v0 = v0;
			this.v1 = v1;
			this.v2 = v2;
		}
	}
}
