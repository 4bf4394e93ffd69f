using System.Collections.Generic;

namespace Prisaro.Parser
{
	/// <summary>
	/// Reads a list of game data of type T from its serialized (JSON) text.
	/// </summary>
	public abstract class AbstractParser<T>
	{
		public abstract List<T> Parse(string serialized);
	}
}
