namespace EvraTix.Common.MeshExtension
{
    /// <summary>
    /// Holder of the namespace that IC_PlayerInput_CF2 names; nothing in it is called.
    /// </summary>
    public static class MeshExtensions
    {
    }
}
