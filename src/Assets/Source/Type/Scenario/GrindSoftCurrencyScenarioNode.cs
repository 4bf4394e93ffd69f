/*
 * Completes once the player's soft currency reaches amount. Execute binds a change handler and
 * calls it once with the current balance. On success the handler terminates output 0, and Clean
 * then unbinds it and resets the node's fields.
 */
using Avocadow.Context;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Assets.Source.Service;
using Prisaro.Model;
using QuestTool.Scenario;
using QuestTool.Type;

namespace Assets.Source.Type.Scenario
{
	public class GrindSoftCurrencyScenarioNode : ScenarioNode
	{
		private AbstractQuest _quest;
		private CurrencyModel _currencyModel;
		private int _nodeId = -1;
		
		public GrindSoftCurrencyScenarioNode() : base()
		{
		    amount = 0;
			_scenarioType = ScenarioType.FETCH_GRINDSOFT;
		}

		public int amount
		{
			get;
			set;
		}

		public static Nodable Create()
		{
			GrindSoftCurrencyScenarioNode node = new GrindSoftCurrencyScenarioNode();
			Nodable nodable = new Nodable();
			nodable.decorated = node;
			node.type = NodableType.FETCH_GRINDSOFT;
			return nodable;
		}

		public override void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			_currencyModel = service.GetModel<CurrencyModel>();
			_nodeId = nodeId;
			_quest = quest;
			_currencyModel.softCurrencyChanged.Bind(SoftCurrencyChangedHandler);
			// Because of this direct call, a balance that is already high enough completes at
			// once. With the default amount of 0, any non-negative balance does.
			SoftCurrencyChangedHandler(_currencyModel.softCurrency);
		}

		private void SoftCurrencyChangedHandler(int value)
		{
			if (value >= amount)
			{
				actionTerminate.Execute(new Tuple<int, int>(0, _nodeId));
				// Terminate must run before Clean, because Clean resets _nodeId to -1.
				Clean(_quest);
			}
		}

		public override void Clean(AbstractQuest quest)
		{
			if (_currencyModel != null)
			{
				if (_currencyModel.softCurrencyChanged.HasCallback(SoftCurrencyChangedHandler))
				{
					_currencyModel.softCurrencyChanged.Unbind(SoftCurrencyChangedHandler);
				}
				_currencyModel = null;
			}
			_nodeId = -1;
			_quest = null;
		}
	}
}
