/*
 * Shows a gear indicator in which each of eight gears has an "on" object and an "off" object.
 * EnableGear lights the given gear and turns off the one below it. DesactivateAll turns every gear
 * off, and Restart does the same except that gear 1 is left lit.
 */
using UnityEngine;

public class GearsChangeUIController : MonoBehaviour
{
    [SerializeField]
    protected GameObject _gear1On, _gear2On, _gear3On, _gear4On, _gear5On, _gear6On, _gear7On, _gear8On, _gear1Off, _gear2Off, _gear3Off, _gear4Off, _gear5Off, _gear6Off, _gear7Off, _gear8Off;

    /// <summary>
    /// Only the gear one below the new gear is switched off. Gears must therefore be enabled in
    /// order; skipping a gear would leave an earlier one lit.
    /// </summary>
    public void EnableGear(Gears gear)
    {
        switch (gear)
        {
            // Gear 1 has no gear below it, so it only switches itself on.
            case Gears.Gear1://ONLY FIRST TIME
                _gear1On.SetActive(true);
                _gear1Off.SetActive(false);
                break;
            case Gears.Gear2:
                _gear2On.SetActive(true);
                _gear2Off.SetActive(false);
                _gear1On.SetActive(false);
                _gear1Off.SetActive(true);
                break;
            case Gears.Gear3:
                _gear3On.SetActive(true);
                _gear3Off.SetActive(false);
                _gear2On.SetActive(false);
                _gear2Off.SetActive(true);
                break;
            case Gears.Gear4:
                _gear4On.SetActive(true);
                _gear4Off.SetActive(false);
                _gear3On.SetActive(false);
                _gear3Off.SetActive(true);
                break;
            case Gears.Gear5:
                _gear5On.SetActive(true);
                _gear5Off.SetActive(false);
                _gear4On.SetActive(false);
                _gear4Off.SetActive(true);
                break;
            case Gears.Gear6:
                _gear6On.SetActive(true);
                _gear6Off.SetActive(false);
                _gear5On.SetActive(false);
                _gear5Off.SetActive(true);
                break;
            case Gears.Gear7:
                _gear7On.SetActive(true);
                _gear7Off.SetActive(false);
                _gear6On.SetActive(false);
                _gear6Off.SetActive(true);
                break;
            // Gear 8 is the highest case. Values outside Gear1 to Gear8 change nothing.
            case Gears.Gear8:
                _gear8On.SetActive(true);
                _gear8Off.SetActive(false);
                _gear7On.SetActive(false);
                _gear7Off.SetActive(true);
                break;
        }
    }

    public void DesactivateAll()
    {
        // Every "on" object is hidden and every "off" object is shown, so no gear appears
        // selected.
        _gear1On.SetActive(false);
        _gear1Off.SetActive(true);
        _gear2On.SetActive(false);
        _gear2Off.SetActive(true);
        _gear3On.SetActive(false);
        _gear3Off.SetActive(true);
        _gear4On.SetActive(false);
        _gear4Off.SetActive(true);
        _gear5On.SetActive(false);
        _gear5Off.SetActive(true);
        _gear6On.SetActive(false);
        _gear6Off.SetActive(true);
        _gear7On.SetActive(false);
        _gear7Off.SetActive(true);
        _gear8On.SetActive(false);
        _gear8Off.SetActive(true);
    }

    public void Restart()
    {
        // This is the same as DesactivateAll except that gear 1 is lit, which matches the state
        // EnableGear(Gear1) would produce from all off.
        _gear1On.SetActive(true);
        _gear1Off.SetActive(false);
        _gear2On.SetActive(false);
        _gear2Off.SetActive(true);
        _gear3On.SetActive(false);
        _gear3Off.SetActive(true);
        _gear4On.SetActive(false);
        _gear4Off.SetActive(true);
        _gear5On.SetActive(false);
        _gear5Off.SetActive(true);
        _gear6On.SetActive(false);
        _gear6Off.SetActive(true);
        _gear7On.SetActive(false);
        _gear7Off.SetActive(true);
        _gear8On.SetActive(false);
        _gear8Off.SetActive(true);
    }

}
