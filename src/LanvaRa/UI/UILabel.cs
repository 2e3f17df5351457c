/*
 * Lets callers read and set the value text of a title and value label pair; the title is not
 * exposed here.
 */
using TMPro;
using UnityEngine;

namespace LanvaRa.UI
{
	public class UILabel : UIElement
	{
		[SerializeField]
		private TextMeshProUGUI _title;
		[SerializeField]
		private TextMeshProUGUI _value;

		#region Accessors
		public string Value
		{
			get { return _value.text; }
			set { _value.text = value; }
		}
		#endregion
	}
}
