using System.Collections.Generic;
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module.Reactive;
using Avocadow.Type;
using QuestTool.Type;
using Signal;
using UnityEngine;

namespace Assets.Source.AiScript
{
	public class CollectItemsOnGridBehaviour : AbstractReactiveBehaviour
	{
		private CollectZone _zone;
		private Agent _collecter;
		private Transform _root;
		private Terrain _terrain;
		private Signal<int> _itemCollected;
		private GameObject _feedback;
		private string _coin;
		private List<GameObject> _items;
		private int _numCollected;

		public CollectItemsOnGridBehaviour(CollectZone zone, Agent collecter, Transform root, Terrain terrain, Signal<int> itemCollected, GameObject feedback, string coin)
		{
			_zone = zone;
			_collecter = collecter;
			_root = root;
			_terrain = terrain;
			_itemCollected = itemCollected;
			_feedback = feedback;
			_coin = coin;
		}

		public override void Update(Agent owner, Environment environment, float deltaTime)
		{
			if (_items == null)
			{
				SpawnItems();
			}
			foreach (GameObject item in _items.ToArray())
			{
				Vector3 offset = item.transform.position - _collecter.position;
				float distance = _zone.manhattan ? Mathf.Abs(offset.x) + Mathf.Abs(offset.z) : new Vector3(offset.x, 0f, offset.z).magnitude;
				if (distance <= _zone.catchRadius)
				{
					_items.Remove(item);
					_feedback.transform.position = item.transform.position;
					Object.Destroy(item);
					_itemCollected.Execute(++_numCollected);
				}
			}
		}

		private void SpawnItems()
		{
			_items = new List<GameObject>();
			GameObject coin = Resources.Load<GameObject>(_coin);
			for (int z = 0; z < _zone.height; z++)
			{
				for (int x = 0; x < _zone.width && _items.Count < _zone.numItems; x++)
				{
					if (IsLeftOut(x, z))
					{
						continue;
					}
					GameObject item = Object.Instantiate(coin);
					float itemX = _zone.position.x + x * _zone.cellSize;
					float itemZ = _zone.position.z + z * _zone.cellSize;
					item.transform.SetParent(_root);
					item.transform.position = new Vector3(itemX, TerrainUtils.GetHeight(_terrain, itemX, itemZ), itemZ);
					_items.Add(item);
				}
			}
		}

		private bool IsLeftOut(int x, int z)
		{
			bool left = x == 0;
			bool right = x == _zone.width - 1;
			bool bottom = z == 0;
			bool top = z == _zone.height - 1;
			return (_zone.topLeft && top && left) || (_zone.topRight && top && right) || (_zone.bottomLeft && bottom && left) || (_zone.bottomRight && bottom && right);
		}
	}
}
