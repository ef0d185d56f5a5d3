/// <summary>
/// Callback type with no parameters and no result, stored and invoked like any delegate.
/// </summary>
public delegate void ActionUpdate();
