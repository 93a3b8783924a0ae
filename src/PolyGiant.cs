public class PolyGiant : PolyEnemy
{
    public CitizenRagDollController currentRagDoll;

    public void seekRagDoll(CitizenRagDollController ragDoll)
    {
        currentRagDoll = ragDoll;
    }
}
