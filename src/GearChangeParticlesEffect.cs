/*
 * Scales the particle start speed and emission rate up, and the start lifetime down, in a straight
 * line with the gear number.
 */
using UnityEngine;

public class GearChangeParticlesEffect : MonoBehaviour
{
    private float _startSpeedInit = 40.0f, _emissionRateInit = 50.0f, _startLifeTimeInit = 1.0f;
    private float _startSpeedFinal = 100.0f, _emissionRateFinal = 100.0f, _startLifeTimeFinal = 0.3f;
    private float _startSpeedVelocity, _emissionRateVelocity, _startLifeTimeVelocity;

    private ParticleSystem _particle;
    // Use this for initialization
    void Start()
    {
        // Each range is split into seven steps, so gear value 7 hits the final values exactly. For
        // example, speed rises by (100 - 40) / 7 ≈ 8.57 per gear, so gear 7 gives 100, and
        // lifetime falls from 1.0 to 0.3.
        _startSpeedVelocity = (_startSpeedFinal - _startSpeedInit) / 7.0f;
        _emissionRateVelocity = (_emissionRateFinal - _emissionRateInit) / 7.0f;
        _startLifeTimeVelocity = (_startLifeTimeInit - _startLifeTimeFinal) / 7.0f;
        _particle = GetComponent<ParticleSystem>();
    }

    public void ChangeGear(Gears numGear)
    {
        _particle.startSpeed = _startSpeedInit + (int)numGear * _startSpeedVelocity;
        _particle.emissionRate = _emissionRateInit + (int)numGear*_emissionRateVelocity;
        _particle.startLifetime = _startLifeTimeInit - (int)numGear * _startLifeTimeVelocity;
    }
}
