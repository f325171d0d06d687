using UnityEngine;

/// <summary>
/// Fades all child renderers out after a trigger hit, then calls FinishTime.
/// </summary>
public class StartingGridCar : MonoBehaviour {

	[SerializeField]
	private GameObject _trailParticles;

	private Renderer[] _renderersCars;

	private float _actualTime;
	private float _timeToDisapearandRestart;

	private bool _dissapearCars;
	private int _counterMaterials;

	private void Start()
	{
		//Get all Renderers in TheGameObject + Childs
		_renderersCars = GetComponentsInChildren<Renderer>();
	}

	public void Init(float time)
	{
		_timeToDisapearandRestart = time;
	}

	/// <summary>
	/// Any collider entering starts the fade.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		//Hago invisibles a los autos de la grilla
		_dissapearCars = true;
	}

	private void OnDestroy()
	{
		// The alpha is written to shared materials, which outlive this object, so it is put back
		// to 1 when the object is destroyed.
		RestoreMaterials();
	}

	public void RestoreMaterials()
	{
		//Hago visibles a los autos de la grilla
		_dissapearCars = false;
		_actualTime = 0.0f;

		AlphaMaterials(1.0f);
	}

	//Tenemos que tener muy en cuenta que el gameObject del carro tiene que estar Enable, porque si no el update no se va a ejecutar
	private void Update()
	{
		if (_dissapearCars)
		{
			_actualTime += Time.deltaTime;

			// With a 2 s fade time, alpha is 0.75 after 0.5 s. On the last frame it can dip just
			// below 0 before the fade stops. A fade time of 0 divides by zero, so Init must give a
			// positive time.
			AlphaMaterials(1.0f - (_actualTime / _timeToDisapearandRestart));

			//Termino de aparecer/desaparecer el auto
			if (_actualTime > _timeToDisapearandRestart)
			{
				_dissapearCars = false;
				_actualTime = 0.0f;
				FinishTime();
			}
		}
	}

	private void AlphaMaterials(float alpha)
	{
		if (_renderersCars != null)
		{
			for (_counterMaterials = 0; _counterMaterials < _renderersCars.Length; ++_counterMaterials)
			{
				if (_renderersCars[_counterMaterials].material.HasProperty("_Color"))
				{
					// The alpha is written to sharedMaterial, so every object using the same
					// material fades too.
					_renderersCars[_counterMaterials].sharedMaterial.color = new Color(_renderersCars[_counterMaterials].sharedMaterial.color.r,
						_renderersCars[_counterMaterials].sharedMaterial.color.g, _renderersCars[_counterMaterials].sharedMaterial.color.b, alpha);
				}
			}
		}
	}

	public void EnableTrail()
	{
		//Particles
		_trailParticles.SetActive(true);
	}

	public void DisableTrail()
	{
		//Particles
		_trailParticles.SetActive(false);
	}

	/// <summary>
	/// Called once when a fade completes. The base does nothing.
	/// </summary>
	public virtual void FinishTime()
	{

	}

}
