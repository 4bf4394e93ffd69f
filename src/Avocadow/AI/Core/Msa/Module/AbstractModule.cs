namespace Avocadow.AI.Core.Msa.Module
{
	/// <summary>
	/// An ability of an agent, added to it.
	/// </summary>
	public abstract class AbstractModule
	{
		private Agent _owner;

		public Agent Owner
		{
			get { return _owner; }
			set { _owner = value; }
		}
	}
}
