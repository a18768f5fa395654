/// <summary>
/// A handler with no arguments and no result, used by Messenger for its listeners.
/// </summary>
public delegate void Callback();
