/// <summary>
/// The gears in order; the value indexes the gear times.
/// </summary>
public enum Gears
{
	Gear1,
	Gear2,
	Gear3,
	Gear4,
	Gear5,
	Gear6,
	Gear7,
	Gear8
}
