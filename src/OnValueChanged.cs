/// <summary>
/// Raised by PlayerBase when one of its shown values changes; the HUD panels redraw on it.
/// </summary>
public delegate void OnValueChanged(int value);
