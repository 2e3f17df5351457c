/*
 * Adds read and write access to a TextMeshPro label's text on top of UIElement's fade and move.
 */
using TMPro;
using UnityEngine;

namespace LanvaRa.UI
{
	public class UIButton : UIElement
	{
		[SerializeField]
		private TextMeshProUGUI _label;

		#region Accessors
		public string Text
		{
			get { return _label.text; }
			set { _label.text = value; }
		}
		#endregion
	}
}
