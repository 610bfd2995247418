/// <summary>
/// Quality grade of heroes, items, equipment, gems and skills, as the tables number it (1 = White).
/// The value indexes Utils.kQualityColor and names the "ui_common_quality{n}" sprites.
/// </summary>
public enum QualityType
{
    White = 1,
    Green = 2,
    Blue = 3,
    Purple = 4,
    Orange = 5,
    Red = 6,
    QuanlityMaxNum = 7,

    // The top grade: a gem of this grade combines into nothing.
    Max = Red,
    // From this grade up a hero counts as rare (a warning before it is used up).
    SSR = Purple,
}
