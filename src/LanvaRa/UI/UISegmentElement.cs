/*
 * One button in a segment control. Value is a fixed inspector number used to match the default,
 * and Index is assigned by the control. Select and Unselect swap the button's colour block and the
 * label colour together.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using DG.Tweening;

namespace LanvaRa.UI
{
	public class UISegmentElement : MonoBehaviour
	{
		[SerializeField]
		private int _value;
		[Header("Elements")]
		[SerializeField]
		private Button _button;
		[SerializeField]
		private TextMeshProUGUI _label;

		[Header("Appearence")]
		[SerializeField]
		private Color _textNormalColor;
		[SerializeField]
		private Color _textSelectedColor;
		[Header("Normal")]
		[SerializeField]
		private ColorBlock _normalColorBlock;
		[Header("Selected")]
		[SerializeField]
		private ColorBlock _selectedColorBlock;
		private int _index;

		#region Accessors
		public int Value
		{
			get { return _value; }
		}

		public int Index
		{
			get { return _index; }
			set { _index = value; }
		}
		#endregion

		private void Awake()
		{
		}

		/// <summary>
		/// Adds rather than replaces, so each call registers one more listener on the button.
		/// </summary>
		public void AddClickListener(UnityAction action)
		{
			_button.onClick.AddListener(action);
		}

		public void Unselect()
		{
			_button.colors = _normalColorBlock;
			_label.color = _textNormalColor;
		}

		public void Select()
		{
			_button.colors = _selectedColorBlock;
			_label.color = _textSelectedColor;
		}
	}
}
