using UnityEngine;

namespace Prisaro.Type
{
	public class ColorVariant
	{
		private uint _itemId;
		private Color _color;
		private Color _pickerColor;

		public ColorVariant(uint itemId, Color color, Color pickerColor)
		{
			_itemId = itemId;
			_color = color;
			_pickerColor = pickerColor;
		}

		public uint itemId
		{
			get { return _itemId; }
		}

		public Color color
		{
			get { return _color; }
		}

		public Color pickerColor
		{
			get { return _pickerColor; }
		}
	}
}
