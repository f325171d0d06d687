/*
 * Lists the three Unity update loops by name.
 */
namespace FluffyUnderware.Curvy
{
    public enum CurvyUpdateMethod
    {
        Update,
        LateUpdate,
        FixedUpdate
    }
}
