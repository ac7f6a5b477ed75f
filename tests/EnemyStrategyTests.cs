using Xunit;

public class EnemyStrategyTests : Play
{
    /// <summary>
    /// The player's choices on turns 0 to 3 and the enemy's on turns 0 to 4, C to cooperate and D
    /// to deceive.
    /// </summary>
    [Theory]
    [InlineData(EnemyType.黑帮老大, "CDCC", "CCDDD")]
    [InlineData(EnemyType.复读机, "DCDC", "CDCDC")]
    [InlineData(EnemyType.福尔摩星, "CDDC", "CDDDD")]
    [InlineData(EnemyType.福尔摩星, "DCCD", "CDCCD")]
    public void EnemyChoosesFromThePlayersEarlierChoices(EnemyType enemy, string player, string expected)
    {
        var game = StartGame(enemy);
        var seen = "";
        for (int turn = 0; turn < 5; turn++)
        {
            WaitUntil(() => game.NeedElapseTime);
            seen += game.CurrentEnemyReference.ThisTurnChooseCoop ? "C" : "D";
            if (turn < 4)
            {
                Choose(player[turn] == 'C');
            }
        }
        Assert.Equal(expected, seen);
    }
}
