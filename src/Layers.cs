/// <summary>
/// The physics layers the game puts its objects on (Unity keeps 0 to 7 for its own).
/// </summary>
public static class Layers
{
    public const int Enemy = 8;
    public const int Friendly = 9;
    public const int Boss = 10;
    public const int Jumping = 11;
    public const int Dead = 12;
    public const int Obstacle = 13;
    public const int ObstacleOff = 14;
    public const int Base = 15;
    public const int Bullet = 16;
    public const int Area = 17;
    public const int Spell = 18;
}
