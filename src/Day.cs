/// <summary>
/// Days of the daily reward streak, stored as int in PlayerPrefs "Day"
/// </summary>
public enum Day {
	Monday,
	Tuesday,
	Wednesday,
	Thursday,
	Friday
}
