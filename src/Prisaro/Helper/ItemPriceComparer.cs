using System.Collections.Generic;
using Prisaro.Type;

namespace Prisaro.Helper
{
	public class ItemPriceComparer : IComparer<Item>
	{
		public int Compare(Item a, Item b)
		{
			if (a.price.isRealCurrency || b.price.isRealCurrency)
			{
				return a.price.realCurrency.CompareTo(b.price.realCurrency);
			}
			if (a.price.isHardCurrency != b.price.isHardCurrency)
			{
				return a.price.isHardCurrency ? 1 : -1;
			}
			return a.price.amount.CompareTo(b.price.amount);
		}
	}
}
