namespace EvraTix.CoverShooter
{
    public enum IC_CivilianState
    {
        idle,
        flee
    }
}
