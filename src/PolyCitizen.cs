public class PolyCitizen : PolyHuman
{
    protected override void Start()
    {
        base.Start();
        GameController.citizens.Add(this);
    }
}
