using System.Collections.Generic;
using Ownion.Mediator;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.Mediator
{
	/// <summary>
	/// The drop-down list of its game object: Fill gives it its options and the one chosen.
	/// </summary>
	[AddComponentMenu("Scripts/Prisaro/Mediator/GUI/DropdownMediator")]
	[RequireComponent(typeof(Dropdown))]
	public class DropdownMediator : AbstractMediator
	{
		private Dropdown _dropdown;

		private void Awake()
		{
			_dropdown = GetComponent<Dropdown>();
		}

		/// <summary>Shows the options, the one at selectedIndex chosen.</summary>
		public void Fill(List<string> options, int selectedIndex)
		{
			_dropdown.ClearOptions();
			_dropdown.AddOptions(options);
			_dropdown.value = selectedIndex;
		}
	}
}
