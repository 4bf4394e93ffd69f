using Ownion.Mediator;

namespace Prisaro.Type.Customization
{
	public class CustomizationOwner
	{
		private AbstractMediator _source;
		private uint _uniqueId;

		public CustomizationOwner(AbstractMediator source, uint uniqueId)
		{
			_source = source;
			_uniqueId = uniqueId;
		}

		public AbstractMediator source
		{
			get { return _source; }
		}

		public uint uniqueId
		{
			get { return _uniqueId; }
			set { _uniqueId = value; }
		}
	}
}
