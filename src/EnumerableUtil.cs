/// <summary>
/// An internal class with only a parameterless constructor and no other members.
/// </summary>
internal class EnumerableUtil
{
    public EnumerableUtil()
    {
    }
}
