namespace Prisaro.Type
{
	public class Trainer
	{
		private uint _id;
		private int _index;
		private uint _trainingId;

		public Trainer(uint id, int index)
		{
			_id = id;
			_index = index;
		}

		public uint id
		{
			get { return _id; }
		}

		public int index
		{
			get { return _index; }
			set { _index = value; }
		}

		public uint trainingId
		{
			get { return _trainingId; }
			set { _trainingId = value; }
		}
	}
}
