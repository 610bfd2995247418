/// <summary>
/// Power is 0, Grade 1 and Beauty 2, and Max 3 counts them.
/// </summary>
public enum UITopType
{
	Power = 0,
	Grade,
	Beauty,
	Max,
}
