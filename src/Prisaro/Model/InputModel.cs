using System.Collections.Generic;
using Avocadow.Type;
using Ownion.Model;
using Prisaro.Type;
using Signal;

namespace Prisaro.Model
{
	public class InputModel : IModel
	{
		private Dictionary<int, int> _inputZoneIds = new Dictionary<int, int>();
		private List<int> _itemPanelActiveZoneIds = new List<int>();
		private Stick _stick = new Stick();

		private Signal<Tuple<int, int>> _inputZoneIdAdded = new Signal<Tuple<int, int>>();
		private Signal<int> _itemPanelZoneAdded = new Signal<int>();

		public Dictionary<int, int> inputZoneIds
		{
			get { return _inputZoneIds; }
		}

		public List<int> itemPanelActiveZoneIds
		{
			get { return _itemPanelActiveZoneIds; }
		}

		public Stick stick
		{
			get { return _stick; }
		}

		#region Signals
		public Signal<Tuple<int, int>> inputZoneIdAdded
		{
			get { return _inputZoneIdAdded; }
		}

		public Signal<int> itemPanelZoneAdded
		{
			get { return _itemPanelZoneAdded; }
		}
		#endregion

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
