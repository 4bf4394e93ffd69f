using System.Collections.Generic;
using Ownion.Mediator;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.Mediator
{
	[AddComponentMenu("Scripts/Prisaro/Mediator/GUI/DropdownMediator")]
	[RequireComponent(typeof(Dropdown))]
	public class DropdownMediator : AbstractMediator
	{
		private Dropdown _dropdown;

		private void Awake()
		{
			_dropdown = GetComponent<Dropdown>();
		}

		public void Fill(List<string> options, int selectedIndex)
		{
			_dropdown.ClearOptions();
			_dropdown.AddOptions(options);
			_dropdown.value = selectedIndex;
		}
	}
}
