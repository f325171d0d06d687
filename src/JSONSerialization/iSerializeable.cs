/*
 * Contract for writing an object to JSON text and reloading it from a JSONWrapper.
 */
namespace JSONSerialization
{
    public interface ISerializeable
    {
        string ConvertToJSONString();
        void ConvertFromJSON(JSONWrapper json);
    }
}
