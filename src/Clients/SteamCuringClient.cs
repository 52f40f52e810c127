/*
 * Defines the steam curing client entity, holding its code, name, bound component and latest
 * status, work time, humidity and three temperatures, with a repository over an in-memory list and
 * a marker application service interface.
 */
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.SteamCuring.Clients;

public class SteamCuringClient : Entity<Guid>
{
    public string Code { get; set; }
    public string Name { get; set; }
    public Guid? ComponentId { get; set; }
    public string ComponentName { get; set; }
    public int Status { get; set; }
    public int WorkTime { get; set; }
    public double Humidity { get; set; }
    public double Temperature1 { get; set; }
    public double Temperature2 { get; set; }
    public double Temperature3 { get; set; }

    /// <summary>
    /// Sets only Code, so Name is null and all readings are zero.
    /// </summary>
    public static SteamCuringClient GetDefault(string code) => new() { Code = code };
}

public interface ISteamCuringClientRepository : IRepository<SteamCuringClient, Guid>;

public class SteamCuringClientRepository(IServiceProvider serviceProvider) : MemoryDbRepository<SteamCuringClient>(serviceProvider), ISteamCuringClientRepository;

public interface ISteamCuringClientAppService : IApplicationService;
