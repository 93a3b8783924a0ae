public class PlayerController : PolyHuman
{
    protected override void Start()
    {
        base.Start();
        GameController.player = this;
    }

    public float getYRot()
    {
        return transform.eulerAngles.y;
    }
}
