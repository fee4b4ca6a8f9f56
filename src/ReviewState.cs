/// <summary>
/// Review prompt state that PlayerPrefsController saves as an int.
/// </summary>
public enum ReviewState { Off, On }
