namespace AvocadowEditor.Tools.NodeEditor
{
	public class NodeConnection
	{
		private int _output;
		private int _input;

		public NodeConnection(int output, int input)
		{
			_output = output;
			_input = input;
		}

		public int output
		{
			get { return _output; }
		}

		public int input
		{
			get { return _input; }
		}
	}
}
