using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one message at a time with an enter clip, a hold of _timeToWait seconds and an exit clip.
/// FinishEnterAnimation and FinishExitAnimation must be called when those clips end, or the queue
/// stalls.
/// </summary>
public class ContextualTextController : MonoBehaviour
{

	[SerializeField][Header("TEXT")]
	protected Text _text;

	private Queue<string> _queueAnimations;
	private Queue<string> _queueText;
	private string[] _animations = { "EnterText", "ExitText" };

	private float _timeToWait;
	private bool _isPlayingAnimation;
	private Animation _currentAnimation;

	private void Awake()
	{
		_currentAnimation = GetComponent<Animation>();
		_queueAnimations = new Queue<string>();
		_queueText = new Queue<string>(); 
	}

	public void FinishEnterAnimation()
	{
		StartCoroutine(WaitAndShowExitAnimation());
	}

	private IEnumerator WaitAndShowExitAnimation()
	{
		yield return new WaitForSeconds(_timeToWait);
		_currentAnimation.Play(_animations[1]);
	}

	public void FinishExitAnimation()
	{
		_isPlayingAnimation = false;

		//Seteo a Alpha = 1 siempre que termina una animación, porque en el exit fade, lo pongo en cero.
		_text.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

		//Me fijo si hay alguna animación para jugar
		if (_queueAnimations.Count > 0)
		{
			_currentAnimation.Play(_queueAnimations.Dequeue());
			_text.text = _queueText.Dequeue();
			_isPlayingAnimation = true;
		}
	}

	public void PlayEnterAndExitAnimation(float time, string message = "", bool forceToPlay = false)
	{
		// The hold time is shared, so a later call also changes the hold of messages still waiting
		// in the queue.
		_timeToWait = time;
		PlayAnimation(message, forceToPlay);
	}

	public void PlayAnimation(string message = "", bool forceToPlay = false)
	{
		_queueAnimations.Enqueue(_animations[0]);
		_queueText.Enqueue(message);

		// Forcing drops every pending message and shows this one at once with the enter clip.
		if (forceToPlay)
		{
			_queueAnimations.Clear();
			_queueText.Clear();
			_currentAnimation.Play(_animations[0]);
			_text.text = message;
			_isPlayingAnimation = true;
		}

		StartCoroutine(WaitNextFrameAndMakeDecision());
	}

	//Espero a que tengo todas las animaciones que tengo que encolar antes de fijarme si tengo que jugar alguna animacion 
	private IEnumerator WaitNextFrameAndMakeDecision()
	{
		// Waiting one frame lets several calls in the same frame queue up before the first one is
		// played.
		yield return null;

		//Me fijo si hay alguna animación para jugar
		if (_queueAnimations.Count > 0 && !_isPlayingAnimation)
		{
			_currentAnimation.Play(_queueAnimations.Dequeue());
			_text.text = _queueText.Dequeue();
			_isPlayingAnimation = true;
		}
	}
}
