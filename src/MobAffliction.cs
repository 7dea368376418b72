/// <summary>
/// Something laid on a mob (named by the afflictionSuccess delegate); nothing in the game
/// afflicts a mob yet.
/// </summary>
public class MobAffliction
{
}
