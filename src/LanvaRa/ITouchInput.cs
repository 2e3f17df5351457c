/*
 * Receives touch callbacks: down with position, drag with offset, up with both.
 */
using UnityEngine;

namespace LanvaRa
{
    public interface ITouchInput
    {
		void OnTouchDown(Vector3 pos);
		void OnTouchDrag(Vector3 offset);
		void OnTouchUp(Vector3 pos, Vector3 offset);
	}
}
