/// <summary>
/// Screen button pressed while the buy dialog was open; closed means none is waiting
/// </summary>
public enum Buttons {
	closed,
	load,
	nextmain,
	backdressup,
	nextdressup
}
