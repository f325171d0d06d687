/// <summary>
/// The device families whose screen shape the layout adjusts to.
/// </summary>
public enum Devices
{
	normal,
	iphon4,
	iphon5,
	ipad
}
