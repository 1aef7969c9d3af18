namespace GameDrawLine
{
    /// <summary>
    /// The draw-line round's results. Current_Coin holds the coins earned this round, which
    /// UIEvents credits to the wallet when the player leaves.
    /// </summary>
    public static class GameDrawLineData
    {
        public static int Current_Coin = 0;
    }
}
