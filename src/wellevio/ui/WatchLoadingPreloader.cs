using UnityEngine;
using System.Collections;

namespace wellevio.ui
{
	/// <summary>
	/// Once the scene is ready, sweeps a second hand through one full turn over a set time, then
	/// releases the held scene activation.
	/// </summary>
	public class WatchLoadingPreloader : LevelAsyncPreloader
	{
		[SerializeField]
		private float _timeToWaitToLoadNextLevel;
        [SerializeField]
        private RectTransform _secondHand;

		private float _timePassed;
		private float _speed;
		private bool _startAnim;

        protected override void Start()
        {
            loadLevel = Global.NextLevelToLoad;
            base.Start();
            // Degrees per second so one turn spans the wait; 3 seconds gives 120 degrees per
            // second.
            _speed = 360f / _timeToWaitToLoadNextLevel;
        }

        protected override void Update()
		{
            base.Update();
            if (_startAnim)
            {
                _timePassed += Time.deltaTime;

                // The operation is cleared after release, so activation is allowed only once.
                if (_timePassed > _timeToWaitToLoadNextLevel)
                {
                    _secondHand.localEulerAngles = new Vector3(0, 0, 0);
                    if (levelAsyncOperation != null)
                    {
                        levelAsyncOperation.allowSceneActivation = true;
                        levelAsyncOperation = null;
                    }
                }
                // A negative Z angle turns the hand clockwise.
                _secondHand.localEulerAngles = new Vector3(0, 0, -_timePassed * _speed);
            }
		}

		/// <summary>
		/// Readiness starts the sweep instead of activating at once; activation happens when the
		/// sweep time elapses.
		/// </summary>
		protected override IEnumerator ActivateScene()
		{
			yield return new WaitForEndOfFrame();
			_startAnim = true;
		}
	}
}
