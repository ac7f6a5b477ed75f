/// <summary>
/// Lists the five kinds of opponent, one value per member.
/// </summary>
public enum EnemyType
{
    小粉红,
    黑帮老大,
    老油条,
    复读机,
    福尔摩星
}
