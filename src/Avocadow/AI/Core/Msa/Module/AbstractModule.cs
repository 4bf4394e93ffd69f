namespace Avocadow.AI.Core.Msa.Module
{
	/// <summary>
	/// A part of an agent (its body, locomotion, animation, senses ...), added to it and found by its type; Owner
	/// is the agent it was added to.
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
