namespace Avocadow.AI.Core.Msa.Module
{
	/// <summary>
	/// A part of an agent (its body, locomotion, animation, senses ...), added to it and found by its type.
	/// </summary>
	public abstract class AbstractModule
	{
	}
}
