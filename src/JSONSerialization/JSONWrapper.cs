namespace JSONSerialization
{
    /// <summary>
    /// The parsed JSON that ISerializeable reads from.
    /// </summary>
    public class JSONWrapper
    {
    }
}
