/*
 * Radio-style button group. Setup numbers the elements, wires each click to select that element
 * and preselects the one whose value matches the given default. A click clears every highlight,
 * highlights the clicked element and fires onValueChanged, and SelectedElement returns the current
 * choice.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace LanvaRa.UI
{
	public class UISegmentControl : MonoBehaviour
	{
		[SerializeField]
		private Color _normalColor;
		[SerializeField]
		private Color _selectedColor;
		[SerializeField]
		private List<UISegmentElement> _elements;
		public UnityEvent onValueChanged;
		private int _defaultIndex;
		private int _currentIndex;

		#region Accessors
		public UISegmentElement SelectedElement
		{
			get { return _elements[_currentIndex]; }
		}
		#endregion

		public void Setup(int defaultValue)
		{
			int count = _elements.Count;
			for (int i = 0; i < count; i++)
			{
				UISegmentElement element = _elements[i];
				element.Index = i;
				// The element variable is declared inside the loop, so each delegate captures its
				// own element.
				element.AddClickListener(delegate
					{
						OnSegmentElementClicked(element.Index);
					});
				// If several elements match, the last one wins; if none matches, the default index
				// stays 0.
				if (element.Value == defaultValue)
				{
					_defaultIndex = element.Index;
				}
			}

			UnselectAll();
			SelectedDefault();
		}

		private void OnSegmentElementClicked(int index)
		{
			UnselectAll();
			SelectValue(index);

			// Fires even when the already selected element is clicked again; Setup never fires it.
			onValueChanged.Invoke();
		}

		private void UnselectAll()
		{
			int count = _elements.Count;
			for (int i = 0; i < count; i++)
			{
				_elements[i].Unselect();
			}
		}

		private void SelectValue(int index)
		{
			_elements[index].Select();
			_currentIndex = index;
		}

		private void SelectedDefault()
		{
			_currentIndex = _defaultIndex;
			_elements[_currentIndex].Select();
		}
	}
}
