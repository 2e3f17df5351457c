/*
 * Row whose value text can be read and written; its property name comes from the inspector and is
 * read-only here.
 */
using UnityEngine;
using TMPro;

public class UIRow : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI _valueLabel;
	[SerializeField]
	private string _propertyName;

	#region Accessors
	public string Value
	{
		get { return _valueLabel.text; }
		set { _valueLabel.text = value; }
	}

	public string PropertyName
	{
		get { return _propertyName; }
	}
	#endregion
}
