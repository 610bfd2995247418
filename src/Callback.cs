/// <summary>
/// Generic callback delegate that takes one argument of type T and returns nothing.
/// </summary>
public delegate void Callback<T>(T arg1);
