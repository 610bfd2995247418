/// <summary>
/// A callback that returns a value (UIBeauty's offer menu computes its flower counts with it).
/// </summary>
public delegate T RetCallback<T>();
