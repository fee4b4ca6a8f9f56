/// <summary>
/// On/off setting that PlayerPrefsController saves as an int.
/// </summary>
public enum AudioState { turnOn, turnOff }
