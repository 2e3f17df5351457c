/*
 * Turns touch or mouse input into calls on ITouchInput objects and the DeckPlaceManager, and
 * triggers automatic hints after idle time. Each frame it converts the first touch, or the mouse
 * where touch is unsupported, to world space. A press notifies the manager; then, if dealing is
 * allowed and the pointer is not over UI, it raycasts for an ITouchInput target. That target
 * receives down, drag (as an offset from the press point) and up calls, while a press that finds
 * no target reports a background click. A held mouse button, or CanDeal being false, resets the
 * idle timer; otherwise a hint is shown once HintAutoShow seconds have passed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace LanvaRa
{
    public class TouchInput : MonoBehaviour
    {
        [SerializeField]
        private LanvaRa.Solitaire.Spider.DeckPlaceManager _deckPlaceManager;
        private Vector3 _startTouchPos;
        private Vector3 _currTouchPos;
        private bool _touchStarted;
        private ITouchInput _touchInputObj;
        private float _lastTouchTime;
        /// <summary>
        /// Limits the hint to one per idle period, and it is cleared whenever the timer resets.
        /// </summary>
        private bool _isAutoHintShowed;

        private void Start()
        {
            _lastTouchTime = Time.time;
        }

        private void Update()
        {
            if (Input.touchSupported)
            {
                if (Input.touchCount > 0)
                {
                    // Only the first touch is tracked; any further touches are ignored.
                    var pos = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
                    if (Input.touches[0].phase == TouchPhase.Began)
                    {
                        // The manager is told about the press before CanDeal is read, so it sees
                        // presses even when no drag can start.
                        _deckPlaceManager.TouchDown();
                        if (_deckPlaceManager.CanDeal)
                        {
                            if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                            {
                                TouchDown(pos);
                            }
                        }
                    }
                    // Drag and release only run for a press that found a target.
                    if (_touchStarted)
                    {
                        if (Input.touches[0].phase == TouchPhase.Moved)
                        {
                            _touchInputObj.OnTouchDrag(pos - _startTouchPos);
                        }
                        if (Input.touches[0].phase == TouchPhase.Canceled || Input.touches[0].phase == TouchPhase.Ended)
                        {
                            TouchUp(pos, pos - _startTouchPos);
                        }
                    }
                }
            }
            else
            {
                var pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                if (Input.GetMouseButtonDown(0))
                {
                    _deckPlaceManager.TouchDown();
                    if (_deckPlaceManager.CanDeal)
                    {
                        if (!EventSystem.current.IsPointerOverGameObject())
                        {
                            TouchDown(pos);
                        }
                    }
                }
                if (_touchStarted)
                {
                    if (Input.GetMouseButton(0))
                    {
                        // Mouse drags are reported only when the world position changes, whereas
                        // touch drags follow the Moved phase.
                        if (_currTouchPos != pos)
                        {
                            _currTouchPos = pos;
                            _touchInputObj.OnTouchDrag(pos - _startTouchPos);
                        }
                    }
                    if (Input.GetMouseButtonUp(0))
                    {
                        TouchUp(pos, pos - _startTouchPos);
                    }
                }
            }
            // Both paths use GetMouseButton(0). With Unity's default touch-to-mouse simulation, a
            // held finger also resets the timer.
            if (Input.GetMouseButton(0) || !_deckPlaceManager.CanDeal)
            {
                _lastTouchTime = Time.time;
                _isAutoHintShowed = false;
            }
            else
            {
                if (!_isAutoHintShowed)
                {
                    CheckLastTouchTime();
                }
            }
        }

        private void TouchDown(Vector3 pos)
        {
            _touchInputObj = FindTouchInput(pos);
            if (_touchInputObj != null)
            {
                _startTouchPos = pos;
                _currTouchPos  = pos;
                _touchStarted  = true;
                _touchInputObj.OnTouchDown(pos);
            }
            else
            {
                // A press that hits no ITouchInput collider goes to the manager as a background
                // click.
                _deckPlaceManager.BackgroundClicked();
            }
        }

        private void TouchUp(Vector3 pos, Vector3 offset)
        {
            // Clearing the target after the up call stops the drag checks until a new press finds
            // one.
            _touchStarted = false;
            _touchInputObj.OnTouchUp(pos, offset);
            _touchInputObj = null;
        }

        private ITouchInput FindTouchInput(Vector3 pos)
        {
            ITouchInput touchInput = null;
            // A zero-direction RaycastAll returns the colliders under the point. The first
            // ITouchInput found wins, and the result is null if none has one.
            RaycastHit2D[] hits = Physics2D.RaycastAll(pos, Constants.Vector2Consts.Zero);
            for (int i = 0; i < hits.Length; i++)
            {
                touchInput = hits[i].collider.gameObject.GetComponent<ITouchInput>();
                if (touchInput != null)
                {
                    break;
                }
            }
            return touchInput;
        }

        private void CheckLastTouchTime()
        {
            if (_deckPlaceManager.CanDeal)
            {
                // For example, with HintAutoShow at 10 and a last reset at 5 s, the hint appears
                // on the first frame at 15 s or later. The timer then restarts from that moment.
                if (_lastTouchTime + Constants.Animations.HintAutoShow <= Time.time)
                {
                    _deckPlaceManager.AutoShowHint();
                    _lastTouchTime = Time.time;
                    _isAutoHintShowed = true;
                }
            }
        }
    }
}
