/// <summary>
/// Controller of the right player in a two-player game.
/// </summary>
public class RightPlayerController : PlayerController
{
}
