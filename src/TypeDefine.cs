/// <summary>
/// Empty class with no members, so it has no behaviour of its own.
/// </summary>
public class TypeDefine {
}
