/// <summary>
/// A callback with no arguments, run when a load or an ad finishes.
/// </summary>
public delegate void MyDelegate();
