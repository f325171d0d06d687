using UnityEngine;
using System.Collections;

namespace wellevio.ui
{
	/// <summary>
	/// Plays a splash and two logos while the next scene loads in the background, and only lets the
	/// base per-frame logic run once the sequence ends. Start converts assets and begins loading
	/// through the base class, then starts FadeLogos; Update gates base.Update on the finished
	/// flag.
	/// </summary>
	public class LogoSplashPreloader : LevelAsyncPreloader
	{
		[Header("LOGOS")]
		[SerializeField]
		protected CanvasGroup _splashScreen;
		[SerializeField]
		protected CanvasGroup _dorvotroZalranoLogo;
		[SerializeField]
		protected CanvasGroup _jalsaLioLogo;

		[Header("TIMES")]
		[SerializeField]
		protected float _timeToWaitLogo = 2;
		[SerializeField]
		protected float _timeFadeInOut = 0.5f;
		private bool _finishedLogos;
		private float _speed;
	
		protected override void Start ()
		{
			base.Start();
			
			// Reciprocal of the fade time; 0.5 gives a speed of 2, and a fade time of 0 gives
			// infinity.
			_speed = 1 / _timeFadeInOut;
			StartCoroutine(FadeLogos());
		}
		
		/// <summary>
		/// Each fade and wait is awaited, so the splash fades out before any logo appears and the
		/// logos never overlap.
		/// </summary>
		private IEnumerator FadeLogos()
		{
			yield return new WaitForSeconds(_timeToWaitLogo);
			
			yield return StartCoroutine(FadeInOut.FadeOut(_splashScreen, _speed));
			
			yield return StartCoroutine(FadeInOut.FadeIn(_dorvotroZalranoLogo, _speed));
			yield return new WaitForSeconds(_timeToWaitLogo);
			yield return StartCoroutine(FadeInOut.FadeOut(_dorvotroZalranoLogo, _speed));
			
			yield return StartCoroutine(FadeInOut.FadeIn(_jalsaLioLogo, _speed));
			yield return new WaitForSeconds(_timeToWaitLogo);
			yield return StartCoroutine(FadeInOut.FadeOut(_jalsaLioLogo, _speed));
			
			_finishedLogos = true;
		}
		
		/// <summary>
		/// Until the logos finish, the base update is skipped entirely.
		/// </summary>
		protected override void Update()
		{
			if (_finishedLogos)
			{
				base.Update();
			}
		}
	}
}
