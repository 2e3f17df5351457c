/*
 * Adds frame time while running and raises OnValueChanged on every change, including each running
 * frame and Reset. Stop pauses without clearing, and Reset clears without stopping.
 */
using System;
using UnityEngine;

namespace LanvaRa.Solitaire
{
	public class Timer : MonoBehaviour
	{
		#region Fields
		private bool _isRunning;
		private float _elapsedTime;
		#endregion

		public event Action<float> OnValueChanged;

		#region Mono
		void Update()
		{
			if (_isRunning)
			{
				// Goes through the property setter, so listeners hear the value on every frame
				// while the timer runs.
				ElapsedTime += Time.deltaTime;
			}
		}
		#endregion

		#region Properties
		public bool IsRunning
		{
			get { return _isRunning; }
		}

		public float ElapsedTime
		{
			get { return _elapsedTime; }
			set
			{
				_elapsedTime = value;
				if (OnValueChanged != null)
				{
					OnValueChanged(_elapsedTime);
				}
			}
		}
		#endregion

		public void Run()
		{
			_isRunning = true;
		}

		public void Stop()
		{
			_isRunning = false;
		}

		public void Reset()
		{
			ElapsedTime = 0f;
		}
	}
}
