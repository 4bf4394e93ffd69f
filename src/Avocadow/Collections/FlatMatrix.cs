namespace Avocadow.Collections
{
	public class FlatMatrix<T>
	{
		private int _width;
		private T[] _values;

		public FlatMatrix(int width, int height)
		{
			_width = width;
			_values = new T[width * height];
		}

		public T this[int x, int y]
		{
			get { return _values[y * _width + x]; }
		}

		public void Set(int x, int y, T value)
		{
			_values[y * _width + x] = value;
		}
	}
}
