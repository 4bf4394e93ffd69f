using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.View.Layout
{
	public class PaginationBulletLayout : MonoBehaviour
	{
		public GameObject bulletPrefab;
		public Color selectedColor = Color.white;
		public Color unselectedColor = new Color(1f, 1f, 1f, 0.5f);

		private List<Image> _bullets = new List<Image>();
		private int _selectedIndex;

		public void SetNumPages(int numPages)
		{
			while (_bullets.Count < numPages)
			{
				GameObject bullet = Instantiate(bulletPrefab);
				bullet.transform.SetParent(transform, false);
				_bullets.Add(bullet.GetComponent<Image>());
			}
			for (int i = 0; i < _bullets.Count; i++)
			{
				_bullets[i].gameObject.SetActive(i < numPages);
			}
			SetSelectedIndex(_selectedIndex);
		}

		public void SetSelectedIndex(int index)
		{
			_selectedIndex = index;
			for (int i = 0; i < _bullets.Count; i++)
			{
				_bullets[i].color = (i == _selectedIndex) ? selectedColor : unselectedColor;
			}
		}
	}
}
