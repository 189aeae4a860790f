namespace NeutronBackendAPI
{
    /// <summary>
    /// Anything that carries the ID of the request it answers to
    /// </summary>
    public interface IIdentyficable
    {
        int ID { get; }
    }
}
