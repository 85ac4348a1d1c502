/// <summary>
/// Nine group labels, A through I, with implicit values 0 to 8.
/// </summary>
public enum CountryGroupName {
	A,
	B,
	C,
	D,
	E,
	F,
	G,
	H,
	I
}
