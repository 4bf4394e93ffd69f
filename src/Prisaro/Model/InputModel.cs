using System.Collections.Generic;
using Avocadow.Type;
using Ownion.Model;
using Prisaro.Type;
using Signal;

namespace Prisaro.Model
{
	/// <summary>
	/// The game's input zones: the input engine's zone id of each InputZoneEnum (inputZoneIdAdded tells each one
	/// registered: the InputZoneEnum value and the zone id), the item panels' page-swipe zones that are on now
	/// (itemPanelZoneAdded tells each one turned on), and the touch stick.
	/// </summary>
	public class InputModel : IModel
	{
		private Dictionary<int, int> _inputZoneIds = new Dictionary<int, int>();
		private List<int> _itemPanelActiveZoneIds = new List<int>();
		private Stick _stick = new Stick();

		private Signal<Tuple<int, int>> _inputZoneIdAdded = new Signal<Tuple<int, int>>();
		private Signal<int> _itemPanelZoneAdded = new Signal<int>();

		/// <summary>The zone id of each game zone, keyed by the InputZoneEnum value.</summary>
		public Dictionary<int, int> inputZoneIds
		{
			get { return _inputZoneIds; }
		}

		/// <summary>The zone ids of the item panels whose page swipe is on.</summary>
		public List<int> itemPanelActiveZoneIds
		{
			get { return _itemPanelActiveZoneIds; }
		}

		public Stick stick
		{
			get { return _stick; }
		}

		#region Signals
		/// <summary>A game zone got its zone id: (InputZoneEnum value, zone id).</summary>
		public Signal<Tuple<int, int>> inputZoneIdAdded
		{
			get { return _inputZoneIdAdded; }
		}

		/// <summary>An item panel's page swipe was turned on: its zone id.</summary>
		public Signal<int> itemPanelZoneAdded
		{
			get { return _itemPanelZoneAdded; }
		}
		#endregion

		/// <summary>Keeps the zone id as the game zone's and tells it.</summary>
		public void RegisterInputZone(InputZoneEnum zone, int inputZoneId)
		{
			_inputZoneIds[(int)zone] = inputZoneId;
			_inputZoneIdAdded.Execute(new Tuple<int, int>((int)zone, inputZoneId));
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
			_inputZoneIdAdded.Dispose();
			_itemPanelZoneAdded.Dispose();
		}
	}
}
