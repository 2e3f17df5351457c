/*
 * Singleton that owns every UI window. At Start it registers the inspector list by runtime type,
 * initialises each window with the current orientation and size, and opens the first entry as the
 * main page. Open windows sit on a stack; a window is pushed only when its open animation
 * finishes. Escape pops the top window or, when only the main page is left, asks to quit. Layout
 * size changes recompute portrait or landscape and raise an event when the orientation flips.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using I2.Loc;

namespace LanvaRa.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class UIManager : SingletonMonoBehaviour<UIManager>
	{
		[SerializeField]
		private Canvas _rootCanvas;
		[SerializeField]
		private List<UIWindow> _windowsBase;
		private Dictionary<Type, UIWindow> _windows;
		/// <summary>
		/// Once Start has opened it, the bottom entry is the main page, so Count 1 means only the
		/// main page is showing.
		/// </summary>
		private Stack<UIWindow> _activeWindows;

		#region Fields
		private RectTransform _rectTransform;
		private Orientation _currentOrientation = Orientation.Unknown;
		private float _scaleFactor;
		#endregion

		public event Action<UIWindow> OnWindowOpen;
		public event Action<UIWindow> OnWindowClose;
		public event Action<Orientation, Vector2> OnOrientationChanged;

		#region Accessors
		public Orientation CurrentOrientation
		{
			get { return _currentOrientation; }
		}

		public Vector2 ScreenSize
		{
			get { return _rectTransform.rect.size; }
		}

		public float ScaleFactor
		{
			get { return _scaleFactor; }
		}
		#endregion

		#region Mono
		protected override void Start()
		{
			base.Awake();
			CheckDeviceOrientation();

			// The canvas scale is rounded down to two decimals, e.g. 1.678 becomes 1.67.
			_scaleFactor = MathHelpers.RoundDown(_rootCanvas.scaleFactor, 2);

			//Generate windows dictionary
			_windows = new Dictionary<Type, UIWindow>();
			for (int i = 0; i < _windowsBase.Count; i++)
			{
				UIWindow window = _windowsBase[i];
				window.Init(_currentOrientation, _rectTransform.rect.size);
				// Keyed by exact runtime type, so two windows of one class throw on Add, and a
				// lookup by a base class finds nothing.
				_windows.Add(window.GetType(), window);
			}
			_activeWindows = new Stack<UIWindow>();

			//Open the main page
			OpenWindow(_windowsBase[0]);
		}

		private void Update()
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				CloseActiveWindow();
			}
		}
		#endregion

		/// <summary>
		/// Returns null for an unregistered type, unlike ToggleWindow, which throws
		/// KeyNotFoundException.
		/// </summary>
		public T GetWindow<T>() where T: UIWindow
		{
			if (_windows.ContainsKey(typeof(T)))
			{
				return _windows[typeof(T)] as T;
			}
			return null;
		}

		public void OpenWindow(UIWindow window)
		{
			if (IsWindowOpen(window))
			{
				return;
			}

			// A fullscreen window first closes the top window, unless only the main page is open.
			if (window.Mode == WindowMode.Fullscreen && _activeWindows.Count > 1)
			{
				CloseActiveWindow();
			}

			window.gameObject.SetActive(true);
			// The push waits for the open callback, so IsWindowOpen stays false while the window
			// animates open.
			window.Open(delegate
				{
					_activeWindows.Push(window);

					if (OnWindowOpen != null)
					{
						OnWindowOpen(window);
					}
				});
		}

		public void CloseActiveWindow()
		{
			if (_activeWindows.Count > 1)
			{
				// Removes the quit alert's handlers in case the window being popped is that alert.
				HandleAlertCancelClicked();
				CloseWindow(_activeWindows.Pop());
			}
			else
			{
				AlertWindow alertWindow = GetWindow<AlertWindow>();
				alertWindow.Prepare(ScriptLocalization.QUIT_TITLE, ScriptLocalization.QUIT_BODY, ScriptLocalization.YES_BUTTON, ScriptLocalization.NO_BUTTON);
				// Handlers are removed again in both button handlers and whenever the alert closes,
				// so repeated Escape presses do not stack subscriptions.
				alertWindow.OnOkButtonClicked += HandleAlertOkClicked;
				alertWindow.OnCancelButtonClicked += HandleAlertCancelClicked;
				OpenWindow(alertWindow);
			}
		}

		private void HandleAlertOkClicked()
		{
			AlertWindow alertWindow = GetWindow<AlertWindow>();
			alertWindow.OnOkButtonClicked -= HandleAlertOkClicked;
			alertWindow.OnCancelButtonClicked -= HandleAlertCancelClicked;
			Process.GetCurrentProcess().Kill();
		}

		private void HandleAlertCancelClicked()
		{
			AlertWindow alertWindow = GetWindow<AlertWindow>();
			alertWindow.OnOkButtonClicked -= HandleAlertOkClicked;
			alertWindow.OnCancelButtonClicked -= HandleAlertCancelClicked;
		}

		public T ToggleWindow<T>() where T : UIWindow
		{
			T window = _windows[typeof(T)] as T;
			GenericToggleWindow(window);
			return window;
		}

		#region Accessors
		/// <summary>
		/// Also true when only the main page is open.
		/// </summary>
		public bool IsAnyWindowOpen()
		{
			return _activeWindows.Count > 0;
		}

		public bool IsWindowOpen(UIWindow window)
		{
			return window != null && _activeWindows.Contains(window);
		}
		#endregion

		private void CloseWindow(UIWindow window)
		{
			window.Close(delegate
				{
					window.gameObject.SetActive(false);
					if (OnWindowClose != null)
					{
						OnWindowClose(window);
					}
				});
		}

		/// <summary>
		/// Tests the active flag, not the stack; closing this way takes the window off the stack.
		/// </summary>
		private void GenericToggleWindow(UIWindow window)
		{
			if (window.gameObject.activeSelf)
			{
				// A Stack enumerates top first, so Reverse keeps the order: bottom-to-top A, B, C
				// enumerates as C, B, A. Dropping B leaves C, A, and reversed that is A, C, which
				// is pushed so C stays on top.
				_activeWindows = new Stack<UIWindow>(_activeWindows.Where(w => w != window).Reverse());
				CloseWindow(window);
			}
			else
			{
				OpenWindow(window);
			}
		}

		/// <summary>
		/// Unity may call this before Start, or not at all before it, so CheckDeviceOrientation
		/// fetches the RectTransform itself and Start calls it too.
		/// </summary>
		private void OnRectTransformDimensionsChange()
		{
			CheckDeviceOrientation();
		}

		void CheckDeviceOrientation()
		{
			if (_rectTransform == null)
			{
				_rectTransform = GetComponent<RectTransform>();
			}

			// Width below height is portrait; a square or wider area is landscape. The change is
			// applied only when the result differs from the stored orientation.
			if (ScreenSize.x < ScreenSize.y)
			{
				if (_currentOrientation != Orientation.Portrait)
				{
					ChangeOrientation(Orientation.Portrait);
				}
			}
			else
			{
				if (_currentOrientation != Orientation.Landscape)
				{
					ChangeOrientation(Orientation.Landscape);
				}
			}
		}

		private void ChangeOrientation(Orientation newOrientation)
		{
			_currentOrientation = newOrientation;
			if (OnOrientationChanged != null)
			{
				// Passes the current rect size along with the new orientation.
				OnOrientationChanged(_currentOrientation, _rectTransform.rect.size);
			}
		}
	}
}
