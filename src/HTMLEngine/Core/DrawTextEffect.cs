/*
 * Three text drawing effects; None is the default, zero value.
 */
namespace HTMLEngine.Core {
    public enum DrawTextEffect {
    None,
    Shadow,
    Outline
    }
}
