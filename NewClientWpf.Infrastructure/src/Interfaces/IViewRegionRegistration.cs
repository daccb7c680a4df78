/*
 * Exposes a read-only region name for implementing types.
 */
namespace NewClientWpf.Infrastructure.Interfaces
{
    public interface IViewRegionRegistration
    {
        string RegionName { get; }
    }
}
