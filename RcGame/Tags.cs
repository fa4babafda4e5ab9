public static class Tags
{
    public const string BLUE = "BlueBee";
    public const string RED = "RedBee";
    public const string ENEMY = "Enemy";
}
