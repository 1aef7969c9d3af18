// Stand-in for Area730's cross-promotion window: it records that it was asked to show, nothing else.
namespace Area730.CrossPromo
{
    public class CrossPromoController
    {
        public static CrossPromoController Instance { get; } = new CrossPromoController();

        public int timesShown;

        public void ShowPromoWindow() => timesShown++;
    }
}
