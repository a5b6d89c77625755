namespace SmartSwitchApp.Core.IServices
{
    /// <summary>
    /// Marks a service for the window's dependency-injection set-up, which registers every class of
    /// the service namespaces that implements it under its first interface deriving from this one.
    /// </summary>
    public interface IDependencyInjection
    {
    }
}
