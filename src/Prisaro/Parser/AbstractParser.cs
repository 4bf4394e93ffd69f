using System.Collections.Generic;

namespace Prisaro.Parser
{
	public abstract class AbstractParser<T>
	{
		public abstract List<T> Parse(string serialized);
	}
}
