/// <summary>
/// Controller of the left player in a two-player game.
/// </summary>
public class LeftPlayerController : PlayerController
{
}
