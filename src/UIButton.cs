/// <summary>
/// A UI element that takes taps; UIButtonManager keeps the buttons and drives their glow.
/// </summary>
public class UIButton : UIElement
{
}
