/// <summary>
/// An army man: on foot and eaten as a human is.
/// </summary>
public class ShooterController : HumanController
{
}
