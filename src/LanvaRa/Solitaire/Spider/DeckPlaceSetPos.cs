/*
 * An editor context-menu tool that spaces the child spider columns evenly along x, centred on this
 * object.
 */
namespace LanvaRa.Solitaire.Spider
{
    using UnityEngine;

    public class DeckPlaceSetPos : MonoBehaviour
    {
        [SerializeField]
        private float _distance;

        [ContextMenu("Set pos")]
        private void UpdatePos()
        {
            var controllers = GetComponentsInChildren<SpiderDeckPlaceController>();

            // With 3 columns placed 2 apart, startX is 2, so the columns sit at x = -2, 0 and 2.
            float startX = (controllers.Length - 1) * _distance / 2;

            for (int i = 0; i < controllers.Length; i++)
            {
                controllers[i].transform.localPosition = new Vector3(_distance * i - startX, controllers[i].transform.localPosition.y, controllers[i].transform.localPosition.z);
            }
        }
    }
}
