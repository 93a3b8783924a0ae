public class PurchasableUpgrade : Purchasable
{
    Barricade barricade;

    public void setBarricade(Barricade b)
    {
        barricade = b;
    }
}
